// Stand-in for the Android native plug-in's billing inventory (AndroidInventory): the product details
// retrieved from the store and the purchases the user owns.
using System.Collections.Generic;

public class AndroidInventory
{
	readonly Dictionary<string, GoogleProductTemplate> _products = new Dictionary<string, GoogleProductTemplate>();
	readonly Dictionary<string, GooglePurchaseTemplate> _purchases = new Dictionary<string, GooglePurchaseTemplate>();

	public GoogleProductTemplate GetProductDetails(string sku)
	{
		GoogleProductTemplate product;
		_products.TryGetValue(sku, out product);
		return product;
	}

	public bool IsProductPurchased(string sku)
	{
		return _purchases.ContainsKey(sku);
	}

	internal void AddProduct(GoogleProductTemplate product)
	{
		_products[product.SKU] = product;
	}

	internal GooglePurchaseTemplate GetPurchase(string sku)
	{
		GooglePurchaseTemplate purchase;
		_purchases.TryGetValue(sku, out purchase);
		return purchase;
	}

	internal void AddPurchase(GooglePurchaseTemplate purchase)
	{
		_purchases[purchase.SKU] = purchase;
	}

	internal void RemovePurchase(string sku)
	{
		_purchases.Remove(sku);
	}
}
