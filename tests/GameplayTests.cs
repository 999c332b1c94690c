/*
 * Gameplay: level start, tutorial, moving the cat and the interactions; then the
 * rules they rest on (cooldown display, timer bonus, time up, several targets, score ticks).
 */
using System.Linq;
using Prime31;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// Plays whole levels through Host commands and checks the game's shared static state after each
/// step. Each test seeds PlayerPrefs, enters a level with ToLevel, leaves the mission pop-up with
/// Go, and then asserts on StaticVariables, CatController.Instance, LevelData.Instance and objects
/// found by name. Since those are singletons of the one running game, a second ToLevel in the same
/// test starts a fresh run on the same prefs file. Scores, timers and cooldowns are checked against
/// fixed waits, so the numbers in the asserts depend on the wait lengths.
/// </summary>
public class GameplayTests : GameTest
{
	// A saved game that reached `level`: menu -> Play -> level -> (selection commands) -> Play.
	void ToLevel (int level, params string[] inSelection)
	{
		// The stub's SetInt writes the file at once, so the new run that Restart starts on the
		// same file already has `level` open in the menu.
		PlayerPrefs.SetInt (StaticVariables._sUnlockedLevelsDetails, level);
		Restart ();
		// Each wait gives the scene or pop-up that the previous tap opened time to appear, so that
		// the next tap finds its button.
		Play ("wait 3", "tap Close", "wait 1", "tap Play", "wait 4", "tap Level" + level, "wait 3");
		// These run between the level choice and Play. For example, the first test taps Tie and
		// then Tie4 here.
		Play (inSelection);
		// After these 7 s the level scene is up and shows its mission pop-up (state Missions),
		// which Go then closes.
		Play ("tap Play", "wait 7");
	}

	// The tutorials a returning player has seen (level 1's, the eat hint, level 8's dog hint).
	static void TutorialsSeen ()
	{
		// Flag 1 at _sInstruction + index marks a tutorial as seen. The tutorial test shows the
		// game writing indexes 1, 2 and 5 itself at those three hints.
		foreach (int i in new [] { 1, 2, 5 })
			PlayerPrefs.SetInt (StaticVariables._sInstruction + i, 1);
	}

	void Go ()
	{
		// Closes the mission pop-up. The one-second wait lets play begin, so the timer has started
		// running before the next command.
		Play ("tap OK", "wait 1");
	}

	static Text TextNamed (string name)
	{
		return Find (name).GetComponent<Text> ();
	}

	static Vector3 At (string name)
	{
		return Find (name).transform.position;
	}

	static CatController Cat {
		get { return CatController.Instance; }
	}

	static e_CAT_ANIMATION_TYPE Anim {
		get { return StaticVariables.mCatAnimationType; }
	}

	static System.Collections.Generic.List<LevelTargets> Targets {
		get { return LevelData.Instance._targetsList; }
	}

	static GameObject Find (string name)
	{
		return GameObject.Find (name);
	}

