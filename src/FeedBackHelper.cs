/*
 * Shows a modal feedback dialog on the WPF UI thread after loading optional color and font
 * settings into application-wide resources. ShowFeedBackWin first calls DesignColorOrFont, which
 * reads a JSON file beside the executable, turns its color strings into brushes and stores them
 * under fixed resource keys. It then initialises language and asset resources before building the
 * view. The view is bound to the shared MainViewModel singleton, whose language and icon are set
 * just before the dialog opens. Exceptions raised while building or showing the dialog are logged
 * and not rethrown.
 */
using System;
using System.Globalization;
using System.IO;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using CommonRegister.Helpers;
using CommonRegister.ViewModels;
using CommonRegister.Views;
using Newtonsoft.Json;

namespace CommonRegister
{
    public class FeedBackHelper
    {
        private static FeedBackHelper _instance = null;

        public static FeedBackHelper Instance
        {
            get
            {
                // CompareExchange stores the new object only while _instance is still null, so
                // concurrent first calls all get the same instance; each call still constructs a
                // FeedBackHelper, which is thrown away once one is stored.
                Interlocked.CompareExchange(ref _instance, new FeedBackHelper(), null);
                return _instance;
            }
        }

        public static Func<string> CompressLog;

        public static void DesignColorOrFont()
        {
            string colorAndFontPath = Path.Combine(System.AppDomain.CurrentDomain.BaseDirectory, "CommonRegisterColorAndFont.json");
            // If the file is absent or its text is empty, nothing is written, and the resource
            // keys keep whatever values they already had.
            if (File.Exists(colorAndFontPath))
            {
                using (var fs = new FileStream(colorAndFontPath, FileMode.Open, System.IO.FileAccess.Read))
                {
                    using (var sr = new StreamReader(fs))
                    {
                        string txt = sr.ReadToEnd();
                        if (!string.IsNullOrEmpty(txt))
                        {
                            var brushCon = new System.Windows.Media.BrushConverter();
                            var data = JsonConvert.DeserializeObject<DesignData>(txt);

                            // Invoke runs the resource updates on the UI thread and blocks the
                            // caller until they finish, so ShowFeedBackWin's view is created only
                            // after the new brushes and font size are in place.
                            Application.Current.Dispatcher.Invoke(() =>
                            {
                                var feedBack_BtnBackground = RegisterHelper.GetColorBrush(brushCon, data.feedBackData.MsgButtonBackColor);
                                var feedBack_TextForeground = RegisterHelper.GetColorBrush(brushCon, data.feedBackData.TextForeColor);
                                var feedBack_TitleBackground = RegisterHelper.GetColorBrush(brushCon, data.feedBackData.TitleBackColor);
                                var feedBack_CloseBtnBackground = RegisterHelper.GetColorBrush(brushCon, data.feedBackData.CloseForeColor);
                                var feedBack_SubmitBtnBackColor = RegisterHelper.GetColorBrush(brushCon, data.feedBackData.SubmitBtnBackColor);
                                var feedBack_LinkForeColor = RegisterHelper.GetColorBrush(brushCon, data.feedBackData.LinkForeColor);
                                var feedBack_MsgButtonBackColor = RegisterHelper.GetColorBrush(brushCon, data.feedBackData.MsgButtonBackColor);
                                var feedBack_SuccessIconColor = RegisterHelper.GetColorBrush(brushCon, data.feedBackData.SuccessIconColor);
                                var feedBack_FailedIconColor = RegisterHelper.GetColorBrush(brushCon, data.feedBackData.FailedIconColor);
                                double feedBack_FontSize = 0;
                                // A missing or non-numeric TextFontSize falls back to 14; for
                                // example "16" gives 16.0, while "" or "large" gives 14. The file is
                                // read with a dot as decimal separator whatever the system culture.
                                if (!double.TryParse(data.feedBackData.TextFontSize, NumberStyles.Float, CultureInfo.InvariantCulture, out feedBack_FontSize))
                                {
                                    feedBack_FontSize = 14;
                                }

                                // Each key is overwritten outright, so a later call with an edited
                                // file replaces the earlier values.
                                Application.Current.Resources["feedBack_BtnBackground"] = feedBack_BtnBackground;
                                Application.Current.Resources["feedBack_TextForeground"] = feedBack_TextForeground;
                                Application.Current.Resources["feedBack_TitleBackground"] = feedBack_TitleBackground;
                                Application.Current.Resources["feedBack_CloseBtnBackground"] = feedBack_CloseBtnBackground;
                                Application.Current.Resources["feedBack_SubmitBtnBackColor"] = feedBack_SubmitBtnBackColor;
                                Application.Current.Resources["feedBack_LinkForeColor"] = feedBack_LinkForeColor;
                                // Unlike the other keys, this one holds a double rather than a
                                // brush.
                                Application.Current.Resources["feedBack_FontSize"] = feedBack_FontSize;
                                Application.Current.Resources["feedBack_MsgButtonBackColor"] = feedBack_MsgButtonBackColor;
                                Application.Current.Resources["feedBack_SuccessIconColor"] = feedBack_SuccessIconColor;
                                Application.Current.Resources["feedBack_FailedIconColor"] = feedBack_FailedIconColor;
                            });
                        }
                    }
                }
            }
        }

        internal static void WriteLog(string log)
        {
            LogHelper.WriteLog("FeedBackHelper Log:" + log);
        }

        /// <summary>
        /// The culture drives the language resources, the view model language and the flow
        /// direction; pid is passed through to the view unchanged.
        /// </summary>
        public void ShowFeedBackWin(CultureInfo culture, int pid, Window owner = null)
        {
            // Styling and language resources are loaded before the dispatcher call so they exist
            // when the view is constructed.
            DesignColorOrFont();

            RegisterHelper.InitLanguageResource(culture);
            RegisterHelper.InitResourceAssets();

            // Because ShowDialog is modal and Invoke is synchronous, this call does not return
            // until the dialog is closed.
            Application.Current.Dispatcher.Invoke(new Action(() =>
            {
                try
                {
                    FeedBackView feedBackView = new FeedBackView(culture, pid);
                    feedBackView.DataContext = MainViewModel.Instance;
                    MainViewModel.Instance.CurrentLanguage = culture;
                    MainViewModel.Instance.ImgSource = ImageHelper.ImageSourceFromPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, @"Resource\icon.png"));
                    // Only Arabic switches to right-to-left; every other culture keeps the view's
                    // default direction.
                    if (culture.TwoLetterISOLanguageName == "ar")
                    {
                        feedBackView.FlowDirection = FlowDirection.RightToLeft;
                    }
                    // With no owner the dialog is not tied to any window.
                    if (owner != null)
                    {
                        feedBackView.Owner = owner;
                    }
                    feedBackView.ShowDialog();
                }
                catch (Exception ex)
                {
                    // Only the exception message is kept, with WriteLog adding its prefix.
                    WriteLog($"ShowFeedBackWin exception:{ex.Message} ");
                }
            }));
        }
    }
}
