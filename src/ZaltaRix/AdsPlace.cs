// ====================================================================== normal
namespace ZaltaRix
{
    /// <summary>
    /// Places where an ad can be shown; Invalid is zero, so an unassigned value defaults to it.
    /// </summary>
    public enum AdsPlace
    {
        Invalid,
        OnLaunch,
        OnExit,
        OnFreeCoin,
        OnLeaseTeamDoctor,
        OnNextStage,
    } // enum AdsPlace
} // namespace ZaltaRix
