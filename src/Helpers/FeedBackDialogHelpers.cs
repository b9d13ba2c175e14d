using System;
using System.Globalization;
using System.Threading;
using System.Windows;
using CommonRegister.ViewModels;
using CommonRegister.Views;

namespace CommonRegister.Helpers
{
    /// <summary>
    /// Opens the feedback status box and moves it between states.
    /// </summary>
    public class FeedBackDialogHelpers
    {
        private static FeedBackDialogHelpers _instance = null;

        // Both fields are used on the UI thread only.
        private static DialogMessageBox _dialogMessageBox;
        private static FeedBackState? _pendingState;

        public static FeedBackDialogHelpers Instance
        {
            get
            {
                Interlocked.CompareExchange(ref _instance, new FeedBackDialogHelpers(), null);
                return _instance;
            }
        }

        /// <summary>
        /// Raised by the status box's product support link.
        /// </summary>
        public event Action ProductSupportUrlAction;

        public void ProductSupport()
        {
            ProductSupportUrlAction?.Invoke();
        }

        /// <summary>
        /// Shows the status box modally on the application's dispatcher; a state that came before
        /// the box opened is shown in place of the given one.
        /// </summary>
        public static void ShowDialogMessageBoxWin(CultureInfo culture, FeedBackState state, Window owner)
        {
            Application.Current.Dispatcher.Invoke(new Action(() =>
            {
                var box = new DialogMessageBox(_pendingState ?? state);
                _pendingState = null;
                box.Owner = owner;
                box.DataContext = MainViewModel.Instance;
                if (culture.TwoLetterISOLanguageName == "ar")
                {
                    box.FlowDirection = FlowDirection.RightToLeft;
                }
                box.Closed += (sender, e) =>
                {
                    if (_dialogMessageBox == box)
                    {
                        _dialogMessageBox = null;
                    }
                };
                _dialogMessageBox = box;
                box.ShowDialog();
            }));
        }

        /// <summary>
        /// Moves the open box to state; with no box open yet the state waits for the next one.
        /// </summary>
        public static void ChangeState(FeedBackState state)
        {
            if (_dialogMessageBox != null)
            {
                _dialogMessageBox.FeedBackMessageBox(state);
            }
            else
            {
                _pendingState = state;
            }
        }
    }
}
