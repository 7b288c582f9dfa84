// Stand-in for the ad and pay SDK (Adunion4Unity): it logs the ads it is asked to show and keeps the
// in-app controller handed to it. No ad is shown and nothing is paid.
using UnityEngine;

public class Adunion4Unity
{
	private static Adunion4Unity mInstance;
	public Core_InAppControlSc product;

	public static Adunion4Unity Instance
	{
		get
		{
			if (mInstance == null) mInstance = new Adunion4Unity();
			return mInstance;
		}
	}

	public void ShowFullScreenAd(string adNumber)
	{
		Debug.Log("Adunion4Unity: full-screen ad " + adNumber);
	}

	public void AddProduct(Core_InAppControlSc product)
	{
		this.product = product;
	}
}
