// ====================================================================== normal
namespace ZaltaRix
{
    /// <summary>
    /// Handler signature that receives the integer id of the shop a purchase concerns.
    /// </summary>
    public delegate void ActionBuyingFromShop(int shop_id);
} // namespace ZaltaRix
