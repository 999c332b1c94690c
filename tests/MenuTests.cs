/*
 * The menu scene: start, daily bonus, settings, store, exit, Play Games and Play, then
 * the rules they rest on (the daily-bonus day count and the reward per day, owned store items).
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Prime31;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class MenuTests : GameTest
{
	// The menu page ready for clicks (a daily bonus pop-up, if offered, closed).
	void ToMenu ()
	{
		// The three-second wait covers the time the daily-bonus pop-up takes to open, which is
		// between 2 and 3 seconds after start, so "tap Close" has a target. The last wait lets the
		// close finish before the caller taps menu buttons.
		Play ("wait 3", "tap Close", "wait 1");
	}

	// A saved daily bonus, then a later launch.
	void SavedBonus (int daysAgo, int day, int claimed)
	{
		// The date is today minus daysAgo, written with DateTime.ToString, the same form the
		// day-count theory later reads back; daysAgo 1 makes this launch the next day, 0 the same
		// day.
		PlayerPrefs.SetString (DailyBonusScript._dailyBonusDate, DateTime.Today.AddDays (-daysAgo).ToString ());
		PlayerPrefs.SetInt (DailyBonusScript._dailyBonusDaysCount, day);
		PlayerPrefs.SetInt (DailyBonusScript._dailyBonusClaimed, claimed);
		// Restart must come after the writes so the new launch reads these three keys as its saved
		// bonus state.
		Restart ();
	}

	// Any object by name, active or not.
	static GameObject Any (string name)
	{
		// First throws when no object has the name, so a wrong name fails the test at once.
		// AllObjects is used because GameObject.Find skips inactive objects.
		return EngineLoop.AllObjects ().First (o => o.name == name);
	}

	// A page or pop-up (a child of the canvas) is open.
	static bool Open (string panel)
	{
		// The parent check counts only direct children of the object named Canvas, so a same-named
		// object deeper in the hierarchy does not match. activeInHierarchy is false if the panel
		// or any of its parents is inactive.
		return EngineLoop.AllObjects ().Any (o => o.name == panel && o.activeInHierarchy && o.transform.parent != null && o.transform.parent.name == "Canvas");
	}

	static string Scene {
		// Read on every access, so it reflects scene loads made during earlier Play steps.
		get { return SceneManager.GetActiveScene ().name; }
	}

	[Fact]
	public void StartWritesFirstRunDataShowsMenuMusicSignInGPlusAndAd ()
	{
		// No Play step comes first, so the first-run values must already be in PlayerPrefs when
		// the test starts. Only the first cat is owned and none of the five caps, ties or glasses
		// are.
		Assert.Equal ("1000000000", PlayerPrefs.GetString (StaticVariables._sUnlockedCatDetails));
		Assert.Equal (1, PlayerPrefs.GetInt (StaticVariables._sUnlockedLevelsDetails));
		foreach (string key in new [] { StaticVariables._sCatCapUnlock, StaticVariables._sCatTieUnlock, StaticVariables._sCatGlassUnlock })
			Assert.Equal ("00000", PlayerPrefs.GetString (key));
		Assert.True (PlayerPrefs.HasKey (StaticVariables._sTotalCoins));
		Assert.Equal (0, Coins);

		// The menu page opens between 1.3 and 1.6 seconds after start: closed at the first check,
		// open 0.3 seconds later.
		Play ("wait 1.3");
		Assert.False (Open ("MenuPage"));
		Play ("wait 0.3");
		Assert.True (Open ("MenuPage"));
		Assert.Contains ("MenuBGSound", AudioSource.played);
		Assert.True (PlayGameServices.isSignedIn ());
		Assert.Equal (1, PlayerPrefs.GetInt ("PlayingForFirstTime"));
		Assert.Contains ("[G+] buttons shown", Debug.lines);
		// The ad entry pairs the stage with the current level, as in ServiceTests, where level 7
		// gives "Menu 7".
		Assert.Contains ("Menu 1", gameConfigs.ads);
		Assert.Equal ("Sign Out", Label ("SignInText"));
		NoException ();

		// A later launch keeps the saved data and does not sign in by itself.
		PlayerPrefs.SetInt (StaticVariables._sTotalCoins, 70);
		// Coins are changed to 70 between launches. Reading 70 back shows a later launch keeps
		// saved data instead of rewriting first-run values, and it starts signed out.
		Restart ();
		Play ("wait 2");
		Assert.Equal (70, Coins);
		Assert.False (PlayGameServices.isSignedIn ());
		Assert.Equal ("Sign In", Label ("SignInText"));
	}

	[Fact]
	public void DailyBonusShowsDayOneClaimAddsCoinsAndClosesNoSecondClaimToday ()
	{
		// The daily bonus opens between 2 and 3 seconds after start, later than the menu page.
		Play ("wait 2");
		Assert.False (Open ("DailyBonus"));
		Play ("wait 1");
		Assert.True (Open ("DailyBonus"));
		Assert.True (Active ("Day1Today"));
		// A fresh install is on day 1, which pays 100, so Coins goes from 0 to 100 on Claim.
		Assert.Equal ("Congratulations! You got 100 coins for free today.", Label ("BonusText"));

		Play ("tap Claim", "wait 1.5");
		Assert.Equal (100, Coins);
		// The claimed flag is what a later launch on the same day reads. After the restart below,
		// the pop-up stays shut and the total stays at 100.
		Assert.Equal (1, PlayerPrefs.GetInt (DailyBonusScript._dailyBonusClaimed));
		Assert.False (Open ("DailyBonus"));
		Assert.Equal (e_MENUSTATE.Menu, StaticVariables.mMenuState);
		NoException ();

		// The same day again: no pop-up, no coins.
		Restart ();
		// Four seconds is past the time the pop-up would otherwise have opened.
		Play ("wait 4");
		Assert.False (Open ("DailyBonus"));
		Assert.Equal (100, Coins);
	}

	[Fact]
	public void SettingsSoundsPromoMoreGamesHomeAndBack ()
	{
		ToMenu ();
		Play ("tap Settings", "wait 1.5");
		Assert.True (Open ("Settings"));
		Assert.False (Open ("MenuPage"));

		// The Image is fetched once before the taps so its sprite can be checked after each
		// toggle.
		Image sounds = GameObject.Find ("Sounds").GetComponent<Image> ();
		Play ("tap Sounds", "wait 0.5");
		// A value of 1 goes with volume 0 and the SoundOff sprite; the second tap gives 0, volume
		// 1 and SoundOn.
		Assert.Equal (1, PlayerPrefs.GetInt ("Cat_Sounds"));
		Assert.Equal (0f, AudioListener.volume);
		Assert.Equal ("SoundOff", sounds.sprite.name);
		Play ("tap Sounds", "wait 0.5");
		Assert.Equal (0, PlayerPrefs.GetInt ("Cat_Sounds"));
		Assert.Equal (1f, AudioListener.volume);
		Assert.Equal ("SoundOn", sounds.sprite.name);

		// PROMO makes one promo request and MoreGames opens a store search URL.
		Play ("tap PROMO", "wait 0.5", "tap MoreGames", "wait 0.5");
		Assert.Single (GameConfigs2015.promoRequests);
		Assert.Contains ("market://search?q=cat+games", Application.openedURLs);

		Play ("tap Home", "wait 1.5");
		Assert.False (Open ("Settings"));
		Assert.True (Open ("MenuPage"));
		// Settings is reopened after Home so the back key is tested on the same page. It must
		// return to the menu page and reset the menu state to Menu.
		Play ("tap Settings", "wait 1.5", "back", "wait 1.5");
		Assert.False (Open ("Settings"));
		Assert.True (Open ("MenuPage"));
		Assert.Equal (e_MENUSTATE.Menu, StaticVariables.mMenuState);
		NoException ();
	}

	[Fact]
	public void StoreAsksBillingUnpaidUnlocksNothingAndCloses ()
	{
		ToMenu ();
		Play ("tap Store", "wait 1.5");
		Assert.True (Open ("Store"));
		// GoogleIAB.paid is not set here, unlike in PaidPurchaseAnswersThroughOnReturn, and the
		// cost labels read "Buy".
		foreach (string label in new [] { "AllLevelsCost", "AllCatsCost", "AllLevelsAndCatsCost" })
			Assert.Equal ("Buy", Label (label));

		Play ("tap AllLevels", "wait 0.5", "tap AllCats", "wait 0.5", "tap AllLevelsAndCats", "wait 0.5");
		// Each button requests its own product id in tap order. With no payment, levels stay at 1,
		// the cat string is unchanged and all three buttons stay visible.
		Assert.Equal (new [] { "unlock_all_levels", "unlock_all_cats", "unlock_all_levels_cats" }, GoogleIAB.requested);
		Assert.Equal (1, PlayerPrefs.GetInt (StaticVariables._sUnlockedLevelsDetails));
		Assert.Equal ("1000000000", PlayerPrefs.GetString (StaticVariables._sUnlockedCatDetails));
		Assert.True (Active ("AllLevels") && Active ("AllCats") && Active ("AllLevelsAndCats"));

		Play ("tap Home", "wait 1.5");
		Assert.False (Open ("Store"));
		Assert.True (Open ("MenuPage"));
		NoException ();
	}

	[Fact]
	public void BackKeyOpensExitPlayAndBackCloseExitQuits ()
	{
		ToMenu ();
		Play ("back", "wait 1");
		Assert.True (Open ("ExitGame"));
		Play ("tap Play", "wait 1");
		Assert.False (Open ("ExitGame"));
		Assert.Equal ("MenuScene", Scene);

		// The first back opens the exit pop-up and the second closes it without a quit request.
		Play ("back", "wait 1", "back", "wait 1");
		Assert.False (Open ("ExitGame"));
		Assert.False (Application.quitRequested);

		Play ("back", "wait 1", "tap Exit", "wait 1");
		Assert.True (Application.quitRequested);
		NoException ();
	}

	[Fact]
	public void LeaderboardAchievementsSignInReachPlayGames ()
	{
		// A later launch: signed out.
		ToMenu ();
		// Restarting after the menu is reached makes a later launch, which does not sign in by
		// itself, so the taps below start signed out.
		Restart ();
		ToMenu ();
		Assert.False (PlayGameServices.isSignedIn ());

		// While signed out, LeaderBoard signs in and then shows the leaderboard once, flipping the
		// label to Sign Out.
		Play ("tap LeaderBoard", "wait 0.5");
		Assert.True (PlayGameServices.isSignedIn ());
		Assert.Equal (new [] { "leaderboard:" + GSConfig.LeaderBoardID }, PlayGameServices.shown);
		Assert.Equal ("Sign Out", Label ("SignInText"));

		// SignIn toggles: when signed in it signs out.
		Play ("tap SignIn", "wait 0.5");
		Assert.False (PlayGameServices.isSignedIn ());
		Assert.Equal ("Sign In", Label ("SignInText"));

		Play ("tap Achievements", "wait 0.5");
		Assert.True (PlayGameServices.isSignedIn ());
		Assert.Equal ("achievements", PlayGameServices.shown.Last ());
		Assert.Equal ("Sign Out", Label ("SignInText"));

		// Signed in: shown at once, once.
		Play ("tap Achievements", "wait 0.5", "tap LeaderBoard", "wait 0.5");
		// The whole list is compared, so once signed in each tap adds exactly one entry and no
		// extra display is queued by a sign-in.
		Assert.Equal (new [] { "leaderboard:" + GSConfig.LeaderBoardID, "achievements", "achievements", "leaderboard:" + GSConfig.LeaderBoardID }, PlayGameServices.shown);

		// Two taps sign out and then back in.
		Play ("tap SignIn", "wait 0.5", "tap SignIn", "wait 0.5");
		Assert.True (PlayGameServices.isSignedIn ());
		Assert.Equal ("Sign Out", Label ("SignInText"));
		NoException ();
	}

	[Fact]
	public void PlayShowsLoadingProgressThenCatSelection ()
	{
		ToMenu ();
		// Play goes through LoadingScene. At 0.5 seconds loading has started but the bar is still
		// empty.
		Play ("tap Play", "wait 0.5");
		Assert.Equal ("LoadingScene", Scene);
		Image bar = GameObject.Find ("ProgressBar").GetComponent<Image> ();
		Text percent = GameObject.Find ("LoadingText").GetComponent<Text> ();
		// The paws are looked up now, while the loading scene is active, so their sprites can
		// still be read after the scene changes.
		Image[] paws = Enumerable.Range (1, 10).Select (i => GameObject.Find ("Paw" + i).GetComponent<Image> ()).ToArray ();
		Assert.Equal (0f, bar.fillAmount);

		List<int> shown = new List<int> ();
		// This samples every 0.03 seconds for at most 200 frames (6 seconds) and stops once the
		// scene changes. A reading is kept only when it differs from the last one, so shown holds
		// distinct percentages in the order seen.
		for (int frame = 0; frame < 200 && Scene == "LoadingScene"; frame++) {
			Play ("wait 0.03");
			// Empty text is skipped. Trimming '%' and spaces turns " 45%" into 45 before the
			// comparison.
			if (percent.text != "" && (shown.Count == 0 || shown.Last () != int.Parse (percent.text.Trim ('%', ' '))))
				shown.Add (int.Parse (percent.text.Trim ('%', ' ')));
		}
		// More than one reading shows the value moved, and equality with its sorted copy shows it
		// never went down.
		Assert.True (shown.Count > 1);
		Assert.Equal (shown.OrderBy (p => p), shown);
		Assert.Equal (100, shown.Last ());
		// The fill is compared to 1 to three decimal places.
		Assert.Equal (1f, bar.fillAmount, 3);
		Assert.All (paws, p => Assert.Equal ("PawEnabled", p.sprite.name));
		Assert.Contains ("LoadingPageCat", AudioSource.played);
		Assert.Contains ("load", gameConfigs.ads);

		// After loading, the active scene is CatSelection with its LevelSelection panel open.
		Assert.Equal ("CatSelection", Scene);
		Assert.True (Open ("LevelSelection"));
		NoException ();
	}

	// DailyBonusScript: the day the stored date and claim lead to on a launch.
	[Theory]
	[InlineData (1, 2, 1, 3)]	// next day after a claim: the next day
	[InlineData (1, 2, 0, 1)]	// next day, yesterday unclaimed: back to day 1
	public void DailyBonus_DayCountFollowsDateAndClaim (int daysAgo, int day, int claimed, int expectedDay)
	{
		SavedBonus (daysAgo, day, claimed);
		Play ("wait 3");
		// With daysAgo 1 and day 2, a claimed day moves on to 3 and an unclaimed one goes back to
		// 1. Either way, the launch clears the claimed flag and stores today's date.
		Assert.Equal (expectedDay, PlayerPrefs.GetInt (DailyBonusScript._dailyBonusDaysCount));
		Assert.Equal (0, PlayerPrefs.GetInt (DailyBonusScript._dailyBonusClaimed));
		Assert.Equal (DateTime.Today.ToString (), PlayerPrefs.GetString (DailyBonusScript._dailyBonusDate));
		Assert.True (Open ("DailyBonus"));
		Assert.True (Active ("Day" + expectedDay + "Today"));
	}

	// DailyBonusUIHandler: the coins shown and paid per day; day 3 earns the three-days achievement.
	[Theory]
	[InlineData (2, 250)]
	[InlineData (3, 500)]
	[InlineData (4, 750)]
	[InlineData (5, 1000)]
	[InlineData (8, 1000)]
	public void DailyBonus_RewardPerDay (int day, int coins)
	{
		// daysAgo 0 with claimed 0 is today's bonus not yet claimed, so this launch offers the
		// saved day again without changing it.
		SavedBonus (0, day, 0);
		Play ("wait 3");
		Assert.Equal ("Congratulations! You got " + coins + " coins for free today.", Label ("BonusText"));
		// The marker stops at day 5: day 8 lights Day5Today through Math.Min(8, 5), and it pays
		// the same 1000 as day 5.
		Assert.True (Active ("Day" + Math.Min (day, 5) + "Today"));
		// The three-days achievement is unlocked when the day-3 pop-up opens, before Claim is
		// tapped. Other days leave it out.
		Assert.Equal (day == 3, PlayGameServices.unlocked.Contains (GSConfig.ACH_10));

		Play ("tap Claim", "wait 1.5");
		// Coins equal the reward, which shows this launch starts from 0 coins.
		Assert.Equal (coins, Coins);
		NoException ();
	}

	// StorePageHandler: a purchase already owned hides its button (both owned hides the bundle too).
	[Theory]
	[InlineData (40, "1000000000", false, true, true)]
	[InlineData (1, "1111111111", true, false, true)]
	[InlineData (40, "1111111111", false, false, false)]
	public void Store_OwnedItemsButtonsHidden (int levels, string cats, bool levelsBtn, bool catsBtn, bool bothBtn)
	{
		PlayerPrefs.SetInt (StaticVariables._sUnlockedLevelsDetails, levels);
		PlayerPrefs.SetString (StaticVariables._sUnlockedCatDetails, cats);
		Restart ();
		ToMenu ();
		Play ("tap Store", "wait 1.5");
		Assert.True (Open ("Store"));
		// 40 levels hides only AllLevels, all ten cats hide only AllCats, and only both together
		// also hide the bundle button.
		Assert.Equal (levelsBtn, Active ("AllLevels"));
		Assert.Equal (catsBtn, Active ("AllCats"));
		Assert.Equal (bothBtn, Active ("AllLevelsAndCats"));
	}
}
