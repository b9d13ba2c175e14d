/*
 * Shows a topmost modal message window that hosts caller-supplied content under a title. The
 * window closes when the content's view model raises its Cancel, Sure or Close action. Buttons
 * inside the window state their role through their Uid, which one click handler maps to a
 * DialogResult.
 */
using CommonRegister.ViewModels;
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace CommonRegister.Views
{
    /// <summary>
    /// ExMessageBox.xaml 的交互逻辑
    /// </summary>
    public partial class ExMessageBox : Window
    {
        public ExMessageBox()
        {
            InitializeComponent();
        }

        protected override void OnMouseLeftButtonDown(MouseButtonEventArgs e)
        {
            base.OnMouseLeftButtonDown(e);
            // The left button is pressed at this point, which DragMove requires.
            DragMove();
        }

        private void Grid_Click(object sender, RoutedEventArgs e)
        {
            var btn = e.Source as Button;
            if (btn != null && (!string.IsNullOrEmpty(btn.Uid)))
            {
                // The Uid is lowercased, so "Sure" and "SURE" both count. Any other Uid leaves
                // DialogResult unset and the window open, and setting it while the window is shown
                // by ShowDialog closes it.
                var btnType = btn.Uid.ToLower();
                if (btnType == "sure")
                {
                    DialogResult = true;
                }
                else if (btnType == "close" || btnType == "cancel") { DialogResult = false; }
            }
        }

        internal static void ShowBox(string title, object content,IViewFace face)
        {
            var msgBox = new ExMessageBox();
            msgBox.Topmost = true;
            msgBox.tbTitle.Text = title;
            msgBox.cc.Content = content;
            // These handlers are added on every call and never removed here.
            face.Cancel += () =>
            {
                msgBox.Close();
            };
            face.Sure += () =>
            {
                msgBox.Close();
            };
            face.Close += () =>
            {
                msgBox.Close();
            };

            // ShowDialog blocks the caller until the window is closed.
            msgBox.ShowDialog();

           
        }
    }
}
