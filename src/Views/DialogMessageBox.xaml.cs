/*
 * Shows the result of a feedback send as exactly one of three panels: sending, success or failure.
 * The user can drag the window by its title bar or close it. On construction the window attaches a
 * static handler to the shared FeedBackDialogHelpers instance, and that handler opens a product
 * support web page whenever the helper raises its action.
 */
using CommonRegister.Helpers;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace CommonRegister.Views
{
    /// <summary>
    /// DialogMessageBox.xaml 的交互逻辑
    /// </summary>
    public partial class DialogMessageBox : Window
    {
        public DialogMessageBox(FeedBackState feedBackState)
        {
            InitializeComponent();
            FeedBackMessageBox(feedBackState);
            // The handler is static, so removing before adding keeps a single handler however
            // many dialogs the long-lived helper instance outlives: the page opens once per click.
            FeedBackDialogHelpers.Instance.ProductSupportUrlAction -= Instance_ProductSupport;
            FeedBackDialogHelpers.Instance.ProductSupportUrlAction += Instance_ProductSupport;
        }

        /// <summary>
        /// The method is public, so it can be called again to switch panels on a dialog that is
        /// already open.
        /// </summary>
        public void FeedBackMessageBox(FeedBackState feedBackState)
        {
            // IsSending and SendSuccess each return early, and any other state, including
            // SendFailed, falls through to the failure panel.
            if (feedBackState==FeedBackState.IsSending)
            {
                // Hidden keeps each panel's layout space, unlike Collapsed.
                PART_FeedBackSendFailed.Visibility = Visibility.Hidden;
                PART_FeedbackSuccess.Visibility = Visibility.Hidden;
                PART_FeedbackSend.Visibility = Visibility.Visible;
                return;
            }

            if (feedBackState == FeedBackState.SendSuccess)
            {
                PART_FeedBackSendFailed.Visibility = Visibility.Hidden;
                PART_FeedbackSuccess.Visibility = Visibility.Visible;
                PART_FeedbackSend.Visibility = Visibility.Hidden;
                return;
            }
            PART_FeedBackSendFailed.Visibility = Visibility.Visible;
            PART_FeedbackSuccess.Visibility = Visibility.Hidden;
            PART_FeedbackSend.Visibility = Visibility.Hidden;
        }

        private static void Instance_ProductSupport()
        {
            // Starting a process with a web address hands it to the shell, which opens it in the
            // default browser.
            System.Diagnostics.Process.Start("https://www.support-desk.example/support.html");
        }

        private void TitleBarGrid_MouseDown(object sender, MouseButtonEventArgs e)
        {
            // DragMove throws InvalidOperationException unless the left button is down, and
            // MouseDown also fires for other buttons, so the empty catch ignores those clicks.
            try
            {
                DragMove();
            }
            catch
            {
 
            }
        }

        private void Btn_close_Click(object sender, RoutedEventArgs e)
        {
            Close();
        }
    }
}
