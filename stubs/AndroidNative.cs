// Stand-in for the store and sign-in bridge, on the child "AndroidNative" of the in-app object that
// broadcasts to it. Like a store, it answers on a later frame; it lists every requested SKU, holds no
// purchases, answers every purchase unpaid and is never signed in.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class AndroidNative : MonoBehaviour
{
	private List<string> skuList = new List<string>();

	private Core_InAppControlSc InApp
	{
		get { return transform.parent.GetComponent<Core_InAppControlSc>(); }
	}

	void inBroadcast_ReciveBillingList(List<string> skus)
	{
		Debug.Log("AndroidNative: billing list of " + skus.Count + " SKUs");
		skuList = skus;
	}

	void inBroadcast_initBilling(string billingKey)
	{
		Debug.Log("AndroidNative: billing started");
		StartCoroutine(Later(() =>
		{
			InApp.ReciveList_Android(skuList.Select(s => new GoogleProductTemplate { SKU = s, title = s, description = s }).ToList());
			InApp.CunsumeRecivedTransactions(new List<GooglePurchaseTemplate>());
		}));
	}

	void inBroadcast_Purchase(string sku)
	{
		Debug.Log("AndroidNative: purchase of " + sku + " not paid");
		StartCoroutine(Later(() => InApp.TransactionFaild("not paid")));
	}

	void inBroadcast_Consume(string sku)
	{
		Debug.Log("AndroidNative: consumed " + sku);
	}

	void ConnectToPlaySertivce()
	{
		Debug.Log("AndroidNative: not signed in to the play service");
	}

	IEnumerator Later(Action answer)
	{
		yield return null;
		answer();
	}
}
