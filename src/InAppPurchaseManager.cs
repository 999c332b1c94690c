/*
 * The store's product ids, and the listener that hands a successful purchase back to
 * ExternalInterfaceHandler.OnReturn (which answers the button that started it).
 */
using UnityEngine;

public class InAppPurchaseManager : MonoBehaviour
{
	// Order as ExternalInterfaceHandler indexes them: cats, levels, both, coin packs 1 to 6.
	public static string[] allSkus = new string[] {
		"unlock_all_cats",
		"unlock_all_levels",
		"unlock_all_levels_cats",
		"coin_pack_1",
		"coin_pack_2",
		"coin_pack_3",
		"coin_pack_4",
		"coin_pack_5",
		"coin_pack_6"
	};

	void OnEnable ()
	{
		GoogleIABManager.purchaseSucceededEvent += purchaseSucceededEvent;
	}

	void OnDisable ()
	{
		GoogleIABManager.purchaseSucceededEvent -= purchaseSucceededEvent;
	}

	void purchaseSucceededEvent (GooglePurchase purchase)
	{
		ExternalInterfaceHandler.Instance.OnReturn ();
	}
}
