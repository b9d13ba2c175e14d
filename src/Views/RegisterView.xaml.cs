using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Input;
using CommonRegister.ViewModels;

namespace CommonRegister.Views
{
    /// <summary>
    /// The registration window; MainViewModel.Instance is its DataContext.
    /// </summary>
    public partial class RegisterView : Window
    {
        public RegisterView()
        {
            InitializeComponent();
            MainViewModel.Instance.PropertyChanged += ViewModel_PropertyChanged;
        }

        /// <summary>
        /// A check that could not reach the licence server shows the confirm box; its OK returns
        /// the registration to CanRegister.
        /// </summary>
        private void ViewModel_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "RgState" && MainViewModel.Instance.RgState == RegisterState.RegisterOutOffNetWork)
            {
                // Shown after RegisterEvent has finished, so the box does not hold it.
                Dispatcher.BeginInvoke(new Action(() =>
                {
                    var content = new ConfirmView { DataContext = ConfirmViewModel.Instance };
                    ExMessageBox.ShowBox(TryFindResource("CommonRg_ConfirmTitle").ToString(), content, ConfirmViewModel.Instance);
                }));
            }
        }

        private void TitleBarGrid_MouseDown(object sender, MouseButtonEventArgs e)
        {
            try
            {
                DragMove();
            }
            catch
            {

            }
        }

        private void Window_Unloaded(object sender, RoutedEventArgs e)
        {
            MainViewModel.Instance.PropertyChanged -= ViewModel_PropertyChanged;
            MainViewModel.Instance.WinUnLoadedCommand.Execute(null);
        }
    }
}