	[Fact]
	public void LevelStartsWithChosenCatMissionsAndCountdownThenTimeUpFails ()
	{
		PlayerPrefs.SetString (StaticVariables._sUnlockedCatDetails, "1010000000");
		PlayerPrefs.SetInt (StaticVariables._sSelectedCat, 3);
		PlayerPrefs.SetString (StaticVariables._sCatTieUnlock, "00010");
		ToLevel (3, "tap Tie", "wait 2", "tap Tie4", "wait 0.5");
		Assert.Equal ("Cat3(Clone)", Cat.name);
		// Tapping Tie4 shows _Tie[3], because the array is zero-based.
		Assert.True (Cat._Tie [3].activeSelf);
		Assert.Equal (At ("StartPoint"), Cat.transform.position);
		// Only one object carrying LevelData is active, so the other level roots stay hidden and
		// only Level3 is built for play.
		Assert.Single (EngineLoop.AllObjects (), o => o.activeSelf && o.GetComponent<LevelData> ());
		Assert.True (Active ("Level3"));

		Assert.Equal (e_GAME_STATE.Missions, StaticVariables.mGameState);
		Assert.True (Active ("Missions") && !Active ("PlayArea"));
		Assert.Equal ("3", TextNamed ("MissionLevel").text);
		// Level 3 gets 60 s, shown as "mm : ss". TimerGetsMoreTimePastLevel3 shows level 4
		// starting at 70 s.
		Assert.Equal ("01 : 00", TextNamed ("MissionTime").text);
		Transform rows = Find ("MissionList").transform;
		Assert.Equal (1, rows.childCount);
		Assert.Equal ("Mission9", rows.GetChild (0).GetComponent<Image> ().sprite.name);
		// One mission row for level 3: its sprite names the mission type and its child text gives
		// the count.
		Assert.Equal ("X 3", rows.GetChild (0).GetChild (0).GetComponent<Text> ().text);

		Go ();
		Assert.Equal (e_GAME_STATE.GamePlay, StaticVariables.mGameState);
		Assert.True (Active ("PlayArea") && Active ("TCKInput") && Active ("MiniMap") && !Active ("Missions"));
		Play ("wait 10");
		// 60 s less this 10 s wait and part of Go's 1 s leaves about 49.3 s. The display still
		// reads 50, so the shown seconds are rounded up.
		Assert.InRange (StaticVariables._fTimerForLevels, 49.2f, 49.5f);
		Assert.Equal ("00 : 50", TextNamed ("Time").text);

		// These 50 s use up the rest of the clock, and time-up fails the level.
		Play ("wait 50");
		Assert.True (Active ("LevelFailed"));
		Assert.Equal (e_GAME_STATE.LevelFailed, StaticVariables.mGameState);
		NoException ();
	}

	[Fact]
	public void TutorialStepsFromJoystickToEatAndLevel8GivesTheDogHint ()
	{
		ToLevel (1);
		Go ();
		Assert.True (Active ("Instructions"));
		Assert.Equal ("* Move JoyStick To move player.", TextNamed ("InsText1").text);
		Assert.True (Active ("JoyStickHand") && !Active ("JumpButton") && !Active ("MiniMap"));
		// Saved so the asserts below can show that the clock is frozen while the hint panels are
		// open.
		float held = StaticVariables._fTimerForLevels;

		// Moving the stick and then releasing it is what advances the first hint to the jump hint.
		Play ("stick 0 1", "stick 0 0");
		Assert.Equal ("* Tap to make Cat Jump.", TextNamed ("InsText1").text);
		Assert.True (Active ("JumpHand") && Active ("JumpButton") && !Active ("JoyStickHand"));

		Play ("press jumpBtn");
		Assert.Equal ("* Press to pause the game", TextNamed ("InsText2").text);
		Assert.True (Active ("PauseHand"));
		// Each pair is the text the next INS_OK brings up and the pointer object it shows with it.
		string[][] hints = { new [] { "* Game Play time", "TimerHand" }, new [] { "* Game Score", "ScoreHand" },
			new [] { "* Press to Check for MISSIONS", "MissionHand" } };
		foreach (string[] h in hints) {
			Play ("tap INS_OK");
			Assert.Equal (h [0], TextNamed ("InsText2").text);
			Assert.True (Active (h [1]));
		}
		// Walking through level 1's hints stores flag 1, so a later run skips them.
		Assert.Equal (1, PlayerPrefs.GetInt (StaticVariables._sInstruction + 1));
		// The clock holds while the hints show.
		Assert.Equal (held, StaticVariables._fTimerForLevels);

		Play ("tap INS_OK", "wait 1");
		Assert.True (Active ("MiniMap") && !Active ("InsPanel2"));
		// After the last OK and a 1 s wait, almost a full second has come off the clock, so the
		// freeze has ended.
		Assert.True (StaticVariables._fTimerForLevels < held - 0.9f);

		// Reaching the food shows the eat hint once and stores flag 2.
		Play ("enter FoodTrigger");
		Assert.Equal ("* Press Eat Button to make cat to EAT food.", TextNamed ("InsText1").text);
		Assert.True (Active ("EatHand"));
		Assert.Equal (1, PlayerPrefs.GetInt (StaticVariables._sInstruction + 2));
		Play ("tap Eat");
		Assert.False (Active ("InsPanel1") || StaticVariables._IsInstructionAvailable);
		Assert.Equal (e_CAT_ANIMATION_TYPE.Eat, Anim);

		// A new run on the same file. Flags 1 and 2 are now set, so level 8 brings up only its dog
		// hint, which stores flag 5.
		ToLevel (8);
		Go ();
		Assert.Equal ("* Escape from DOG after eating food and Survive.", TextNamed ("InsText2").text);
		Assert.Equal (1, PlayerPrefs.GetInt (StaticVariables._sInstruction + 5));
		Assert.False (Active ("MiniMap"));
		Play ("tap INS_OK", "wait 1");
		Assert.False (Active ("InsPanel2"));
		// Level 8 goes from the hint into FeedingCat with the static camera rather than straight
		// into GamePlay.
		Assert.Equal (e_GAME_STATE.FeedingCat, StaticVariables.mGameState);
		Assert.True (Active ("StaticCamera"));
		NoException ();
	}

