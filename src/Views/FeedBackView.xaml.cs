/*
 * Collects an email address and a feedback text, then sends them in the background, optionally
 * with a compressed log file. On submit, one task opens a progress dialog through
 * FeedBackDialogHelpers while a second task calls SendMail. The outcome is passed back to the UI
 * thread, which switches the dialog to success or failure and re-enables the submit button.
 * Invalid input instead marks the offending fields with an error border and, for the email, an
 * error text.
 */
using CommonRegister.Helpers;
using DllWrapper.Model;
using System;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;

namespace CommonRegister.Views
{
    /// <summary>
    /// FeedBackView.xaml 的交互逻辑
    /// </summary>
    public partial class FeedBackView : Window
    {
        /// <summary>
        /// Product id passed to SendMail.
        /// </summary>
        public int _pid;
        /// <summary>
        /// Culture passed to the dialog helper so that the progress dialog matches the form's
        /// language.
        /// </summary>
        public System.Globalization.CultureInfo _language;
        public FeedBackView(System.Globalization.CultureInfo culture,int pid)
        {
            InitializeComponent();
            

            _pid = pid;

            _language = culture;
        }

        private void Btn_close_Click(object sender, RoutedEventArgs e)
        {
            
            Close();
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

        public static bool IsEmail(string email)
        {
            // Null and empty are rejected before Trim. A whitespace-only value trims to empty and
            // then fails the pattern.
            if (string.IsNullOrEmpty(email))
            {
                return false;
            }

            //删除左右两边的空格
            email = email.Trim();
            // The address must start and end its local part with a letter or digit and finish with
            // a 2 to 9 letter top-level domain. The inner group is optional rather than repeated:
            // it matches the same addresses without backtracking over every split of the input.
            Regex reg = new Regex(@"^([0-9a-zA-Z]([-.\w]*[0-9a-zA-Z])?@([0-9a-zA-Z][-\w]*[0-9a-zA-Z]\.)+[a-zA-Z]{2,9})$");
            return reg.IsMatch(email);
        }

        private void Btn_Submit_Click(object sender, RoutedEventArgs e)
        {
            var convert = new BrushConverter();
            var errorBrush = convert.ConvertFromString("#FF841B") as Brush;
            // Only emptiness is checked, so content made only of spaces is accepted.
            if (IsEmail(emailTbox.Text) && !string.IsNullOrEmpty(feedBackContentTxt.Text))
            {
                enterEmailErrorTxt.Visibility = Visibility.Hidden;
                emailTbox.BorderBrush = Brushes.Transparent;
                feedBackContentTxt.BorderBrush = Brushes.Transparent;
                // The control values are read here on the UI thread because the background tasks
                // cannot touch the controls.
                var isCheckLog = logsCheckBox.IsChecked.Value;
                var emailText=emailTbox.Text;
                var contentText=feedBackContentTxt.Text;
                // The button stays disabled until the send task's finally block re-enables it,
                // which blocks repeat submissions.
                btn_Submit.IsEnabled = false;
                Task.Factory.StartNew(() =>
                {
                    FeedBackDialogHelpers.ShowDialogMessageBoxWin(_language,FeedBackState.IsSending,this);
                });
                Task.Factory.StartNew(() =>
                {
                    var isResult = false;
                    try
                    {
                        // CompressLog may be unset, in which case filepath is null, exactly as
                        // when the box is unchecked.
                        var filepath = isCheckLog ? FeedBackHelper.CompressLog?.Invoke() : null;
                        isResult = DllWrapper.FeedBack.FeedBack.SendMail(_pid, emailText, contentText, filepath);
                    }
                    catch 
                    {
 
                    }
                    finally
                    {
                        // Runs after both success and exceptions; any exception leaves isResult
                        // false and is shown as a failure.
                        Application.Current.Dispatcher.Invoke(() =>
                        {
                            // Dispatcher.Invoke blocks the worker until this UI update finishes.
                            // On success the form is hidden rather than closed.
                            if (isResult)
                            {
                                this.Hide();
                                FeedBackDialogHelpers.ChangeState(FeedBackState.SendSuccess);
                            }
                            else
                            {
                                FeedBackDialogHelpers.ChangeState(FeedBackState.SendFailed);
                            }
                            btn_Submit.IsEnabled = true;
                        });
                    }
                });
                

                return;
            }

            // This part is reached only when validation failed. Each field is marked on its own,
            // so a field that is now valid has its earlier error mark cleared.
            if (IsEmail(emailTbox.Text))
            {
                emailTbox.BorderBrush=Brushes.Transparent;
                enterEmailErrorTxt.Visibility = Visibility.Hidden;
            }
            else
            {
                emailTbox.BorderBrush = errorBrush;
                enterEmailErrorTxt.Visibility = Visibility.Visible;
            }

            if (!string.IsNullOrEmpty(feedBackContentTxt.Text))
            {
                feedBackContentTxt.BorderBrush = Brushes.Transparent;
            }
            else
            {
                feedBackContentTxt.BorderBrush = errorBrush;
            }
        }
    }
}
