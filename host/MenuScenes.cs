/*
 * Builders of "MenuScene" and "LoadingScene", the persistent service objects the menu makes once,
 * and the SoundManager every scene carries (AddSoundManager).
 */
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using UnityStandardAssets.ImageEffects;

/// <summary>
/// Builds the menu and loading scenes and the SoundManager each scene gets. Its private fields are
/// filled by reflection, as an Inspector would fill them.
/// </summary>
public static class MenuScenes
{
	public static void BuildMenu ()
	{
		// The service objects are built only while AchivementHandler.Instance is null.
		if (AchivementHandler.Instance == null)
			BuildPersistent ();

		GameObject manager = Make.Obj ("MenuManager");
		MenuPageHandler menu = manager.AddComponent<MenuPageHandler> ();
		manager.AddComponent<DailyBonusScript> ();

		Transform canvas = Make.Obj ("Canvas").transform;

		// Menu page (shown by MenuPageHandler after 1.5 s).
		GameObject page = Make.Obj ("MenuPage", canvas, false);
		// SignIn is built on its own so it can get its label and be stored, and is then passed
		// last to Popup.
		GameObject signIn = MenuButton (page.transform, "SignIn");
		Make.Text (signIn.transform, "SignInText");
		// The menu page has no background image, so Popup receives null.
		Popup (page, null, MenuButton (page.transform, "Play"), MenuButton (page.transform, "Settings"),
			MenuButton (page.transform, "Store"), MenuButton (page.transform, "MoreGames"),
			MenuButton (page.transform, "LeaderBoard"), MenuButton (page.transform, "Achievements"), signIn);
		menu._gMenuPage = page;
		menu._SignInBtn = signIn;

		// Settings.
		GameObject settings = Make.Obj ("Settings", canvas, false);
		Image settingsBG = Make.Image (settings.transform, "SettingsBG");
		// The Sounds button's Image is the one given to AddSoundManager as the sound toggle.
		GameObject sounds = MenuButton (settings.transform, "Sounds");
		Popup (settings, settingsBG, sounds, MenuButton (settings.transform, "PROMO"),
			MenuButton (settings.transform, "MoreGames"), MenuButton (settings.transform, "Home"));
		menu._gSettings = settings;

		// Store: unlock buttons with their price labels.
		GameObject store = Make.Obj ("Store", canvas, false);
		Image storeBG = Make.Image (store.transform, "StoreBG");
		StorePageHandler shop = store.AddComponent<StorePageHandler> ();
		// Each unlock button carries its own cost text child. StorePageHandler gets both the
		// buttons and the texts.
		GameObject allLevels = MenuButton (store.transform, "AllLevels");
		GameObject allCats = MenuButton (store.transform, "AllCats");
		GameObject both = MenuButton (store.transform, "AllLevelsAndCats");
		shop.txt_AllLevelsCost = Make.Text (allLevels.transform, "AllLevelsCost");
		shop.txt_AllCatsCost = Make.Text (allCats.transform, "AllCatsCost");
		shop.txt_AllLevelsAndCatsCost = Make.Text (both.transform, "AllLevelsAndCatsCost");
		shop.btn_LvlUnlock = allLevels;
		shop.btn_CatUnlock = allCats;
		shop.btn_LvlCatUnlock = both;
		Popup (store, storeBG, allLevels, allCats, both, MenuButton (store.transform, "MoreGames"), MenuButton (store.transform, "Home"));
		menu._gStore = store;

		// Daily bonus: five day marks (child 0 = today's highlight), the coins text, Claim and Close.
		GameObject bonus = Make.Obj ("DailyBonus", canvas, false);
		Image bonusBG = Make.Image (bonus.transform, "DailyBonusBG");
		DailyBonusUIHandler bonusUI = bonus.AddComponent<DailyBonusUIHandler> ();
		bonusUI._TodayButton = new Image[5];
		for (int i = 0; i < 5; i++) {
			bonusUI._TodayButton [i] = Make.Image (bonus.transform, "Day" + (i + 1));
			// Each day mark gets an inactive child named, for example, "Day3Today". It is that
			// mark's child 0.
			Make.Image (bonusUI._TodayButton [i].transform, "Day" + (i + 1) + "Today", false);
		}
		bonusUI._ClaimBonusTimer = Make.Text (bonus.transform, "BonusText");
		// Claim and Close call DailyBonusUIHandler directly, unlike the other menu buttons, which
		// go through MenuPageHandler.OnButtonClick.
		Popup (bonus, bonusBG, Make.Button (bonus.transform, "Claim", bonusUI.OnClaimClick), Make.Button (bonus.transform, "Close", bonusUI.OnCloseClick));
		menu._DailyBonus = bonus;

		// Exit pop-up over the menu page.
		GameObject exit = Make.Obj ("ExitGame", canvas, false);
		Image exitBG = Make.Image (exit.transform, "ExitGameBG");
		Popup (exit, exitBG, MenuButton (exit.transform, "Exit"), MenuButton (exit.transform, "Play"));
		menu._gExitGame = exit;

		AddSoundManager (sounds.GetComponent<Image> ());

		// Camera glides to its mark while the blur image fades in.
		Transform mark = Make.Obj ("CameraMark").transform;
		// The camera starts at (0,4,-12). MenuCameraHandler gets the mark at (0,2,-6) as its _pos.
		mark.position = new Vector3 (0, 2, -6);
		GameObject cam = Make.Obj ("Main Camera");
		cam.transform.position = new Vector3 (0, 4, -12);
		MenuCameraHandler camera = cam.AddComponent<MenuCameraHandler> ();
		camera._pos = mark;
		camera._blurScr = cam.AddComponent<BlurOptimized> ();
		// The blur image sits under a root named "BlurCanvas", not "Canvas", so Host does not
		// treat it as a panel.
		camera._BlurImg = Make.Image (Make.Obj ("BlurCanvas").transform, "Blur");

		// The menu cat (its animation events pick random idles) and the moving decorations.
		GameObject cat = Make.Obj ("MenuCat");
		cat.AddComponent<Animator> ();
		MenuAnimationController catAnim = cat.AddComponent<MenuAnimationController> ();
		catAnim._Hats = Make.Objs ("Hat", cat.transform, 5, false);
		catAnim._Ties = Make.Objs ("Tie", cat.transform, 5, false);
		catAnim._Glass = Make.Objs ("Glass", cat.transform, 5, false);
		Make.Obj ("CeilingFan").AddComponent<RotateGameobject> ()._fRotateSpeed = 45f;
		Make.Obj ("Balloon").AddComponent<ObjectFloatingAnimation> ();
		GameObject clouds = Make.Obj ("Clouds");
		clouds.AddComponent<Renderer> ();
		clouds.AddComponent<UVMapping> ().XSpeed = 0.02f;
	}

