// Stand-in for the maker's DllWrapper licence server client; the real library cannot be had.
// This licence server always refuses: every check ends in RR_RegCodeNotFound and no licence is granted.
using System;
using System.Threading;
using DllWrapper.Model;
using DllWrapper.Register;

namespace DllWrapper.Weblog
{
    public class Weblog
    {
        private static Weblog _instance;
        private string _regEmail = string.Empty;
        private string _regCode = string.Empty;

        public static Weblog Instance()
        {
            Interlocked.CompareExchange(ref _instance, new Weblog(), null);
            return _instance;
        }

        /// <summary>
        /// Raised with the result of each licence check.
        /// </summary>
        public event EventHandler<RegisterResult> CheckRegisterValidEvent;

        /// <summary>
        /// Keeps the pair as the stored registration; the licence server checks it later.
        /// </summary>
        public bool Register(string email, string code)
        {
            _regEmail = email;
            _regCode = code;
            return true;
        }

        /// <summary>
        /// Asks the licence server about the stored registration; this one knows no code.
        /// </summary>
        public void CheckRegisterInfoValid(bool isUserCheck)
        {
            CheckRegisterValidEvent?.Invoke(this, RegisterResult.RR_RegCodeNotFound);
        }

        public void RemoveRegisterInfo()
        {
            _regEmail = string.Empty;
            _regCode = string.Empty;
        }

        public string GetRegEmail()
        {
            return _regEmail;
        }

        public string GetRegCode()
        {
            return _regCode;
        }

        /// <summary>
        /// No licence is ever granted, so it is empty with no limits.
        /// </summary>
        public LicenceInfo GetLicenceInfo()
        {
            return new LicenceInfo { Key = string.Empty };
        }

        public int GetUsedDeviceCount()
        {
            return 0;
        }

        public int GetRecordPCCount()
        {
            return 0;
        }

        /// <summary>
        /// Seconds since the Unix epoch; 0 when there is no expiry.
        /// </summary>
        public long GetExpiresTime()
        {
            return 0;
        }
    }
}