	[Fact]
	public void JoystickAndButtonsMoveTurnJumpAndAttackWithAnimations ()
	{
		// Set before ToLevel so the run that Restart starts reads them, and Go leads straight to
		// play with no hint panels.
		TutorialsSeen ();
		ToLevel (1);
		Go ();
		Transform cat = Cat.transform;
		Vector3 p = cat.position;
		Play ("stick 0 0.5", "wait 1");
		float walk = cat.position.z - p.z;
		// Half stick walks forward. The next check needs full stick to cover over four times this
		// distance, which is more than 1.2 units.
		Assert.True (walk > 0.3f);

		p = cat.position;
		Play ("stick 0 1", "wait 1");
		Assert.True (cat.position.z - p.z > 4 * walk);

		p = cat.position;
		// A negative stick value moves the cat backwards along z.
		Play ("stick 0 -0.6", "wait 1");
		Assert.True (cat.position.z < p.z);

		float y = cat.eulerAngles.y;
		Play ("stick 1 0", "wait 0.5");
		// DeltaAngle copes with the wrap at 360, so half a second of full side stick must turn the
		// cat by 55 to 70 degrees.
		Assert.InRange (Mathf.DeltaAngle (y, cat.eulerAngles.y), 55f, 70f);

		Play ("stick 0 0", "wait 0.5", "press jumpBtn");
		Assert.Equal (e_CAT_ANIMATION_TYPE.Jump, Anim);
		Assert.True (cat.position.y > 0.1f);
		Play ("wait 1");
		// One second after the jump the cat has landed back at height 0, to three decimals.
		Assert.Equal (0f, cat.position.y, 3);
		Play ("press attackBtn");
		Assert.Equal (e_CAT_ANIMATION_TYPE.Attack, Anim);
		Play ("wait 0.5");
		// Every animation trigger is recorded in order. Sideways stick gives Walk_Front, a release
		// gives Idle, and each jump or attack is followed by Idle.
		Assert.Equal (new [] { "Idle", "Walk_Front", "Run", "Walk_Back", "Walk_Front", "Idle", "Jump", "Idle", "Attack", "Idle" },
			Cat.GetComponent<Animator> ().triggers);

		// A running jump: the speed gained in the air is gone once the cat lands.
		Play ("stick 0 1", "press jumpBtn", "wait 1.5", "stick 0 0", "wait 1");
		p = cat.position;
		Play ("wait 1");
		// Once the stick is released after landing, the cat moves less than 0.01 in a second.
		Assert.True (Vector3.Distance (p, cat.position) < 0.01f);
		NoException ();
	}

