/*
 * Stands in for the publisher's service kit: gameConfigs (ads per page, native share, feedback
 * mail), GameConfigs2015 (more games, promo codes, the levels that ask for a rating or a share, the
 * after-sign-in flags), PlusButtonsAPIExample (the G+ buttons) and FBLoginButton (Facebook login
 * and posts). Each reports what it did through Debug.Log and keeps it in a public static list.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class gameConfigs : MonoBehaviour {
	public static gameConfigs mee;
	public static float LcAdDelay = 1f;	// seconds from level end to its ad
	public const string INGAME_page = "InGame";
	public const string MENU_page = "Menu";
	public const string LEVELCOMPLETE_page = "LevelComplete";
	public const string LEVELFAIL_page = "LevelFail";

	public static List<string> ads = new List<string>();	// "load", or "<page> <level>" per ad shown
	public static List<string> shares = new List<string>();	// texts shared

	public string gameName = "Cat Game";
	public string shareIconLink = "https://example.com/cat-game/icon.png";
	public string feedbackMail = "feedback@example.com";

	void Awake() { mee = this; }

	public void loadAdmobForMenu() {
		ads.Add("load");
		Debug.Log("[Ads] loading ads");
	}

	public void runActions(string page, int level) {
		ads.Add(page + " " + level);
		Debug.Log("[Ads] " + page + " ad shown (level " + level + ")");
	}

	public void ShareNativePopup(string link, string name, string text) {
		shares.Add(text);
		Debug.Log("[Share] " + name + ": " + text + " " + link);
	}

	public void sendGmailFeebBack(string subject, string body) {
		Application.OpenURL("mailto:" + feedbackMail + "?subject=" + Uri.EscapeDataString(subject) + "&body=" + Uri.EscapeDataString(body));
	}
}

public class GameConfigs2015 : MonoBehaviour {
	public static GameConfigs2015 mee;
	// Levels whose completion asks for a rating / a share (until the player has done it).
	public static List<int> RateLevels_ex = new List<int> { 3 };
	public static List<int> ShareLevels_ex = new List<int> { 5 };
	// What to show once a sign-in started for it succeeds.
	public static bool ShowAchievementsOnSignIn;
	public static bool ShowLeaderBoardsOnSignIn;
	public static bool ShowSavedGamessOnSignIn;

	public static List<string> promoRequests = new List<string>();

	public int PromoCoins = 500;

	void Awake() { mee = this; }

	public static void moreGames() {
		Application.OpenURL("market://search?q=cat+games");
	}

	public void OnShowPromoCode(string text) {
		promoRequests.Add(text);
		Debug.Log("[Promo] asking for a promo code: " + text);
	}
}

public class PlusButtonsAPIExample : MonoBehaviour {
	public static PlusButtonsAPIExample mee;
	public static bool buttonsShown;

	void Awake() { mee = this; }

	public void ShoweButtons() {
		buttonsShown = true;
		Debug.Log("[G+] buttons shown");
	}

	public void HideButtons() {
		buttonsShown = false;
		Debug.Log("[G+] buttons hidden");
	}
}

public class FBLoginButton : MonoBehaviour {
	public static FBLoginButton Obj;
	public static bool loggedIn;
	public static List<string> posts = new List<string>();

	void Awake() { Obj = this; }

	// "FBConnect_Login" logs in, "shareOnly" posts; both answer the game through OnReturn.
	// A post of a fact (isContentShare) earns the coins the share pop-up promised.
	public void extClick(string action) {
		if (action == "FBConnect_Login") {
			loggedIn = true;
			Debug.Log("[Facebook] logged in");
			ExternalInterfaceHandler.Instance.OnReturn(eBUTTON_CALL_STATE.FBConnect);
		} else if (action == "shareOnly") {
			string post = StaticVariables.isContentShare ? StaticVariables._FactsToShare[StaticVariables._iFactsToShare] : "the game";
			posts.Add(post);
			Debug.Log("[Facebook] posted " + post);
			if (StaticVariables.isContentShare) {
				PlayerPrefs.SetInt(StaticVariables._sTotalCoins, PlayerPrefs.GetInt(StaticVariables._sTotalCoins) + StaticVariables._iCoinRewardToShareFact);
				PlayerPrefs.SetInt(StaticVariables._sFactShareCount, PlayerPrefs.GetInt(StaticVariables._sFactShareCount) + 1);
				Debug.Log("[Facebook] share reward " + StaticVariables._iCoinRewardToShareFact + " coins");
			}
			ExternalInterfaceHandler.Instance.OnReturn();
		}
	}
}
