/*
 * Wraps an execute delegate and an optional predicate as a WPF command. Without a predicate the
 * command is always executable and never signals a change. With one, WPF's command manager decides
 * when bound controls requery it.
 */
namespace CommonRegister.ViewModels
{
    using System;
    using System.Windows.Input;

    //自定义command
    internal class VMCommand : ICommand
    {
        private Func<object, bool> _canExecute;
        private Action<object> _execute;

        public event EventHandler CanExecuteChanged
        {
            // 值改变时，采用wpf系统默认的命令变化管理器来通知改变系统CanExecute。
            add
            {
                // Handlers are attached only when a predicate exists. Commands without one never
                // raise CanExecuteChanged, which is fine because their answer never changes.
                if (_canExecute != null)
                {
                    CommandManager.RequerySuggested += value;
                }
            }

            remove
            {
                if (_canExecute != null)
                {
                    CommandManager.RequerySuggested -= value;
                }
            }
        }

        public VMCommand(Action<object> execute)
            : this(execute, null)
        {
        }

        public VMCommand(Action<object> execute, Func<object, bool> canExecute)
        {
            _execute = execute;
            _canExecute = canExecute;
        }

        public bool CanExecute(object parameter)
        {
            if (_canExecute == null)
            {
                //不用函数处理是否可以执行，直接返回可执行状态
                return true;
            }
            else
            {
                return _canExecute(parameter);
            }
        }

        public void Execute(object parameter)
        {
            // Execute re-checks CanExecute, so a direct call with a rejected parameter, or with no
            // execute delegate, does nothing.
            if (_execute != null && CanExecute(parameter))
            {
                _execute(parameter);
            }
        }
    }
}
