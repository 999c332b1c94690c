/*
 * The router to the outside services, the native pop-ups, the back key and the scenes'
 * motion; then the rules under them: achievement ids, a paid purchase's callback.
 */
using System;
using System.Linq;
using Prime31;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class ServiceTests : GameTest
{
	// As the game's buttons call the router.
	static void Call (eBUTTON_CALL_STATE state, string data = "", ExternalInterfaceHandler.ExternalInterfaceCallBack callBack = null,
		eACHIEVEMENTS_STATE achievement = eACHIEVEMENTS_STATE.None, eADS_STATE ad = eADS_STATE.None)
	{
		// Every argument goes straight to the router singleton, so tests reach it as the button
		// scripts do. The defaults give no data, no callback, no achievement and no ad stage.
		ExternalInterfaceHandler.Instance.OnExternalCallFromGame (state, data, callBack, achievement, ad);
	}

	static Transform T (string name)
	{
		return GameObject.Find (name).transform;
	}

	[Fact]
	public void EveryButtonCallReachesItsService ()
	{
		Play ("wait 3");
		Call (eBUTTON_CALL_STATE.ShowAchievement);
		Call (eBUTTON_CALL_STATE.ShowLeaderboard);
		Assert.Equal (new [] { "achievements", "leaderboard:" + GSConfig.LeaderBoardID }, PlayGameServices.shown);
		// A first launch is already signed in after start, so SignIn here signs out and the label
		// reads Sign In.
		Call (eBUTTON_CALL_STATE.SignIn);
		Assert.False (PlayGameServices.isSignedIn ());
		Assert.Equal ("Sign In", GameObject.Find ("SignInText").GetComponent<Text> ().text);

		Call (eBUTTON_CALL_STATE.SubmitScore, "300");
		Call (eBUTTON_CALL_STATE.SubmitScore, "lots");
		// A score that does not parse is submitted as 0: "300" gives ":300" and "lots" gives ":0".
		Assert.Equal (new [] { GSConfig.LeaderBoardID + ":300", GSConfig.LeaderBoardID + ":0" }, PlayGameServices.submitted);
		Call (eBUTTON_CALL_STATE.SubmitAchievement, "", null, eACHIEVEMENTS_STATE.Swim);
		// Swim maps to ACH_6, and it is the only entry because earlier calls unlocked nothing.
		Assert.Equal (new [] { GSConfig.ACH_6 }, PlayGameServices.unlocked);

		Call (eBUTTON_CALL_STATE.Rateit);
		Call (eBUTTON_CALL_STATE.MoreGames);
		Call (eBUTTON_CALL_STATE.FeedBack);
		Call (eBUTTON_CALL_STATE.FBLike);
		// Each of the four link calls opens one URL in call order: the store page, a store search,
		// a mail link and a Facebook page.
		Assert.Equal (4, Application.openedURLs.Count);
		Assert.StartsWith ("market://details?id=", Application.openedURLs [0]);
		Assert.StartsWith ("market://search", Application.openedURLs [1]);
		Assert.StartsWith ("mailto:", Application.openedURLs [2]);
		Assert.StartsWith ("fb://page/", Application.openedURLs [3]);

		Call (eBUTTON_CALL_STATE.Share);
		Assert.Equal (new [] { "Enjoy Cats Cuteness.!!" }, gameConfigs.shares);
		Call (eBUTTON_CALL_STATE.FBShare);
		Call (eBUTTON_CALL_STATE.Share_Content);
		// FBShare posts "the game". Share_Content posts the fact at the current fact index and
		// raises the saved fact-share count to 1.
		Assert.Equal (new [] { "the game", StaticVariables._FactsToShare [StaticVariables._iFactsToShare] }, FBLoginButton.posts);
		Assert.Equal (1, PlayerPrefs.GetInt (StaticVariables._sFactShareCount));
		Call (eBUTTON_CALL_STATE.FBConnect);
		Assert.True (FBLoginButton.loggedIn);
		Assert.StartsWith ("Share on Facebook:", MNAndroidNative.shown.Last ());	// the reward share on login
		Call (eBUTTON_CALL_STATE.Rate_Native);
		Assert.StartsWith ("Rate Us:", MNAndroidNative.shown.Last ());
		Call (eBUTTON_CALL_STATE.Share_Native);
		Assert.StartsWith ("Share:", MNAndroidNative.shown.Last ());
		Call (eBUTTON_CALL_STATE.PromoCode);
		// PromoCode makes exactly one promo request. ShowGPlus and HideGPlus switch the buttons on
		// and off.
		Assert.Single (GameConfigs2015.promoRequests);
		Call (eBUTTON_CALL_STATE.ShowGPlus);
		Assert.True (PlusButtonsAPIExample.buttonsShown);
		Call (eBUTTON_CALL_STATE.HideGPlus);
		Assert.False (PlusButtonsAPIExample.buttonsShown);

		// Ads by stage, with the level they were asked at; level end ads come LcAdDelay later.
		StaticVariables._iCurrentLevel = 7;
		// The level is set to 7 so each ad entry's suffix can be checked, and the list is cleared
		// to drop ads recorded during start.
		gameConfigs.ads.Clear ();
		// Stage None records no ad.
		Call (eBUTTON_CALL_STATE.ShowAds, "", null, eACHIEVEMENTS_STATE.None, eADS_STATE.None);
		Call (eBUTTON_CALL_STATE.ShowAds, "", null, eACHIEVEMENTS_STATE.None, eADS_STATE.GamePlay);
		Call (eBUTTON_CALL_STATE.ShowAds, "", null, eACHIEVEMENTS_STATE.None, eADS_STATE.StartAdLoading);
		Call (eBUTTON_CALL_STATE.ShowGPlus);
		// A menu ad request also hides the G+ buttons shown just before it.
		Call (eBUTTON_CALL_STATE.ShowAds, "", null, eACHIEVEMENTS_STATE.None, eADS_STATE.Menu);
		Assert.False (PlusButtonsAPIExample.buttonsShown);
		Call (eBUTTON_CALL_STATE.ShowAds, "", null, eACHIEVEMENTS_STATE.None, eADS_STATE.LevelComplete);
		Call (eBUTTON_CALL_STATE.ShowAds, "", null, eACHIEVEMENTS_STATE.None, eADS_STATE.LevelFailed);
		Assert.Equal (new [] { "InGame 7", "load", "Menu 7" }, gameConfigs.ads);
		// At 0.8 × LcAdDelay neither level-end ad has been recorded. By 1.1 × both appear, in call
		// order, each tagged with level 7.
		Play ("wait " + (gameConfigs.LcAdDelay * 0.8f));
		Assert.Equal (3, gameConfigs.ads.Count);
		Play ("wait " + (gameConfigs.LcAdDelay * 0.3f));
		Assert.Equal (new [] { "InGame 7", "load", "Menu 7", "LevelComplete 7", "LevelFail 7" }, gameConfigs.ads);

		// A purchase goes to billing; unpaid, its callback never answers.
		bool answered = false;
		Call (eBUTTON_CALL_STATE.UnlockAllCats, "", (s, st) => answered = true);
		Play ("wait 0.5");
		// UnlockAllCats requests the first entry of allSkus.
		Assert.Equal (new [] { InAppPurchaseManager.allSkus [0] }, GoogleIAB.requested);
		Assert.False (answered);

		Call (eBUTTON_CALL_STATE.Exit);
		Assert.True (Application.quitRequested);
		Assert.DoesNotContain (Debug.lines, l => l.StartsWith ("Exception"));
	}

	[Fact]
	public void NativePopUpsActOnYesOnly ()
	{
		Play ("wait 3");
		NativePopUp popUps = NativePopUp.myScript;
		// As the assertions show, button 0 of the dialog is the yes answer and 1 is no.
		const string yes = "send AndroidDialogPopUp onPopUpCallBack 0", no = "send AndroidDialogPopUp onPopUpCallBack 1";

		popUps.Show_Rate1 ();
		Assert.EndsWith ("[Rate/Cancel]", MNAndroidNative.shown.Last ());
		Play (no);
		popUps.Show_Share ();
		Play (no);
		Call (eBUTTON_CALL_STATE.UnlockCats_Native);
		Play (no);
		// Each no answer leaves nothing behind: no URL, no rated or shared key, no share and no
		// purchase. The dialog object is also gone.
		Assert.Empty (Application.openedURLs);
		Assert.False (PlayerPrefs.HasKey (StaticVariables._IsCatRated));
		Assert.False (PlayerPrefs.HasKey (StaticVariables._IsCatShared));
		Assert.Empty (gameConfigs.shares);
		Assert.Empty (GoogleIAB.requested);
		Assert.Null (GameObject.Find ("AndroidDialogPopUp"));

		popUps.Show_Rate1 ();
		Play (yes);
		// Yes on the rate pop-up opens the game's store page and saves the rated flag as 1.
		Assert.Equal (new [] { "market://details?id=com.pelvivik.catsimulator3dfree" }, Application.openedURLs);
		Assert.Equal (1, PlayerPrefs.GetInt (StaticVariables._IsCatRated));

		// The Facebook reward share is offered on login until the player has shared once.
		Call (eBUTTON_CALL_STATE.FBConnect);
		Assert.StartsWith ("Share on Facebook:", MNAndroidNative.shown.Last ());
		Play (yes);
		Assert.Equal (new [] { "the game" }, FBLoginButton.posts);
		Assert.Equal (1, PlayerPrefs.GetInt (StaticVariables._IsCatShared));
		// The count is taken after the shared flag is saved, so an unchanged count shows a second
		// login offers no share.
		int offered = MNAndroidNative.shown.Count;
		Call (eBUTTON_CALL_STATE.FBConnect);
		Assert.Equal (offered, MNAndroidNative.shown.Count);

		popUps.Show_Share ();
		Assert.EndsWith ("[Share/Cancel]", MNAndroidNative.shown.Last ());
		Play (yes);
		Assert.Equal (new [] { "Enjoy Cats Cuteness.!!" }, gameConfigs.shares);

		Call (eBUTTON_CALL_STATE.UnlockLevels_Native);
		Play (yes);
		Call (eBUTTON_CALL_STATE.UnlockCats_Native);
		Play (yes);
		// UnlockLevels_Native requests allSkus[1] and UnlockCats_Native requests allSkus[0], in
		// call order.
		Assert.Equal (new [] { InAppPurchaseManager.allSkus [1], InAppPurchaseManager.allSkus [0] }, GoogleIAB.requested);

		// A message pop-up: any button reports YES and closes it.
		Play ("send MNUseExample OnMessageClose");
		Assert.EndsWith ("[Ok]", MNAndroidNative.shown.Last ());
		MNDialogResult? result = null;
		// The handler is attached before the callback is sent so the result can be captured.
		GameObject.Find ("AndroidPopUp").GetComponent<MNAndroidMessage> ().OnComplete += r => result = r;
		Play ("send AndroidPopUp onPopUpCallBack 1");
		// Callback 1 would mean no on a dialog, yet the message pop-up reports YES and destroys
		// its object.
		Assert.Equal (MNDialogResult.YES, result);
		Assert.Null (GameObject.Find ("AndroidPopUp"));
		Assert.DoesNotContain (Debug.lines, l => l.StartsWith ("Exception"));
	}

	[Fact]
	public void BackKeyFollowsTheScene ()
	{
		// Two levels are unlocked so level 2 can be entered for the gameplay step.
		PlayerPrefs.SetInt (StaticVariables._sUnlockedLevelsDetails, 2);
		// Menu: the exit pop-up.
		Play ("wait 3", "tap Claim", "wait 1.5", "back", "wait 1.5");
		Assert.True (Active ("ExitGame"));
		Assert.Equal (e_MENUSTATE.Exit, StaticVariables.mMenuState);

		// Level selection: back to the menu.
		Play ("back", "wait 1.5", "tap Play", "wait 4");
		Assert.Equal (e_SCENE_STATE.LevelSelection, StaticVariables.mCurrentScene);
		Play ("back", "wait 4");
		Assert.Equal ("MenuScene", Application.loadedLevelName);
		Assert.Equal (e_SCENE_STATE.Menu, StaticVariables.mCurrentScene);

		// Gameplay: the exit-level pop-up.
		Play ("wait 3", "tap Play", "wait 4", "tap Level2", "wait 1.5", "tap Play", "wait 5", "tap OK", "wait 1.5");
		Assert.Equal (e_GAME_STATE.GamePlay, StaticVariables.mGameState);
		Play ("back", "wait 1.5");
		Assert.True (Active ("ExitLevel"));
		Assert.Equal (e_GAME_STATE.ExitLevel, StaticVariables.mGameState);
		Assert.DoesNotContain (Debug.lines, l => l.StartsWith ("Exception"));
	}

	[Fact]
	public void ScenesMove ()
	{
		PlayerPrefs.SetInt (StaticVariables._sUnlockedLevelsDetails, 3);
		// The fan angle is read at start, before any wait, so its turn can be measured later.
		float fan = T ("CeilingFan").eulerAngles.y;
		// Hints under a panel slide sideways or bob about their own place.
		Transform panel = Make.Obj ("Panel").transform;
		// Made children start at the panel's local origin.
		panel.position = new Vector3 (100, 100, 0);
		InsAnimations slide = Make.Child<InsAnimations> (panel, "Slide"), bob = Make.Child<InsAnimations> (panel, "Bob");
		slide._bIsMovingX = bob._bIsMovingY = true;
		slide._fMoveVal = bob._fMoveVal = 10f;
		Play ("wait 0.1");
		// After 0.1 seconds the sliding hint has moved right and the bobbing one down, each within
		// its 10-unit range.
		Assert.InRange (slide.transform.localPosition.x, 0.1f, 10f);
		Assert.InRange (bob.transform.localPosition.y, -10f, -0.1f);
		Play ("wait 2");
		// Menu: the camera glides to its mark, the blur fades in, the fan turns, the balloon sways, the clouds scroll.
		Assert.InRange (T ("Main Camera").position.z, -7.5f, -6.3f);
		Assert.InRange (GameObject.Find ("Blur").GetComponent<Image> ().color.a, 0.1f, 0.5f);
		// DeltaAngle handles wrap past 360, so the turn over the 2.1 seconds since the angle was
		// read is measured as about 90 degrees.
		Assert.InRange (Mathf.DeltaAngle (fan, T ("CeilingFan").eulerAngles.y), 80f, 100f);
		Assert.NotEqual (0f, T ("Balloon").localEulerAngles.x);
		Assert.InRange (GameObject.Find ("Clouds").GetComponent<Renderer> ().material.GetTextureOffset ("_MainTex").x, 0.03f, 0.05f);
		Play ("wait 2", "tap Claim", "wait 1.5");
		// About four seconds later the camera has settled between -6.2 and -6 on z, and the blur
		// has reached 0.6 alpha.
		Assert.InRange (T ("Main Camera").position.z, -6.2f, -6f);
		Assert.Equal (0.6f, GameObject.Find ("Blur").GetComponent<Image> ().color.a, 3);

		// The cat's animation events pick a random idle.
		Play ("send MenuCat SelectNextIdleEvent", "send MenuCat SelectNextAnimationEvent");
		Animator cat = GameObject.Find ("MenuCat").GetComponent<Animator> ();
		// The log line must carry the same IdlePos value the events set on the animator, and a
		// BChange parameter must exist.
		Assert.Contains ("AnimationVal : " + cat.parameters ["IdlePos"], Debug.lines);
		Assert.Contains ("BChange", cat.parameters.Keys);

		// A pressed button bounces with the click sound.
		AudioSource.played.Clear ();
		// The sound list is cleared first so the click sound is the only entry. At 0.15 seconds
		// the button is scaled past 1.05, and by 0.75 seconds it is back to 1.
		Play ("tap MoreGames", "wait 0.15");
		Assert.Equal (new [] { "btnClick" }, AudioSource.played);
		Assert.True (T ("MoreGames").localScale.x > 1.05f);
		Play ("wait 0.6");
		Assert.Equal (1f, T ("MoreGames").localScale.x, 3);

		// A city level: the walker and the stray dog animate, the coin turns, the car drives.
		Play ("wait 1", "tap Play", "wait 4", "tap Level3", "wait 1.5", "tap Play", "wait 3", "tap OK", "wait 1");
		Assert.Equal ("City theme", Application.loadedLevelName);
		Animator walker = GameObject.Find ("Pedestrian").GetComponent<Animator> ();
		Assert.True (walker.GetBool ("Walk"));
		Assert.False (walker.GetBool ("Idle"));
		Assert.Equal ("Walk", GameObject.Find ("StrayDog").GetComponent<Animator> ().lastTrigger);
		float coin = T ("Coin1").eulerAngles.y;
		Transform car = T ("Car");
		float x = car.position.x;
		Play ("wait 1");
		// Over one second the coin turns about 90 degrees, and the car moves 3.5 to 4.5 units
		// along x.
		Assert.InRange (Mathf.DeltaAngle (coin, T ("Coin1").eulerAngles.y), 80f, 100f);
		Assert.InRange (car.position.x - x, 3.5f, 4.5f);	// near the cat: full speed

		// A score pops up and fades out.
		Play ("hit TV", "wait 0.3");
		Text score = GameObject.Find ("ScoreAnimations").GetComponentsInChildren<Text> ().Single ();
		// The score text is " +50" at full alpha. It is between 0.2 and 0.8 alpha after another
		// 0.5 seconds and removed after a further 0.5.
		Assert.Equal (" +50", score.text);
		Assert.Equal (1f, score.color.a);
		Play ("wait 0.5");
		Assert.InRange (score.color.a, 0.2f, 0.8f);
		Play ("wait 0.5");
		Assert.Empty (GameObject.Find ("ScoreAnimations").GetComponentsInChildren<Text> ());

		// Far from the cat the car pauses, a tween on it too; once the cat is back near it drives on.
		iTween.ScaleTo (car.gameObject, iTween.Hash ("scale", Vector3.one * 2, "time", 100f));
		// The stick steps walk the cat sideways and then forward for 12 seconds, far from the car,
		// then stop it. The 100-second scale tween started on the car must pause with it.
		Play ("stick 1 0", "wait 1.5", "stick 0 1", "wait 12", "stick 0 0", "wait 1");
		Vector3 at = car.position;
		Play ("wait 1");
		// A paused car keeps its exact position, and its iTween component is disabled.
		Assert.Equal (at, car.position);
		Assert.False (car.GetComponent<iTween> ().enabled);
		Play ("stick 1 0", "wait 1.5", "stick 0 1", "wait 3");
		Assert.Equal (at, car.position);	// between 25 and 50 away it stays paused
		Play ("wait 8", "stick 0 0", "wait 1");
		Assert.NotEqual (at, car.position);
		Assert.True (car.GetComponent<iTween> ().enabled);
		Assert.DoesNotContain (Debug.lines, l => l.StartsWith ("Exception"));
	}

	[Fact]
	public void AchievementsUnlockTheirGSConfigIds ()
	{
		// Every enum value is submitted, in the order Enum.GetValues returns. The expected list
		// shows the ten values other than None map in that order to ACH_1 through ACH_10.
		foreach (eACHIEVEMENTS_STATE a in Enum.GetValues (typeof (eACHIEVEMENTS_STATE)))
			Call (eBUTTON_CALL_STATE.SubmitAchievement, "", null, a);
		// None unlocks nothing.
		Assert.Equal (new [] { GSConfig.ACH_1, GSConfig.ACH_2, GSConfig.ACH_3, GSConfig.ACH_4, GSConfig.ACH_5,
			GSConfig.ACH_6, GSConfig.ACH_7, GSConfig.ACH_8, GSConfig.ACH_9, GSConfig.ACH_10 }, PlayGameServices.unlocked);
	}

	[Fact]
	public void PaidPurchaseAnswersThroughOnReturn ()
	{
		// With paid set, each billing request completes, so purchases unlock and their callbacks
		// run.
		GoogleIAB.paid = true;
		// Menu store: all cats unlock, their button hides, the store gives way to the menu.
		Play ("wait 3", "tap Claim", "wait 1.5", "tap Store", "wait 1.5", "tap AllCats", "wait 1.5");
		Assert.Equal ("1111111111", PlayerPrefs.GetString (StaticVariables._sUnlockedCatDetails));
		Assert.Equal (1, PlayerPrefs.GetInt (StaticVariables._sUnlockedLevelsDetails));
		Assert.False (Active ("StoreBG"));
		Assert.True (Active ("MenuPage"));

		// Coin shop in the cat selection: the pack's coins are added and the shop closes.
		Play ("tap Play", "wait 4", "tap Level1", "wait 1.5", "tap Store", "wait 1.5");
		// Coins are read right before the purchase because the earlier daily-bonus claim already
		// added some. The total must rise by exactly _iShop3Coin.
		int coins = Coins;
		Play ("tap 3", "wait 1.5");
		Assert.Equal (coins + StaticVariables._iShop3Coin, Coins);
		Assert.False (Active ("ShopBG"));
		Assert.Equal (e_MENUSTATE.CatSelection, StaticVariables.mMenuState);
		Assert.DoesNotContain (Debug.lines, l => l.StartsWith ("Exception"));
	}
}
