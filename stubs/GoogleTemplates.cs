// Stand-ins for the store plug-in's product and purchase records.
public class GoogleProductTemplate
{
	public string SKU;
	public string title;
	public string description;
	public string price;
}

public class GooglePurchaseTemplate
{
	public string SKU;
}
