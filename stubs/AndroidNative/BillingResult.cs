// Stand-in for the Android native plug-in's billing result (BillingResult): whether the billing call
// succeeded and the purchase it concerns (null when it failed).
public class BillingResult
{
	public readonly bool isSuccess;
	public readonly GooglePurchaseTemplate purchase;

	public BillingResult(bool is_success, GooglePurchaseTemplate purchase)
	{
		isSuccess = is_success;
		this.purchase = purchase;
	}
}
