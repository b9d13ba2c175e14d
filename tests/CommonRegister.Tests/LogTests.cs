using System;
using System.Collections.Generic;
using CommonRegister.Helpers;
using Xunit;

namespace CommonRegister.Tests
{
    public class LogTests
    {
        // Formats as a host's log would, so a message read as a format fails here.
        private class FormattingLog : ILog
        {
            public readonly List<string> Lines = new List<string>();

            public void WriteExceptionLog(string exceptionTitle, Exception ex)
            {
                Lines.Add(exceptionTitle + ex.Message);
            }

            public void WriteLog(string format, params object[] args)
            {
                Lines.Add(string.Format(format, args));
            }

            public void WriteLog(object obj)
            {
                Lines.Add(obj.ToString());
            }
        }

        [Fact]
        public void FeedBackLogReachesTheHostLogWithBracesIntact()
        {
            var log = new FormattingLog();
            LogHelper.Log = log;
            try
            {
                // The text "{x}" is not a valid format item, so this call throws if the message is
                // used as a format.
                FeedBackHelper.WriteLog("content {x} {0}");
            }
            finally
            {
                // The log is static and shared, so it is reset here and other tests do not write
                // into this one.
                LogHelper.Log = null;
            }

            Assert.Equal(new[] { "FeedBackHelper Log:content {x} {0}" }, log.Lines);
        }
    }
}
