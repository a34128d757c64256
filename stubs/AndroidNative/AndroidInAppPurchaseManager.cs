// Stand-in for the Android native plug-in's in-app billing manager (AndroidInAppPurchaseManager).
// It answers unpaid: setting up the store succeeds, but nothing is owned and a purchase fails as not
// bought. Only MarkBoughtForTest (a test's own call) makes a product owned; a purchase or a consume of an
// owned product then succeeds. Results are reported through the four static events at once, before the
// call returns.
using System;
using System.Collections.Generic;

public class AndroidInAppPurchaseManager
{
	static AndroidInAppPurchaseManager _instance;
	static int _test_order_count = 0;

	public static event Action<BillingResult> ActionProductPurchased;
	public static event Action<BillingResult> ActionProductConsumed;
	public static event Action<BillingResult> ActionBillingSetupFinished;
	public static event Action<BillingResult> ActionRetrieveProducsFinished;

	readonly List<string> _products = new List<string>();
	readonly AndroidInventory _inventory = new AndroidInventory();

	public static AndroidInAppPurchaseManager instance
	{
		get
		{
			if (_instance == null)
				_instance = new AndroidInAppPurchaseManager();
			return _instance;
		}
	}

	public AndroidInventory inventory
	{
		get { return _inventory; }
	}

	public void addProduct(string sku)
	{
		_products.Add(sku);
	}

	public void loadStore(string public_key)
	{
		Console.WriteLine("[Billing] store connected ({0} products)", _products.Count);
		ActionBillingSetupFinished?.Invoke(new BillingResult(true, null));
	}

	public void retrieveProducDetails()
	{
		foreach (string sku in _products)
			_inventory.AddProduct(new GoogleProductTemplate(sku));
		ActionRetrieveProducsFinished?.Invoke(new BillingResult(true, null));
	}

	public void purchase(string sku, string developer_payload)
	{
		GooglePurchaseTemplate bought = _inventory.GetPurchase(sku);
		if (bought == null)
		{
			Console.WriteLine("[Billing] purchase of {0}: not bought", sku);
			ActionProductPurchased?.Invoke(new BillingResult(false, null));
			return;
		}
		bought.developerPayload = developer_payload;
		Console.WriteLine("[Billing] purchase of {0}: bought", sku);
		ActionProductPurchased?.Invoke(new BillingResult(true, bought));
	}

	public void consume(string sku)
	{
		GooglePurchaseTemplate bought = _inventory.GetPurchase(sku);
		if (bought == null)
		{
			Console.WriteLine("[Billing] consume of {0}: not owned", sku);
			ActionProductConsumed?.Invoke(new BillingResult(false, null));
			return;
		}
		_inventory.RemovePurchase(sku);
		Console.WriteLine("[Billing] consumed {0}", sku);
		ActionProductConsumed?.Invoke(new BillingResult(true, bought));
	}

	// For tests only: a new start of the app, with no products, purchases or listeners.
	public static void Reset()
	{
		_instance = null;
		ActionProductPurchased = null;
		ActionProductConsumed = null;
		ActionBillingSetupFinished = null;
		ActionRetrieveProducsFinished = null;
	}

	// For tests only: the product counts as paid for and owned from now on, until it is consumed.
	public static void MarkBoughtForTest(string sku)
	{
		++_test_order_count;
		GooglePurchaseTemplate bought = new GooglePurchaseTemplate();
		bought.SKU = sku;
		bought.orderId = "TEST." + _test_order_count;
		bought.token = "test-token-" + _test_order_count;
		instance._inventory.AddPurchase(bought);
	}
}
