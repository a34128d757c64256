// ====================================================================== normal
namespace ZaltaRix
{
    /// <summary>
    /// None is 0, so an unset ItemType means no item.
    /// </summary>
    public enum ItemType
    {
        None, 
        Gold,
        Cash,
        DisposableItem,
        InGameItem,
    } // enum ItemType
} // namespace ZaltaRix