	/// <summary>
	/// The loading page starts active. _FootArray is filled with ten paw images, Paw1 to Paw10.
	/// </summary>
	public static void BuildLoading ()
	{
		Transform canvas = Make.Obj ("Canvas").transform;
		GameObject page = Make.Obj ("LoadingPage", canvas);
		LoadingPage loading = page.AddComponent<LoadingPage> ();
		loading._progressBar = Make.Image (page.transform, "ProgressBar");
		loading._LoadingText = Make.Text (page.transform, "LoadingText");
		loading._FootArray = new Image[10];
		for (int i = 0; i < 10; i++)
			loading._FootArray [i] = Make.Image (page.transform, "Paw" + (i + 1));
		loading._enabledSpr = Make.Sprite ("PawEnabled");
		// The loading scene's SoundManager has no toggle button, so _BtnSound is set to null.
		AddSoundManager ();
	}

	// The scene's SoundManager with its sources and clips; soundButton is the page's sound toggle.
	public static SoundManager AddSoundManager (Image soundButton = null)
	{
		GameObject go = Make.Obj ("SoundManager");
		SoundManager sm = go.AddComponent<SoundManager> ();
		Set (sm, "_BtnSound", soundButton);
		Set (sm, "_SoundOn", Make.Sprite ("SoundOn"));
		Set (sm, "_SoundOff", Make.Sprite ("SoundOff"));
		// All four sources are separate AudioSources on the same SoundManager object.
		foreach (string source in new [] { "_EffectSource", "_LoopSource", "_BGSource1", "_BGSource2" })
			Set (sm, source, go.AddComponent<AudioSource> ());
		foreach (string clip in new [] { "_btnClick", "_WashingMachine", "_ScratchPole", "_Swimming", "_EatFood", "_CoinCollect",
			"_carHorn", "_Dog", "_DoorOpen", "_FridgeOpen", "_LcEffect", "_LfEffect", "_Jump", "_Walk", "_PointsCount",
			"_LoadingPageCat", "_MenuBGSound", "_PlayAreaBGSound", "_CityAmbienceBGSound" })
			Set (sm, clip, Make.Clip (clip.TrimStart ('_')));
		Set (sm, "_CatSounds", new [] { Make.Clip ("Meow1"), Make.Clip ("Meow2"), Make.Clip ("Meow3") });
		Set (sm, "_HitObjects", new [] { Make.Clip ("Hit1"), Make.Clip ("Hit2") });
		Set (sm, "_StarSound", new [] { Make.Clip ("Star1"), Make.Clip ("Star2"), Make.Clip ("Star3") });
		return sm;
	}

