// ====================================================================== normal
namespace ZaltaRix
{
    /// <summary>
    /// Kinds of game context; Invalid is zero, the default for an unassigned field, so real
    /// contexts start at SystemContext.
    /// </summary>
    public enum GameContextType
    {
        Invalid,
        SystemContext,
        GameSystemContext,
        TitleContext,
        MenuContext,
        ModCommonContext,
        ModNormalStageContext,
    } // enum GameContextType
} // namespace ZaltaRix
