/*
 * Declares the state enums used for auto-check prompting, registration attempts and feedback
 * sending; each has None as its first, default value.
 */
namespace CommonRegister
{
    internal enum AutoCheckRgState
    {
        None,
        ShowPrompt
    }

    public enum RegisterState
    {
        None,
        CanRegister,
        IsRegisting,
        RegisterSuccess,
        RegisterOutOffNetWork,
        RegisterFailed,
        BlackOrWithOutAccount
    }

    public enum FeedBackState
    {
        None,
        IsSending,
        SendSuccess,
        SendFailed
    }
}
