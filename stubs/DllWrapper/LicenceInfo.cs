// Stand-in for the maker's DllWrapper library (licence details); the real library cannot be had.
namespace DllWrapper.Model
{
    /// <summary>
    /// The granted licence; a limit of 0 means unlimited.
    /// </summary>
    public class LicenceInfo
    {
        public string Key { get; set; }

        public int DeviceLimit { get; set; }

        public int PCLimit { get; set; }

        public long ExpireTime { get; set; }

        public long TimeLimit { get; set; }
    }
}
