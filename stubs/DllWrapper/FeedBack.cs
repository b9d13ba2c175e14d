// Stand-in for the maker's DllWrapper feedback mail; the maker's mail service cannot be had, so
// each message is delivered into the Outbox folder beside the executable.
using System;
using System.IO;

namespace DllWrapper.FeedBack
{
    public class FeedBack
    {
        /// <summary>
        /// Writes one file a message, with the attachment copied beside it; false when the
        /// attachment is missing or the outbox cannot be written.
        /// </summary>
        public static bool SendMail(int pid, string email, string content, string attachmentPath)
        {
            if (!string.IsNullOrEmpty(attachmentPath) && !File.Exists(attachmentPath))
            {
                return false;
            }

            try
            {
                var outbox = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Outbox");
                Directory.CreateDirectory(outbox);
                var name = $"{DateTime.Now:yyyyMMdd-HHmmss}-{Guid.NewGuid():N}";
                File.WriteAllText(Path.Combine(outbox, name + ".txt"), $"Product: {pid}\r\nEmail: {email}\r\n\r\n{content}");
                if (!string.IsNullOrEmpty(attachmentPath))
                {
                    File.Copy(attachmentPath, Path.Combine(outbox, name + "-" + Path.GetFileName(attachmentPath)));
                }
                return true;
            }
            catch (Exception ex) when (ex is IOException || ex is UnauthorizedAccessException)
            {
                return false;
            }
        }
    }
}