	// Made by the first menu load; they outlive every scene.
	static void BuildPersistent ()
	{
		Make.Obj ("BackButton").AddComponent<BackButtonScript> ();
		Make.Obj ("AchivementHandler").AddComponent<AchivementHandler> ();
		Keep (Make.Obj ("gameConfigs").AddComponent<gameConfigs> ());
		Keep (Make.Obj ("GameConfigs2015").AddComponent<GameConfigs2015> ());
		Keep (Make.Obj ("PlusButtonsAPIExample").AddComponent<PlusButtonsAPIExample> ());
		Keep (Make.Obj ("FBLoginButton").AddComponent<FBLoginButton> ());
		Keep (Make.Obj ("NativePopUp").AddComponent<NativePopUp> ());
		Keep (Make.Obj ("MNUseExample").AddComponent<MNUseExample> ());
		Keep (Make.Obj ("InAppPurchaseManager").AddComponent<InAppPurchaseManager> ());
	}

	static void Keep (Component c)
	{
		// DontDestroyOnLoad applies to the component's whole GameObject.
		Object.DontDestroyOnLoad (c.gameObject);
	}

	// A page or pop-up: its MenuPopUpEffects springs these objects in and out.
	static void Popup (GameObject panel, Image bg, params GameObject[] objects)
	{
		// A null bg uses Unity's bool conversion on Image, so BG_Panel becomes null. MoveObjects
		// is an empty array, not null.
		MenuPopUpEffects fx = panel.AddComponent<MenuPopUpEffects> ();
		fx.BG_Panel = bg ? bg.gameObject : null;
		fx.PopUpObjects = objects;
		fx.MoveObjects = new GameObject[0];
	}

	static GameObject MenuButton (Transform parent, string name)
	{
		// The button's name is captured, and MenuPageHandler.Instance is looked up only when it is
		// clicked.
		return Make.Button (parent, name, () => MenuPageHandler.Instance.OnButtonClick (name));
	}

	// Serialized private fields, as the Inspector sets them.
	static void Set (object target, string field, object value)
	{
		// Binding flags include non-public instance fields, so private serialized fields can be
		// set. Static fields are not found.
		target.GetType ().GetField (field, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).SetValue (target, value);
	}
}
