// Stand-in for the Android native plug-in's product details record (GoogleProductTemplate).
public class GoogleProductTemplate
{
	public readonly string SKU;

	public GoogleProductTemplate(string sku)
	{
		SKU = sku;
	}
}
