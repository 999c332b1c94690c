/*
 * Stands in for the Prime31 Google billing plug-in. No payment can be made here: every purchase is
 * answered unpaid through purchaseFailedEvent. Only tests set paid, which answers through
 * purchaseSucceededEvent instead.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class GooglePurchase { }

public static class GoogleIABManager {
	public static Action<GooglePurchase> purchaseSucceededEvent;
	public static Action<string> purchaseFailedEvent;
}

public static class GoogleIAB {
	public static bool paid;
	public static List<string> requested = new List<string>();	// product ids asked for

	public static void purchaseProduct(string sku) {
		requested.Add(sku);
		if (paid) {
			Debug.Log("[Billing] " + sku + " paid");
			if (GoogleIABManager.purchaseSucceededEvent != null)
				GoogleIABManager.purchaseSucceededEvent(new GooglePurchase());
		} else {
			Debug.Log("[Billing] " + sku + " unpaid");
			if (GoogleIABManager.purchaseFailedEvent != null)
				GoogleIABManager.purchaseFailedEvent(sku + ": unpaid");
		}
	}
}