	[Fact]
	public void EatingAtTheBowlTakesTenSecondsScoresAndFinishesTheLevel ()
	{
		TutorialsSeen ();
		ToLevel (1);
		Go ();
		Text score = TextNamed ("Score");
		Assert.False (Active ("Instructions") || Active ("Eat"));
		Play ("enter FoodTrigger");
		Assert.True (Active ("Eat"));

		Play ("tap Eat");
		Assert.False (Active ("Eat") || Active ("TCKInput"));
		Assert.Equal (e_CAT_ANIMATION_TYPE.Eat, Anim);
		// Tapping Eat moves the cat onto EatPoint and takes away its control and the joystick.
		Assert.Equal (At ("EatPoint"), Cat.transform.position);
		Play ("wait 9.5");
		Assert.False (Cat.mb_IsCharacterControlEnabled);
		Assert.Single (Targets);
		// At 9.5 s the meal is not over: control is still off, the target is still listed and the
		// food has shrunk below a tenth of its size.
		Assert.True (Find ("Food").transform.localScale.x < 0.1f);

		Play ("wait 1");
		Assert.True (Cat.mb_IsCharacterControlEnabled);
		Assert.Equal ("150", score.text);
		// Finished targets leave _targetsList, so an empty list goes with LevelComplete showing.
		Assert.Empty (Targets);
		Assert.True (Active ("LevelComplete"));
		NoException ();
	}

	[Fact]
	public void ScratchPoleSwipeScoresAndTheButtonCoolsDown ()
	{
		ToLevel (12);
		Go ();
		Text score = TextNamed ("Score");
		Play ("enter PoleTrigger");
		// At the pole the action button shows while its cooldown timer stays hidden, because
		// nothing has been used yet.
		Assert.True (Active ("ScratchPole") && !Active ("ScratchPoleTimer"));
		Play ("tap ScratchPole");
		Assert.Equal ("Swipe to Scratch..", TextNamed ("InGameIns").text);
		Assert.Equal (e_CAT_ANIMATION_TYPE.ScratchPole, Anim);

		// A horizontal swipe from (100,100) to (300,100) switches the climb to the standing
		// scratch.
		Play ("drag 100 100 300 100");
		Assert.Equal (e_CAT_ANIMATION_TYPE.ScratchPoleStand, Anim);
		Play ("wait 10");
		Assert.Equal ("175", score.text);
		Assert.Equal (At ("ScratchExit"), Cat.transform.position);
		Assert.False (Active ("InGameIns"));
		// The pole's target is gone and the two left keep the level open.
		Assert.Equal (new [] { e_LEVELSTATE.Eat_Food, e_LEVELSTATE.CollectCoins }, Targets.Select (t => t.mState));
		Assert.False (Active ("LevelComplete"));

		// Leaving and re-entering the trigger brings the button back, now cooling down and not
		// interactable.
		Play ("leave PoleTrigger", "enter PoleTrigger", "wait 1");
		Assert.True (Active ("ScratchPoleTimer"));
		Assert.False (Find ("ScratchPole").GetComponent<Button> ().interactable);
		Play ("tap ScratchPole");
		// A tap during cooldown starts nothing, so the cat stays Idle.
		Assert.Equal (e_CAT_ANIMATION_TYPE.Idle, Anim);
		NoException ();
	}

	[Fact]
	public void WashingMachineSpinsTheCatScoresAndCoolsDown ()
	{
		ToLevel (15);
		Go ();
		Text score = TextNamed ("Score");
		Play ("enter WashingMachineTrigger", "tap WashingMachine");
		Assert.Equal (e_CAT_ANIMATION_TYPE.Sit, Anim);
		Assert.Equal (e_GAME_STATE.GAME_STATE_OBJFALL, StaticVariables.mGameState);
		// The cat is parented to the drum so it turns with it during the spin.
		Assert.Equal ("Drum", Cat.transform.parent.name);

		Play ("wait 10.5");
		Assert.Null (Cat.transform.parent);
		Assert.Equal (At ("WashExit"), Cat.transform.position);
		Assert.Equal ("225", score.text);
		// The washing machine's target is removed, leaving only the fridge.
		Assert.Equal (e_LEVELSTATE.OPEN_FRIDGE, Targets.Single ().mState);
		NoException ();
	}

