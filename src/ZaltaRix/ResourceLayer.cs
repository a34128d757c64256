// ====================================================================== normal
namespace ZaltaRix
{
    /// <summary>
    /// Layers that group loaded resources; Invalid is zero.
    /// </summary>
    public enum ResourceLayer
    {
        Invalid,
        /// <summary>
        /// After Uncached, each scene layer comes as a base, UI and FX trio.
        /// </summary>
        Uncached,
        Global,
        Global_UI,
        Global_FX,
        Title,
        Menu,
        Menu_UI,
        Menu_FX,
        PlaySoccer,
        PlaySoccer_UI,
        PlaySoccer_FX,

        /// <summary>
        /// Declared last, so it has the highest value.
        /// </summary>
        LRU_Managed_IconTex
    } // enum ResourceLayer
} // namespace ZaltaRix
