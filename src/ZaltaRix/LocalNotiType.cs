// ====================================================================== normal
namespace ZaltaRix
{
    /// <summary>
    /// Values are explicit; Invalid is -1 so 0 stays a real type, AP_CHARGED.
    /// </summary>
    public enum LocalNotiType
    {
        Invalid = -1,

        // 고정 시간 대
        AP_CHARGED = 0,

        // 회유용대
        LETS_TRY_24 = 1,
        LETS_TRY_48 = 2,
        LETS_TRY_96 = 3,
    } // enum LocalNotiType
} // namespace ZaltaRix