	[Fact]
	public void SwimmingRidesThePoolScoresAndUnlocksTheSwimAchievement ()
	{
		ToLevel (5);
		Go ();
		Text score = TextNamed ("Score");
		Play ("enter SwimmingPool", "tap Swim");
		Assert.Equal (e_CAT_ANIMATION_TYPE.CATANIM_SWIM_TYPE, Anim);
		Assert.Equal ("PoolFloat", Cat.transform.parent.name);
		Vector3 p = Cat.transform.position;
		Play ("wait 5");
		// Riding under PoolFloat moves the cat even though there is no stick input.
		Assert.NotEqual (p, Cat.transform.position);

		Play ("wait 5.5");
		Assert.Null (Cat.transform.parent);
		Assert.Equal (At ("PoolExit"), Cat.transform.position);
		Assert.Equal ("200", score.text);
		Assert.Contains (GSConfig.ACH_6, PlayGameServices.unlocked);
		Assert.Empty (Targets);
		Assert.True (Active ("LevelComplete"));
		NoException ();
	}

	[Fact]
	public void RotatingWheelScoresAndTheTenthRideUnlocksTheAchievement ()
	{
		// With 9 rides saved, this ride is the tenth: the counter reaches 10 and ACH_8 unlocks.
		PlayerPrefs.SetInt ("Cat_WheelAchievements", 9);
		ToLevel (9);
		Go ();
		Text score = TextNamed ("Score");
		Play ("enter RotateSwing");
		Play ("tap Rotate");
		Assert.Equal (e_CAT_ANIMATION_TYPE.CATANIM_WSING_TYPE, Anim);
		Assert.Equal ("SwingArm", Cat.transform.parent.name);

		Play ("wait 10.5");
		Assert.Null (Cat.transform.parent);
		Assert.Equal (At ("SwingExit"), Cat.transform.position);
		Assert.Equal ("300", score.text);
		Assert.Equal (10, PlayerPrefs.GetInt ("Cat_WheelAchievements"));
		Assert.Contains (GSConfig.ACH_8, PlayGameServices.unlocked);
		Assert.True (Active ("LevelComplete"));
		NoException ();
	}

	[Fact]
	public void DoorAndCupboardOpenBathPlaysFridgeScoresAndFinishes ()
	{
		ToLevel (7);
		Go ();
		Text score = TextNamed ("Score");
		Play ("enter Door", "tap OpenDoor", "wait 1.2");
		Assert.Equal (45f, Find ("DoorPanel").transform.localEulerAngles.y, 1);
		// Once open, the door loses its BoxCollider and its OpenDoor button hides.
		Assert.Null (Find ("Door").GetComponent<BoxCollider> ());
		Assert.False (Active ("OpenDoor"));

		Play ("enter CupBoard", "tap Open", "wait 1.2");
		Assert.Equal (90f, Find ("CupDoor1").transform.localEulerAngles.y, 1);
		// The cupboard doors swing opposite ways, to +90 and -90 (270) degrees.
		Assert.Equal (270f, Find ("CupDoor2").transform.localEulerAngles.y, 1);

		Play ("enter BathTub", "tap Bath");
		Assert.Equal (e_CAT_ANIMATION_TYPE.Sit, Anim);
		Assert.Equal (At ("BathPoint"), Cat.transform.position);
		Assert.True (Active ("BathWater"));
		Play ("wait 5.5");
		Assert.Equal (1f, Find ("Foam").transform.localScale.x, 2);
		Assert.False (Active ("BathWater"));
		// Kept so the fridge's points can be checked as an exact rise of 130 over the score after
		// the bath.
		string afterBath = score.text;

		Play ("enter Fridge", "tap OpenFridge");
		Assert.Equal (e_CAT_ANIMATION_TYPE.CATANIM_FRIDGE_TYPE, Anim);
		Assert.Equal (At ("FridgePoint"), Cat.transform.position);
		Play ("wait 3");
		Assert.Equal (270f, Find ("FridgeDoor").transform.localEulerAngles.y, 1);
		Assert.Equal (int.Parse (afterBath) + 130, int.Parse (score.text));
		Assert.Empty (Targets);
		Assert.True (Active ("LevelComplete"));
		NoException ();
	}

