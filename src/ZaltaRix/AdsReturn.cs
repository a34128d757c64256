// ====================================================================== normal
namespace ZaltaRix
{
    /// <summary>
    /// Result of an ad request; there is no Invalid member, so a default value reads as Finish.
    /// </summary>
    public enum AdsReturn
    {
        Finish,
        Skipped,
        Failed,
        Continued,
        NotReadyYet,
        AlreadyUsed,
    } // enum AdsReturn
} // namespace ZaltaRix
