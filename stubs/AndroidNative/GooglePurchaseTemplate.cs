// Stand-in for the Android native plug-in's purchase record (GooglePurchaseTemplate): the product bought
// and what identifies the purchase for a server check.
public class GooglePurchaseTemplate
{
	public string SKU;
	public string orderId;
	public string token;
	public string developerPayload;
}
