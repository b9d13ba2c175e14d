using System;
using System.Globalization;
using System.IO;
using System.Windows;
using CommonRegister;
using CommonRegister.Helpers;

namespace ExampleHost
{
    /// <summary>
    /// A host program that opens the library's registration and feedback windows (WPF: Windows only).
    /// </summary>
    internal class Program
    {
        /// <summary>
        /// The log file sits beside the executable, and the feedback window is given this same path
        /// as its attachment.
        /// </summary>
        private static readonly string LogPath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "example.log");

        /// <summary>
        /// WPF windows need a single-threaded apartment thread.
        /// </summary>
        [STAThread]
        private static void Main()
        {
            // The application ends only at the explicit Shutdown below, so closing the
            // registration window does not end it before the feedback window opens.
            var app = new Application { ShutdownMode = ShutdownMode.OnExplicitShutdown };
            app.Startup += (sender, e) =>
            {
                // The host hands in its log, and the file to attach to feedback.
                LogHelper.Log = new FileLog();
                FeedBackHelper.CompressLog = () => LogPath;

                var helper = RegisterHelper.Instance;
                helper.BuyProductAction += () => LogHelper.Log.WriteLog("Buy clicked");
                helper.SupportAction += () => LogHelper.Log.WriteLog("Help clicked");
                helper.RegisterQueryAction += () => LogHelper.Log.WriteLog("Query account clicked");
                helper.RegisterSuccessAction += () => LogHelper.Log.WriteLog("Registered");
                helper.UnRegisterSuccessAction += () => LogHelper.Log.WriteLog("Unregistered");
                helper.RegisterStateChangedAction += (result, info) => LogHelper.Log.WriteLog("Licence check: {0}, {1}", result, info.RegisterEmail);

                var culture = new CultureInfo("en-US");
                helper.ShowRegisterWin(culture, "Example Product");
                FeedBackHelper.Instance.ShowFeedBackWin(culture, 1);
                app.Shutdown();
            };
            app.Run();
        }

        private class FileLog : ILog
        {
            public void WriteExceptionLog(string exceptionTitle, Exception ex)
            {
                WriteLog("{0}: {1}", exceptionTitle, ex);
            }

            /// <summary>
            /// Braces in the format must be balanced, or string.Format throws a FormatException.
            /// </summary>
            public void WriteLog(string format, params object[] args)
            {
                File.AppendAllText(LogPath, DateTime.Now.ToString("s") + " " + string.Format(format, args) + Environment.NewLine);
            }

            public void WriteLog(object obj)
            {
                // The value goes in as an argument, not as the format, so braces in its text are
                // written as they are.
                WriteLog("{0}", obj);
            }
        }
    }
}
