namespace CommonRegister.Helpers
{
    /// <summary>
    /// Writes the library's log through the ILog that the host program hands in.
    /// </summary>
    public class LogHelper
    {
        /// <summary>
        /// Set by the host; while it is null nothing is written.
        /// </summary>
        public static ILog Log { get; set; }

        internal static void WriteLog(string log)
        {
            // The message goes in as an argument, so braces in it are not read as a format.
            Log?.WriteLog("{0}", log);
        }
    }
}
