/*
 * Coins and knocked objects, the dangers (car, watcher, dog), the pause pop-up, level
 * complete and level failed; then the rules under them: stars by time left, the dog level's stars
 * by score, the unlock cap at level 40, the fact-share reward cap.
 */
using System.Linq;
using Prime31;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class LevelEndTests : GameTest
{
	// A saved game with `unlocked` levels open; the player goes menu -> Play -> LevelN -> Play -> OK.
	void StartLevel (int level, int unlocked = 40)
	{
		PlayerPrefs.SetInt (StaticVariables._sUnlockedLevelsDetails, unlocked);
		Restart ();
		Play ("wait 3", "tap Close", "wait 1", "tap Play", "wait 4", "tap Level" + level, "wait 3", "tap Play", "wait 5", "tap OK", "wait 1");
	}

	// Level 6's only target: knock the TV over; then the level-complete pop-up plays to its end.
	void CompleteLevel6 ()
	{
		Play ("hit TV", "wait 5");
	}

	static int StarsShown ()
	{
		return new [] { "Star1", "Star2", "Star3" }.Count (s => GameObject.Find (s).GetComponent<Image> ().enabled);
	}

	static string Scene ()
	{
		return SceneManager.GetActiveScene ().name;
	}

	[Fact]
	public void CoinsKnockedObjectsTargetsAndTrayPush ()
	{
		PlayerPrefs.SetInt ("Cat_CoinsAchievements", 495);
		PlayerPrefs.SetInt ("Cat_TVAchievements", 14);
		StartLevel (13);	// city: CollectCoins 5, HitTarget TV 1
		Play ("enter Coin1", "enter Coin2", "enter Coin3", "enter Coin4", "enter Coin5", "wait 1", "enter Coin1");
		Assert.Equal (50, Coins);	// a collected coin entered again pays nothing
		Assert.Equal (500, PlayerPrefs.GetInt ("Cat_CoinsAchievements"));
		Assert.Contains (GSConfig.ACH_4, PlayGameServices.unlocked);
		Assert.Null (GameObject.Find ("Coin1"));
		Assert.True (Active ("PlayArea"));	// the TV is still to be hit

		Play ("hit Books", "wait 0.5");
		Assert.Equal ("0", Label ("Score"));
		Play ("hit TV", "wait 5");
		Assert.Equal ("50", Label ("Score"));
		Assert.Equal (15, PlayerPrefs.GetInt ("Cat_TVAchievements"));
		Assert.Contains (GSConfig.ACH_7, PlayGameServices.unlocked);
		Assert.Equal (e_GAME_STATE.LevelComplete, StaticVariables.mGameState);

		StartLevel (25);	// indoor: Score 250
		Play ("hit TV", "hit TV", "wait 0.5");
		Assert.Equal ("50", Label ("Score"));
		Assert.Equal (16, PlayerPrefs.GetInt ("Cat_TVAchievements"));	// a second hit of the same TV counts nothing
		Play ("enter TrayTrigger", "wait 0.5");
		Assert.False (CatController.Instance.mb_IsCharacterControlEnabled);
		Assert.Equal (GameObject.Find ("TrayPoint").transform.position, CatController.Instance.transform.position);
		Play ("wait 7.5");
		Rigidbody tray = GameObject.Find ("Tray").GetComponent<Rigidbody> ();
		Assert.Equal (6, tray.forces.Count);	// five pushes, then the fall
		Assert.True (CatController.Instance.mb_IsCharacterControlEnabled);
		int score = int.Parse (Label ("Score"));
		Assert.InRange (score, 200, 249);
		Assert.Equal (e_GAME_STATE.GamePlay, StaticVariables.mGameState);
		Play ("enter FoodTrigger", "tap Eat", "wait 15");	// eating's points pass 250
		Assert.Equal (e_GAME_STATE.LevelComplete, StaticVariables.mGameState);
		NoException ();
	}

	[Fact]
	public void CarWatcherAndDogFailTheLevel ()
	{
		PlayerPrefs.SetInt ("Cat_CarAchievements", 4);
		StartLevel (3);
		Play ("hit Car", "wait 2");
		Assert.True (Active ("LevelFailed"));
		Assert.Equal (e_GAME_STATE.LevelFailed, StaticVariables.mGameState);
		Assert.Equal (5, PlayerPrefs.GetInt ("Cat_CarAchievements"));
		Assert.Contains (GSConfig.ACH_9, PlayGameServices.unlocked);
		Assert.True (GameObject.Find ("Car").GetComponent<CarAIMovementController> ()._isCollision);

		// The watcher lets an eating cat be; one that stands around is caught when it turns.
		StartLevel (11);
		Play ("enter FoodTrigger", "tap Eat", "wait 15");
		Assert.Equal (e_GAME_STATE.LevelComplete, StaticVariables.mGameState);
		Play ("tap Retry", "wait 6", "tap OK", "wait 10");
		Assert.Equal (e_GAME_STATE.LevelFailed, StaticVariables.mGameState);
		Assert.True (Active ("LevelFailed"));

		// The dog level: after the hint the cat walks to its food and eats, then the dog chases it.
		StartLevel (8);
		Play ("tap INS_OK", "wait 8");
		Assert.Equal (GameObject.Find ("FoodBowl").transform.position, CatController.Instance.transform.position);
		Play ("enter FoodTrigger", "wait 11");
		Assert.Equal (e_GAME_STATE.GamePlay, StaticVariables.mGameState);
		Animator dog = GameObject.Find ("Dog").GetComponent<Animator> ();
		Assert.Equal ("Walk", dog.lastTrigger);
		Play ("stick 0 -1", "wait 9");
		Image fade = GameObject.Find ("BloodFade").GetComponent<Image> ();
		Assert.True (fade.color.a > 0);
		Assert.Contains ("Dog", AudioSource.played);
		Play ("stick 0 1", "wait 2", "stick 0 0");	// away from the dog the red is gone
		Assert.Equal (0f, fade.color.a);
		Play ("enter Dog", "wait 1");
		Assert.Equal ("Attack", dog.lastTrigger);
		Assert.True (Active ("LevelFailed"));
		Assert.Equal (e_GAME_STATE.LevelFailed, StaticVariables.mGameState);
		NoException ();
	}

	[Fact]
	public void PauseResumeSoundMoreGamesRetryHomeAndMissions ()
	{
		StartLevel (2);
		Play ("tap Mission", "wait 1.5");
		Assert.True (Active ("Missions"));
		Assert.Equal ("2", Label ("MissionLevel"));
		Play ("tap OK", "wait 1");
		Assert.False (Active ("Missions"));
		Assert.Equal (e_GAME_STATE.GamePlay, StaticVariables.mGameState);

		Play ("tap Pause", "wait 1.5");
		Assert.True (Active ("PausePopUp"));
		Assert.False (Active ("PlayArea"));
		float timer = StaticVariables._fTimerForLevels;
		Play ("wait 2");
		Assert.Equal (timer, StaticVariables._fTimerForLevels);	// the clock stands still

		Play ("tap Sound", "wait 1");
		Assert.Equal (1, PlayerPrefs.GetInt ("Cat_Sounds"));
		Play ("tap MoreGames", "wait 1");
		Assert.Contains ("market://search?q=cat+games", Application.openedURLs);
		Play ("tap Resume", "wait 2");
		Assert.False (Active ("PausePopUp"));
		Assert.True (Active ("PlayArea"));
		Assert.True (StaticVariables._fTimerForLevels < timer);

		Play ("tap Pause", "wait 1.5", "tap Retry", "wait 6");
		Assert.Equal ("IndoorTheme", Scene ());
		Assert.True (Active ("Missions"));
		Assert.Equal (60f, StaticVariables._fTimerForLevels);
		Play ("tap OK", "wait 1", "tap Pause", "wait 1.5", "tap Home", "wait 6");
		Assert.Equal ("MenuScene", Scene ());
		NoException ();
	}

	[Fact]
	public void LevelCompleteRewardsStarsUnlocksAndItsButtons ()
	{
		for (int i = 1; i <= StaticVariables._iTotalLevel; i++)
			if (i != 6)
				PlayerPrefs.SetInt (StaticVariables._sStarsInLevel + i, 3);
		StartLevel (6, 6);	// city: HitTarget TV 1
		CompleteLevel6 ();
		Assert.True (Active ("LevelComplete"));
		Assert.Equal (e_GAME_STATE.LevelComplete, StaticVariables.mGameState);
		int timeBonus = int.Parse (Label ("TimerBonus")), total = int.Parse (Label ("TotalBonus"));
		Assert.Equal (0, timeBonus % 5);
		Assert.True (timeBonus > 150);
		Assert.Equal ("37", Label ("HitBonus"));	// 3/4 of the 50 points
		Assert.Equal (timeBonus + 37, total);
		Assert.Equal (total, Coins);
		Assert.Equal (3, StarsShown ());
		Assert.Equal (3, PlayerPrefs.GetInt (StaticVariables._sStarsInLevel + 6));
		Assert.Equal (120, PlayerPrefs.GetInt (StaticVariables._sStarsInGame));
		Assert.Contains (GSConfig.LeaderBoardID + ":12000", PlayGameServices.submitted);
		Assert.Contains (GSConfig.ACH_5, PlayGameServices.unlocked);
		Assert.Equal (7, PlayerPrefs.GetInt (StaticVariables._sUnlockedLevelsDetails));
		Assert.Contains ("LevelComplete 6", gameConfigs.ads);
		Assert.Empty (MNAndroidNative.shown);	// level 6 asks for neither rating nor share

		Play ("tap FBShare", "wait 1", "tap Like", "wait 1", "tap MoreGames", "wait 1");
		Assert.Equal (new [] { "the game" }, FBLoginButton.posts);
		Assert.Equal (new [] { "fb://page/100000000000000", "market://search?q=cat+games" }, Application.openedURLs);
		Assert.Equal (e_GAME_STATE.LevelComplete, StaticVariables.mGameState);

		// The second completion's Next offers a fact to share for coins.
		Play ("tap Retry", "wait 6", "tap OK", "wait 1");
		Assert.Equal ("City theme", Scene ());
		CompleteLevel6 ();
		int coins = Coins;
		Play ("tap Next", "wait 2");
		Assert.True (Active ("ShareContent"));
		int reward = StaticVariables._iCoinRewardToShareFact;
		Assert.InRange (reward, 100, 149);
		Assert.Equal ("Share and get " + reward + " Coins for Free.!!", Label ("ShareCoins"));
		Play ("tap Share", "wait 1");
		Assert.Equal (StaticVariables._FactsToShare [StaticVariables._iFactsToShare], FBLoginButton.posts.Last ());
		Assert.Equal (coins + reward, Coins);
		Assert.Equal (1, PlayerPrefs.GetInt (StaticVariables._sFactShareCount));
		Play ("wait 8");
		Assert.Equal ("CatSelection", Scene ());
		NoException ();
	}

	[Fact]
	public void LevelFailedExitLevelAndExitGamePopUps ()
	{
		StartLevel (3);
		Play ("back", "wait 1.5");
		Assert.True (Active ("ExitLevel"));
		Assert.False (Active ("PlayArea"));
		Play ("tap Play", "wait 1.5");
		Assert.False (Active ("ExitLevel"));
		Assert.True (Active ("PlayArea"));
		Assert.Equal (e_GAME_STATE.GamePlay, StaticVariables.mGameState);

		Play ("back", "wait 1.5", "tap Exit", "wait 2");
		Assert.True (Active ("LevelFailed"));
		Assert.False (Active ("PlayArea"));
		Assert.Equal (e_GAME_STATE.LevelFailed, StaticVariables.mGameState);
		Assert.Contains ("LevelFail 3", gameConfigs.ads);

		Play ("back", "wait 1.5");
		Assert.True (Active ("ExitGame"));
		Play ("tap Play", "wait 1.5");
		Assert.False (Active ("ExitGame"));
		Assert.Equal (e_GAME_STATE.LevelFailed, StaticVariables.mGameState);
		Play ("tap MoreGames", "wait 1");
		Assert.Contains ("market://search?q=cat+games", Application.openedURLs);
		Play ("back", "wait 1.5", "tap Exit", "wait 1");
		Assert.True (Application.quitRequested);

		Play ("tap Retry", "wait 6");
		Assert.True (Active ("Missions"));
		Assert.False (Active ("LevelFailed"));
		Play ("tap OK", "wait 1", "hit Car", "wait 2", "tap Home", "wait 6");
		Assert.Equal ("MenuScene", Scene ());
		NoException ();
	}

	// Level 3 (60 s, three coins) finished after waiting: more than 150 time points is 3 stars, more
	// than 75 is 2, else 1; a level keeps its best stars (2 saved before).
	[Theory]
	[InlineData (0, 3, 3)]
	[InlineData (35, 2, 2)]
	[InlineData (50, 1, 2)]
	public void StarsFollowTheTimeLeftAndTheBestIsKept (int wait, int stars, int saved)
	{
		PlayerPrefs.SetInt (StaticVariables._sStarsInLevel + 3, 2);
		StartLevel (3);
		Play ("wait " + wait, "enter Coin1", "enter Coin2", "enter Coin3", "wait 5");
		Assert.Equal (e_GAME_STATE.LevelComplete, StaticVariables.mGameState);
		Assert.Equal (stars, StarsShown ());
		Assert.Equal (saved, PlayerPrefs.GetInt (StaticVariables._sStarsInLevel + 3));
		Assert.Equal (saved, PlayerPrefs.GetInt (StaticVariables._sStarsInGame));
		Assert.Equal (40, PlayerPrefs.GetInt (StaticVariables._sUnlockedLevelsDetails));
	}

	// The dog level is won by never being caught until time is up; its time bonus is a flat 250 and
	// its stars follow the score (over 1000 for 2), so the 150 points of eating earn 1 star.
	[Fact]
	public void DogLevelCompletesAtTimeUpWithStarsByScore ()
	{
		StartLevel (8);
		Play ("tap INS_OK", "wait 8", "enter FoodTrigger", "wait 11");
		Assert.Equal ("150", Label ("Score"));
		Play ("wait 40");
		Assert.Equal (e_GAME_STATE.GamePlay, StaticVariables.mGameState);
		Play ("wait 10");
		Assert.Equal (e_GAME_STATE.LevelComplete, StaticVariables.mGameState);
		Assert.Equal ("250", Label ("TimerBonus"));
		Assert.Equal ("112", Label ("HitBonus"));
		Assert.Equal ("362", Label ("TotalBonus"));
		Assert.Equal (362, Coins);
		Assert.Equal (1, StarsShown ());
		Assert.Equal (1, PlayerPrefs.GetInt (StaticVariables._sStarsInLevel + 8));
		NoException ();
	}

	// Level 40 is the last: completing it leaves 40 levels open; its Next (the first completion)
	// goes straight to the cat selection.
	[Fact]
	public void CompletingLevel40UnlocksNoLevel41 ()
	{
		StartLevel (40);
		Play ("enter FoodTrigger", "tap Eat", "wait 11",
			"enter PoleTrigger", "tap ScratchPole", "wait 1", "drag 100 100 300 100", "wait 10",
			"enter SwimmingPool", "tap Swim", "wait 11",
			"enter RotateSwing", "tap Rotate", "wait 15");
		Assert.Equal (e_GAME_STATE.LevelComplete, StaticVariables.mGameState);
		Assert.Equal (40, PlayerPrefs.GetInt (StaticVariables._sUnlockedLevelsDetails));
		Play ("tap Next", "wait 6");
		Assert.Equal ("CatSelection", Scene ());
		NoException ();
	}

	// After seven fact shares the offer would be 800+ coins: it is capped at 750. Close shares
	// nothing and goes on to the cat selection.
	[Fact]
	public void FactShareRewardIsCappedAt750AndCloseContinues ()
	{
		PlayerPrefs.SetInt (StaticVariables._sFactShareCount, 7);
		StartLevel (6);
		CompleteLevel6 ();
		Play ("tap Retry", "wait 6", "tap OK", "wait 1");
		CompleteLevel6 ();
		int coins = Coins;
		Play ("tap Next", "wait 2");
		Assert.Equal (750, StaticVariables._iCoinRewardToShareFact);
		Assert.Equal ("Share and get 750 Coins for Free.!!", Label ("ShareCoins"));
		Play ("tap Close", "wait 8");
		Assert.Equal ("CatSelection", Scene ());
		Assert.Equal (coins, Coins);
		Assert.Empty (FBLoginButton.posts);
		NoException ();
	}

	// Level 3 asks for a rating, level 5 for a share, each through its native pop-up; Home then
	// leaves for the menu.
	[Theory]
	[InlineData (3, "enter Coin1|enter Coin2|enter Coin3", "Rate Us:")]
	[InlineData (5, "enter SwimmingPool|tap Swim", "Share:")]
	public void RateOrSharePopUpOnTheirLevels (int level, string finish, string popUp)
	{
		StartLevel (level);
		Play (finish.Split ('|'));
		Play ("wait 15");
		Assert.Equal (e_GAME_STATE.LevelComplete, StaticVariables.mGameState);
		Assert.Single (MNAndroidNative.shown);
		Assert.StartsWith (popUp, MNAndroidNative.shown [0]);
		Play ("send AndroidDialogPopUp onPopUpCallBack 1", "tap Home", "wait 6");
		Assert.Equal ("MenuScene", Scene ());
		NoException ();
	}
}
