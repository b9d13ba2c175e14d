// Stand-in for the maker's DllWrapper library (licence server results); the real library cannot be had.
namespace DllWrapper.Register
{
    /// <summary>
    /// Results of a licence check, as MainViewModel.RegisterEvent switches on them.
    /// </summary>
    public enum RegisterResult
    {
        RR_OK,
        RR_RegCodeInvalid,
        RR_RegCodeUserNameInvalid,
        RR_RegCodeExpired,
        RR_ExceedPCNumberLimit,
        RR_RegCodeNoMatchDevice,
        RR_RegCodeNotFound,
        RR_SpInValide,
        RR_ExceedDeviceNumberLimit,
        RR_Unknown,
        RR_TimeOut
    }
}