	// The locked button shows the wait left (mm:ss, fill of the type's 40 s), ignores touches, then unlocks.
	[Theory]
	[InlineData (16, "RotateSwing", "Rotate", "wait 10.5", e_CAT_ANIMATION_TYPE.CATANIM_WSING_TYPE)]
	[InlineData (12, "PoleTrigger", "ScratchPole", "drag 100 100 300 100|wait 11", e_CAT_ANIMATION_TYPE.ScratchPole)]
	[InlineData (15, "WashingMachineTrigger", "WashingMachine", "wait 10.5", e_CAT_ANIMATION_TYPE.Sit)]
	public void CooldownShowsRemainingTimeAndFillThenUnlocks (int level, string trigger, string button, string use, e_CAT_ANIMATION_TYPE anim)
	{
		ToLevel (level);
		Go ();
		Play ("enter " + trigger, "tap " + button);
		Play (use.Split ('|'));
		Play ("leave " + trigger, "enter " + trigger, "wait 0.5");
		// About 11 s have passed since the use began (10.5 s plus 0.5 s), leaving 29 of the 40 s.
		// The fill is the remaining share, 29/40 to 30/40, and the text rounds down, unlike the
		// level clock.
		Assert.Equal ("00:29", TextNamed (button + "Timer").text);
		Assert.InRange (Find (button + "Fade").GetComponent<Image> ().fillAmount, 29f / 40, 30f / 40);
		Play ("tap " + button);
		Assert.Null (Cat.transform.parent);
		// A tap while locked neither parents the cat nor starts the action's animation.
		Assert.NotEqual (anim, Anim);

		// 30 s is more than the roughly 29 s left, so the lock and its overlays clear.
		Play ("wait 30");
		Assert.False (Active (button + "Timer") || Active (button + "Fade"));
		Assert.True (Find (button).GetComponent<Button> ().interactable);
		Play ("tap " + button);
		Assert.Equal (anim, Anim);
		NoException ();
	}

	[Fact]
	public void TimerGets25SecondsPastLevel3 ()
	{
		ToLevel (4);
		Assert.Equal ("01 : 10", TextNamed ("MissionTime").text);
		Assert.Equal (70f, StaticVariables._fTimerForLevels);
	}

	[Fact]
	public void LevelWithSeveralTargetsCompletesOnlyWhenAllAreDone ()
	{
		ToLevel (12);
		Go ();
		// Targets[2] is level 12's coin target, with two coins to collect. One coin lowers it to
		// 1.
		Assert.Equal (2, Targets [2]._iCount);
		Play ("enter Coin1", "wait 1");
		Assert.Equal (1, Targets [2]._iCount);
		Play ("enter Coin2", "enter PoleTrigger", "tap ScratchPole", "wait 10.5");
		// After the second coin and the pole, only eating is left, so play goes on.
		Assert.Equal (e_LEVELSTATE.Eat_Food, Targets.Single ().mState);
		Assert.False (Active ("LevelComplete"));
		Assert.Equal (e_GAME_STATE.GamePlay, StaticVariables.mGameState);

		Play ("enter FoodTrigger", "tap Eat", "wait 10.5");
		Assert.Empty (Targets);
		Assert.True (Active ("LevelComplete"));
		NoException ();
	}

	// While busy the cat earns 5 a second, shown and towards a Score target; it stops at the end.
	[Fact]
	public void BusyCatEarnsFivePerSecondTowardsTheScoreTarget ()
	{
		ToLevel (10);
		Go ();
		Text score = TextNamed ("Score");
		LevelTargets goal = Targets [0];
		Assert.Equal (e_LEVELSTATE.Score, goal.mState);
		Play ("enter FoodTrigger", "tap Eat", "wait 3.1");
		Assert.Equal ("15", score.text);
		// Level 10's Score target starts at 175, and it goes down as the score goes up: 175 - 15 =
		// 160.
		Assert.Equal (160, goal._iCount);

		Play ("wait 7.5");
		Assert.Equal ("150", score.text);
		// At the end of eating the score is 150, leaving 175 - 150 = 25.
		Assert.Equal (25, goal._iCount);
		Play ("wait 2");
		// The score stops rising once eating ends; 150 is still short of 175.
		Assert.Equal ("150", score.text);
		Assert.False (Active ("LevelComplete"));

		// The TV hit's points carry the score past the 175 target, and the level completes.
		Play ("hit TV", "wait 1");
		Assert.True (Active ("LevelComplete"));
		NoException ();
	}
}
