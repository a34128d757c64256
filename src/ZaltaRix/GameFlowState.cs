// ====================================================================== normal
namespace ZaltaRix
{
    /// <summary>
    /// Top-level flow states; Invalid sits at zero, so a default-initialized state never matches a
    /// real one.
    /// </summary>
    public enum GameFlowState
    {
        Invalid,
        SystemState,
        TitleState,
        LobbyState,
        ModNormalStage,
    } // enum GameFlowState
} // namespace ZaltaRix
