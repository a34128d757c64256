/// <summary>
/// The shop tab that is selected (None = no shop open). Global, because Menu_SuccessBuyingFromShop
/// names it without importing ZaltaRix.
/// </summary>
public enum ShopType
{
	None,
	Coin,
	Player,
	Package,
}
