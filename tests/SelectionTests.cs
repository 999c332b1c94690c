/*
 * The level and cat selection scene: levels, cats, accessories, the coin shop and Play,
 * then the rules they rest on (coins, the Facebook cat, the saved level count, owned items).
 */
using System.Linq;
using Prime31;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class SelectionTests : GameTest
{
	// A saved game: write PlayerPrefs, then start again as a later launch would.
	void Saved (int coins, string cats = null, int levels = 1, int selectedCat = 1)
	{
		PlayerPrefs.SetInt (StaticVariables._sTotalCoins, coins);
		// A null cats string falls back to owning only the first cat.
		PlayerPrefs.SetString (StaticVariables._sUnlockedCatDetails, cats ?? "1000000000");
		PlayerPrefs.SetInt (StaticVariables._sUnlockedLevelsDetails, levels);
		PlayerPrefs.SetInt (StaticVariables._sSelectedCat, selectedCat);
		Restart ();
	}

	// Menu (closing the daily bonus) -> Play -> level selection.
	void ToLevels ()
	{
		// The last four-second wait covers the loading scene before level selection is shown.
		Play ("wait 3", "tap Close", "wait 1", "tap Play", "wait 4");
	}

	void ToCats (int level = 1)
	{
		ToLevels ();
		// Level buttons are named Level1, Level2 and so on. Tapping a locked one does nothing, so
		// callers pass only unlocked levels.
		Play ("tap Level" + level, "wait 3");
	}

	static float Fill (string name)
	{
		return GameObject.Find (name).GetComponent<Image> ().fillAmount;
	}

	[Fact]
	public void LevelsPickThemeAndLevelThenCatsAndBackToMenu ()
	{
		ToLevels ();
		// UnlockLevels only makes a billing request. Unpaid, the saved level count stays at 1.
		Play ("tap UnlockLevels", "wait 1");
		Assert.Contains ("unlock_all_levels", GoogleIAB.requested);
		Assert.Equal (1, PlayerPrefs.GetInt (StaticVariables._sUnlockedLevelsDetails));

		GameObject level2 = GameObject.Find ("Level2");
		// With one level unlocked, level 2's button is disabled and it and its badge are drawn at
		// half alpha, while level 1 stays at full alpha.
		Assert.False (level2.GetComponent<Button> ().enabled);
		Assert.Equal (0.5f, level2.GetComponent<Image> ().color.a);
		Assert.Equal (0.5f, GameObject.Find ("Level2Badge").GetComponent<Image> ().color.a);
		Assert.Equal (1f, GameObject.Find ("Level1").GetComponent<Image> ().color.a);
		Play ("tap Level2", "wait 1");
		Assert.True (Active ("LevelSelection"));
		Assert.False (Active ("CatSelection"));

		Play ("tap Level1", "wait 3");
		// Level 1 loads "Outside Theme". Other tests show level 2 giving "IndoorTheme" and level 3
		// "City theme".
		Assert.Equal ("Outside Theme", StaticVariables._sSceneToLoad);
		Assert.Equal (1, StaticVariables._iCurrentLevel);
		Assert.True (Active ("CatSelection"));
		Assert.False (Active ("LevelSelection"));

		Play ("tap Back", "wait 2");
		Assert.True (Active ("LevelSelection"));
		Assert.False (Active ("CatSelection"));
		// The second Back leaves the selection scene, and five seconds covers the load back to
		// MenuScene.
		Play ("tap Back", "wait 5");
		Assert.Equal ("MenuScene", SceneManager.GetActiveScene ().name);
		Assert.True (Active ("MenuPage"));
		NoException ();
	}

	[Fact]
	public void CatsWalkShowTheirValuesAndBuyWithCoins ()
	{
		// 8500 coins is exactly cat 3's price, so buying it leaves 0.
		Saved (8500);
		ToCats ();
		Assert.Equal ("Tiger", Label ("CatName"));
		Assert.Equal (0.3f, Fill ("AttackBar"), 2);
		// Prev is hidden on the first cat, just as Next is hidden on the tenth in
		// BuyingTheLastCatSubmitsTheAllCatsAchievement.
		Assert.False (GameObject.Find ("Prev").GetComponent<Image> ().enabled);

		// Each step waits 3.5 seconds for the walk between cats; two Next taps reach cat 3.
		Play ("tap Next", "wait 3.5", "tap Next", "wait 3.5");
		Assert.Equal ("Ginger", Label ("CatName"));
		Assert.Equal (0.45f, Fill ("AttackBar"), 2);
		Assert.Equal (0.5f, Fill ("SpeedBar"), 2);
		Assert.Equal (0.4f, Fill ("JumpBar"), 2);
		Assert.True (Active ("SelectionCat3"));
		// Cat 3 standing at its local origin shows the walk has finished.
		Assert.Equal (0f, GameObject.Find ("SelectionCat3").transform.localPosition.magnitude, 2);
		Assert.False (Active ("SelectionCat2"));
		Assert.Equal ("8500", Label ("BuyCost"));
		Assert.False (Active ("Play"));
		// Previewing an unowned cat shows Buy with its cost instead of Play and keeps the current
		// cat at 1.
		Assert.Equal (1, StaticVariables._iCurrentCat);

		Play ("tap Buy", "wait 1");
		Assert.Equal (0, Coins);
		Assert.Equal ("0", Label ("CoinCount"));
		// The purchase sets the third character to '1', makes cat 3 current and saves it as the
		// selected cat. ACH_2 belongs to owning every cat, so one purchase does not unlock it.
		Assert.Equal ("1010000000", PlayerPrefs.GetString (StaticVariables._sUnlockedCatDetails));
		Assert.Equal (3, StaticVariables._iCurrentCat);
		Assert.Equal (3, PlayerPrefs.GetInt (StaticVariables._sSelectedCat));
		Assert.True (Active ("Play"));
		Assert.False (Active ("Buy"));
		Assert.DoesNotContain (GSConfig.ACH_2, PlayGameServices.unlocked);

		// Walking back over the unowned cat 2 keeps cat 3; the owned cat 1 becomes current.
		Play ("tap Prev", "wait 3.5");
		Assert.Equal ("Smokey", Label ("CatName"));
		Assert.Equal (3, StaticVariables._iCurrentCat);
		Play ("tap Prev", "wait 3.5");
		Assert.Equal ("Tiger", Label ("CatName"));
		// Cat 2 is not owned, so passing it keeps cat 3 current, while reaching the owned cat 1
		// makes it current.
		Assert.Equal (1, StaticVariables._iCurrentCat);

		Play ("tap UnlockCats", "wait 1");
		Assert.Contains ("unlock_all_cats", GoogleIAB.requested);
		Assert.Equal ("1010000000", PlayerPrefs.GetString (StaticVariables._sUnlockedCatDetails));
		NoException ();
	}

	[Fact]
	public void AccessoriesChooseBuyAndAreWornInTheLevel ()
	{
		// 5000 coins pays for hat 2 at 2000 (leaving 3000) and then glasses 3 at 1500 (leaving
		// 1500). Tie 1 at 1100 is only previewed.
		Saved (5000);
		ToCats ();
		Play ("tap Cap", "wait 2");
		Assert.True (Active ("HatPanel"));
		Assert.True (Active ("Hat5"));
		Play ("tap Hat2", "wait 0.5");
		Assert.Equal ("2000", Label ("BuyCost"));
		Assert.False (Active ("Play"));
		Assert.Equal (0, StaticVariables._iCurrentCatHat);
		Play ("tap Buy", "wait 1");
		Assert.Equal (3000, Coins);
		// Hat 2 sets the second of the five cap flags, and the first accessory purchase unlocks
		// ACH_3.
		Assert.Equal ("01000", PlayerPrefs.GetString (StaticVariables._sCatCapUnlock));
		Assert.Contains (GSConfig.ACH_3, PlayGameServices.unlocked);
		Assert.Equal (2, StaticVariables._iCurrentCatHat);
		Assert.True (Active ("Play"));

		Play ("tap Tie", "wait 2");
		Assert.True (Active ("TiePanel"));
		Assert.False (Active ("HatPanel"));
		Play ("tap Tie1", "wait 0.5");
		// Switching to ties shows TiePanel, hides HatPanel and shows the price of the tapped tie.
		Assert.Equal ("1100", Label ("BuyCost"));
		Play ("tap Glass", "wait 2", "tap Glass3", "wait 0.5");
		Assert.True (Active ("GlassPanel"));
		Assert.Equal ("1500", Label ("BuyCost"));
		Play ("tap Buy", "wait 1");
		Assert.Equal (1500, Coins);
		Assert.Equal ("00100", PlayerPrefs.GetString (StaticVariables._sCatGlassUnlock));
		Assert.Equal (3, StaticVariables._iCurrentCatGlass);
		Assert.Equal (0, StaticVariables._iCurrentCatTie);

		Play ("tap Cat", "wait 2", "tap Play", "wait 7");
		CatController cat = CatController.Instance;
		Assert.NotNull (cat);
		// The arrays are zero-based: hat 2 is _Hat[1] and glasses 3 is _Glass[2]. Exactly one hat
		// is worn, and no tie because none was bought.
		Assert.True (cat._Hat [1].activeSelf);
		Assert.Equal (1, cat._Hat.Count (h => h.activeSelf));
		Assert.True (cat._Glass [2].activeSelf);
		Assert.DoesNotContain (cat._Tie, t => t.activeSelf);
		NoException ();
	}

	[Fact]
	public void ShopCoinPacksAskBillingAndBackReturns ()
	{
		ToCats ();
		Play ("tap Store", "wait 2");
		Assert.True (Active ("Shop"));
		Assert.Equal (e_MENUSTATE.Store, StaticVariables.mMenuState);
		Assert.Equal ("Buy", Label ("Pack1Cost"));
		Assert.Equal ("131250", Label ("Pack6Coins"));
		// The pack buttons are named "1" to "6" and request coin_pack_1 to coin_pack_6 in tap
		// order. Unpaid, coins stay at 0.
		for (int i = 1; i <= 6; i++)
			Play ("tap " + i, "wait 0.5");
		Assert.Equal (Enumerable.Range (1, 6).Select (i => "coin_pack_" + i), GoogleIAB.requested);
		Assert.Equal (0, Coins);

		// Back closes the shop and sets the menu state back from Store to CatSelection.
		Play ("tap Back", "wait 2");
		Assert.False (Active ("Shop"));
		Assert.True (Active ("CatSelection"));
		Assert.Equal (e_MENUSTATE.CatSelection, StaticVariables.mMenuState);
		NoException ();
	}

	[Fact]
	public void PlayLoadsTheLevelsThemeWithTheChosenCat ()
	{
		// With 0 coins, cat 3 is already owned and level 3 is unlocked, so Play is offered on cat
		// 3 without a purchase.
		Saved (0, "1010000000", 3);
		ToCats (3);
		Play ("tap Next", "wait 3.5", "tap Next", "wait 3.5", "tap Play", "wait 7");
		Assert.Equal ("City theme", SceneManager.GetActiveScene ().name);
		Assert.Equal (3, StaticVariables._iCurrentLevel);
		Assert.Equal ("Cat3(Clone)", CatController.Instance.name);
		NoException ();
	}

	// Cost above the coins: the shop opens, nothing is spent or unlocked (a cat, then a hat).
	[Fact]
	public void TooFewCoinsOpensTheShopForCatsAndAccessories ()
	{
		// 1499 is below cat 3's 8500 and, as the assertions show, below hat 1's price as well, so
		// both Buy taps open the shop instead.
		Saved (1499);
		ToCats ();
		Play ("tap Next", "wait 3.5", "tap Next", "wait 3.5", "tap Buy", "wait 2");
		Assert.True (Active ("Shop"));
		Assert.Equal (1499, Coins);
		Assert.Equal ("1000000000", PlayerPrefs.GetString (StaticVariables._sUnlockedCatDetails));
		Assert.Equal (1, StaticVariables._iCurrentCat);

		// Back from the shop returns to the cat page, where Cap opens the hats.
		Play ("tap Back", "wait 2", "tap Cap", "wait 2", "tap Hat1", "wait 0.5", "tap Buy", "wait 2");
		Assert.True (Active ("Shop"));
		Assert.Equal (1499, Coins);
		Assert.Equal ("00000", PlayerPrefs.GetString (StaticVariables._sCatCapUnlock));
		Assert.Equal (0, StaticVariables._iCurrentCatHat);
		Assert.DoesNotContain (GSConfig.ACH_3, PlayGameServices.unlocked);
		NoException ();
	}

	// Cat 2 has no price: only Facebook Connect unlocks it, free, with its achievement.
	[Fact]
	public void FacebookCatIsUnlockedByConnectNotCoins ()
	{
		// 20000 coins would cover other cats; the assertions show the Connect unlock takes none of
		// them.
		Saved (20000);
		ToCats ();
		Play ("tap Next", "wait 3.5");
		Assert.Equal ("Smokey", Label ("CatName"));
		// Cat 2 shows Connect instead of Buy, and after login it shows Play instead of Connect.
		Assert.False (Active ("Buy"));
		Assert.True (Active ("Connect"));
		Play ("tap Connect", "wait 1");
		Assert.True (FBLoginButton.loggedIn);
		Assert.Equal ("1100000000", PlayerPrefs.GetString (StaticVariables._sUnlockedCatDetails));
		Assert.Equal (20000, Coins);
		Assert.Equal (2, StaticVariables._iCurrentCat);
		Assert.Contains (GSConfig.ACH_1, PlayGameServices.unlocked);
		Assert.True (Active ("Play"));
		Assert.False (Active ("Connect"));
		NoException ();
	}

	[Fact]
	public void BuyingTheLastCatSubmitsTheAllCatsAchievement ()
	{
		// Cats 1 to 9 are owned and cat 9 is selected, so the page opens on cat 9 and one Next
		// reaches cat 10. 50000 coins equal its price, leaving 0.
		Saved (50000, "1111111110", 1, 9);
		ToCats ();
		Assert.Equal ("Felix", Label ("CatName"));
		Play ("tap Next", "wait 3.5", "tap Buy", "wait 1");
		Assert.Equal (0, Coins);
		Assert.Equal ("1111111111", PlayerPrefs.GetString (StaticVariables._sUnlockedCatDetails));
		Assert.Equal (10, StaticVariables._iCurrentCat);
		// Next is hidden on the tenth cat, and owning all ten unlocks ACH_2.
		Assert.False (GameObject.Find ("Next").GetComponent<Image> ().enabled);
		Assert.Contains (GSConfig.ACH_2, PlayGameServices.unlocked);
		NoException ();
	}

	// The saved unlocked-level count decides which buttons answer; all 40 hide UnlockLevels.
	[Fact]
	public void LevelLocksFollowTheSavedUnlockCount ()
	{
		ToLevels ();
		// A locked number that reaches the handler anyway is ignored by the handler itself.
		GameObject.Find ("LevelSelection").GetComponent<LevelSelectionHandler> ().OnButtonClick (2);
		Play ("wait 1");
		// The direct call skips the disabled button, so only the handler's own check keeps level 2
		// from being picked while one level is unlocked.
		Assert.NotEqual (2, StaticVariables._iCurrentLevel);

		// Saved restarts the game with 40 levels, and ToLevels then walks in from the new launch.
		Saved (0, null, 40);
		ToLevels ();
		Assert.True (GameObject.Find ("Level40").GetComponent<Button> ().enabled);
		Assert.Equal (1f, GameObject.Find ("Level40").GetComponent<Image> ().color.a);
		Assert.False (Active ("UnlockLevels"));
		Play ("tap Level2", "wait 3");
		// Level 2 loads "IndoorTheme".
		Assert.Equal ("IndoorTheme", StaticVariables._sSceneToLoad);
		NoException ();
	}

	// Owned items show Play and no price and are worn; an unowned one is only previewed.
	[Fact]
	public void OwnedItemsShowNoPriceAndOnlyOwnedAreWorn ()
	{
		// This is written before Saved because Saved restarts the game, and the tie flags must be
		// in place for that launch. "00010" owns tie 4 only.
		PlayerPrefs.SetString (StaticVariables._sCatTieUnlock, "00010");
		Saved (0, "1010000000");
		ToCats ();
		Play ("tap Next", "wait 3.5", "tap Next", "wait 3.5");
		Assert.True (Active ("Play"));
		Assert.False (Active ("Buy"));
		Assert.Equal (3, StaticVariables._iCurrentCat);

		// Tapping the owned tie 4 makes it current and offers Play.
		Play ("tap Tie", "wait 2", "tap Tie4", "wait 0.5");
		Assert.True (Active ("Play"));
		Assert.False (Active ("Buy"));
		Assert.Equal (4, StaticVariables._iCurrentCatTie);
		// Previewing the unowned tie 5 shows its 2500 price but leaves tie 4 current.
		Play ("tap Tie5", "wait 0.5");
		Assert.True (Active ("Buy"));
		Assert.Equal ("2500", Label ("BuyCost"));
		Assert.Equal (4, StaticVariables._iCurrentCatTie);

		// Back on the cat page the cat wears the owned tie again, not the previewed one.
		Play ("tap Cat", "wait 2");
		MenuAnimationController look = GameObject.Find ("SelectionCat3").GetComponent<MenuAnimationController> ();
		// _Ties is zero-based: index 3 is tie 4 and index 4 is tie 5.
		Assert.True (look._Ties [3].activeSelf);
		Assert.False (look._Ties [4].activeSelf);
		Assert.True (Active ("Play"));
		NoException ();
	}
}
