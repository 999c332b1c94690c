/*
 * Builder of "CatSelection": the level selection page, the cat selection page with its Cap/Tie/Glass
 * panels, the coin shop, and the stage where the ten cats walk along two named paths.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public static class SelectionScene
{
	public static void Build ()
	{
		MenuScenes.AddSoundManager ();
		LevelSelectionManager manager = Make.Obj ("LevelSelectionManager").AddComponent<LevelSelectionManager> ();
		// The manager is looked up through LevelSelectionManager.Instance when a button is
		// clicked, not when the button is built, and it is handed the clicked button's name.
		UnityAction<string> send = s => LevelSelectionManager.Instance.OnButtonClick (s);
		Transform canvas = Make.Obj ("Canvas").transform;

		// Level selection page: 40 level buttons (child 0 is the badge the lock code dims).
		GameObject levels = Make.Obj ("LevelSelection", canvas);
		Image levelsBG = Make.Image (levels.transform, "LevelSelectionBG");
		LevelSelectionHandler levelHandler = levels.AddComponent<LevelSelectionHandler> ();
		GameObject content = Make.Obj ("LevelContent", Make.Obj ("LevelScrollView", levels.transform).transform);
		// The same LevelContent object gets each level button, so the handler and the scroll view
		// see one list.
		levelHandler._ScrollViewContent = content;
		levelHandler._LevelObj = new GameObject[StaticVariables._iTotalLevel];
		for (int i = 0; i < levelHandler._LevelObj.Length; i++) {
			// A fresh copy per pass, so each button keeps its own level number: pass i = 0 gives
			// button "Level1", which reports level 1.
			int no = i + 1;
			UnityAction pick = () => levelHandler.OnButtonClick (no);
			levelHandler._LevelObj [i] = Make.Button (content.transform, "Level" + no, pick);
			// The badge calls the same pick action as its parent button, so a click on either one
			// reports the same level.
			Make.Button (levelHandler._LevelObj [i].transform, "Level" + no + "Badge", pick);
		}
		// Which theme scene a level plays in: the lists the gameplay scenes keep.
		levelHandler._OutdoorThemeNo.AddRange (GameplayScenes.Outdoor);
		levelHandler._IndoorThemeNo.AddRange (GameplayScenes.Indoor);
		levelHandler._CityThemeNo.AddRange (GameplayScenes.City);
		// This one button is stored three times: as the pop-up's unlock button, as the last pop-up
		// part, and as the manager's _unlockAllLevels.
		GameObject unlockLevels = Button (levels, "UnlockLevels", send);
		// The parts are the scroll view (the parent of LevelContent), Back, MoreGames and the
		// unlock button.
		Popup (levels, levelsBG, unlockLevels, content.transform.parent.gameObject, Button (levels, "Back", send), Button (levels, "MoreGames", send), unlockLevels);
		manager._gLevelSelectionUI = levels;
		manager._unlockAllLevels = unlockLevels;

		// Cat selection page.
		GameObject cats = Make.Obj ("CatSelection", canvas, false);
		Image catsBG = Make.Image (cats.transform, "CatSelectionBG");
		// The stage is given no parent, unlike the pages under the canvas, and it carries the cat
		// handler.
		GameObject stage = Make.Obj ("CatSelection3D", null, false);
		CatSelectionHandler catHandler = stage.AddComponent<CatSelectionHandler> ();
		// Unlike send, this uses the local handler captured here and never a static instance.
		UnityAction<string> choose = s => catHandler.OnButtonClick (s);
		catHandler._CoinCount = Make.Text (cats.transform, "CoinCount");
		// The handler keeps each tab's Image component, not the button object.
		catHandler._CatBtn = Button (cats, "Cat", choose).GetComponent<Image> ();
		catHandler._HatBtn = Button (cats, "Cap", choose).GetComponent<Image> ();
		catHandler._TieBtn = Button (cats, "Tie", choose).GetComponent<Image> ();
		catHandler._GlassBtn = Button (cats, "Glass", choose).GetComponent<Image> ();
		catHandler.btn_NextCat = Button (cats, "Next", choose);
		catHandler.btn_PrevCat = Button (cats, "Prev", choose);
		catHandler.btn_Buy = Button (cats, "Buy", choose);
		// The BuyCost label hangs under the Buy button and is not stored on the handler.
		Make.Text (catHandler.btn_Buy.transform, "BuyCost");
		catHandler.btn_FBConnect = Button (cats, "Connect", choose);
		// Play goes to the level manager through send, while the cat page's other buttons go to
		// the cat handler.
		catHandler.btn_Play = Button (cats, "Play", send);
		GameObject unlockCats = Button (cats, "UnlockCats", send);
		GameObject title = Make.Obj ("TitleBase", cats.transform);
		catHandler._CatName = Make.Text (title.transform, "CatName");
		catHandler._AttackProperty = Make.Image (title.transform, "AttackBar");
		catHandler._SpeedProperty = Make.Image (title.transform, "SpeedBar");
		catHandler._JumpProperty = Make.Image (title.transform, "JumpBar");
		// Index i of the name and value arrays describes cat i. For example, index 0 is Tiger,
		// with attack 0.3, speed 0.35 and jump 0.3, and index 9 has 1 for each.
		catHandler._CatNamesString = new [] { "Tiger", "Smokey", "Ginger", "Oreo", "Luna", "Shadow", "Simba", "Misty", "Felix", "Cleo" };
		catHandler._CatAttackValues = new [] { 0.3f, 0.4f, 0.45f, 0.5f, 0.55f, 0.6f, 0.7f, 0.75f, 0.85f, 1f };
		catHandler._CatSpeedValues = new [] { 0.35f, 0.4f, 0.5f, 0.45f, 0.6f, 0.65f, 0.7f, 0.8f, 0.9f, 1f };
		catHandler._CatJumpValues = new [] { 0.3f, 0.45f, 0.4f, 0.55f, 0.5f, 0.65f, 0.75f, 0.7f, 0.85f, 1f };

		// The accessory panels grow in over the title when Cap/Tie/Glass is chosen.
		UpgradesHandler upgrades = cats.AddComponent<UpgradesHandler> ();
		GameObject upgradeBase = Make.Obj ("UpgradeBase", cats.transform);
		// At scale zero the base is invisible, so the panels show nothing until the base is grown
		// in.
		upgradeBase.transform.localScale = Vector3.zero;
		upgrades._UpgradeBase = upgradeBase;
		upgrades._titleBase = title;
		upgrades._HatParent = Make.Obj ("HatPanel", upgradeBase.transform, false);
		upgrades._TieParent = Make.Obj ("TiePanel", upgradeBase.transform, false);
		upgrades._GlassParent = Make.Obj ("GlassPanel", upgradeBase.transform, false);
		// Each panel gets five buttons, named "Hat1" to "Hat5" and so on, and each sends its own
		// name, such as "Tie3". That name differs from the tab's plain "Tie".
		upgrades._Hats = Buttons (upgrades._HatParent, "Hat", choose);
		upgrades._Ties = Buttons (upgrades._TieParent, "Tie", choose);
		upgrades._Glasses = Buttons (upgrades._GlassParent, "Glass", choose);
		catHandler._UpgradeScript = upgrades;
		// The unlock button is passed twice, as the unlock and as the last part, like the level
		// page's button.
		Popup (cats, catsBG, unlockCats, title, catHandler.btn_Play, catHandler.btn_Buy, Button (cats, "Back", send),
			Button (cats, "Store", send), Button (cats, "MoreGames", send), unlockCats);
		manager._gCatSelectionUI = cats;
		manager._gCatSelection3D = stage;
		manager._UnlockAllCats = unlockCats;

		// Ten cats, all waiting on the right; the handler moves the chosen one to the centre.
		catHandler._Cats = new GameObject[StaticVariables._iTotalCat];
		for (int i = 0; i < catHandler._Cats.Length; i++) {
			GameObject cat = Make.Obj ("SelectionCat" + (i + 1), stage.transform);
			// This start point equals the first node of RightToCenter.
			cat.transform.localPosition = new Vector3 (2.7f, 0, 0);
			cat.AddComponent<Animator> ();
			MenuAnimationController look = cat.AddComponent<MenuAnimationController> ();
			// There are five of each accessory per cat, matching the five buttons in each panel.
			look._Hats = Make.Objs ("CatHat", cat.transform, 5, false);
			look._Ties = Make.Objs ("CatTie", cat.transform, 5, false);
			look._Glass = Make.Objs ("CatGlass", cat.transform, 5, false);
			catHandler._Cats [i] = cat;
		}
		Transform paths = Make.Obj ("CatPaths").transform;
		// The path bends out to z = -0.5 halfway and ends at the centre. CenterToLeft mirrors it
		// on to x = -2.7.
		Path (paths, "RightToCenter", new Vector3 (2.7f, 0, 0), new Vector3 (1.35f, 0, -0.5f), Vector3.zero);
		Path (paths, "CenterToLeft", Vector3.zero, new Vector3 (-1.35f, 0, -0.5f), new Vector3 (-2.7f, 0, 0));

		// Coin shop over the cat selection: packs "1".."6" with price and coin labels.
		GameObject shop = Make.Obj ("Shop", canvas, false);
		Image shopBG = Make.Image (shop.transform, "ShopBG");
		StorePageHandler store = shop.AddComponent<StorePageHandler> ();
		GameObject[] packs = new GameObject[6];
		Text[] costs = new Text[6], counts = new Text[6];
		for (int i = 0; i < 6; i++) {
			// The pack buttons are named "1" to "6", and send reports that name. Pass i = 2 makes
			// button "3" with the labels "Pack3Cost" and "Pack3Coins".
			packs [i] = Button (shop, "" + (i + 1), send);
			costs [i] = Make.Text (packs [i].transform, "Pack" + (i + 1) + "Cost");
			counts [i] = Make.Text (packs [i].transform, "Pack" + (i + 1) + "Coins");
		}
		store.txt_AllPack1Cost = costs [0];
		store.txt_AllPack2Cost = costs [1];
		store.txt_AllPack3Cost = costs [2];
		store.txt_AllPack4Cost = costs [3];
		store.txt_AllPack5Cost = costs [4];
		store.txt_AllPack6Cost = costs [5];
		store._Shop1Count = counts [0];
		store._Shop2Count = counts [1];
		store._Shop3Count = counts [2];
		store._Shop4Count = counts [3];
		store._Shop5Count = counts [4];
		store._Shop6Count = counts [5];
		// The shop has no unlock button, so null is passed. All six packs, Back and MoreGames pop
		// up.
		Popup (shop, shopBG, null, packs [0], packs [1], packs [2], packs [3], packs [4], packs [5],
			Button (shop, "Back", send), Button (shop, "MoreGames", send));
		manager._gShop = shop;
	}

	/// <summary>
	/// The name is captured, so a click reports the same string the object was named with.
	/// </summary>
	static GameObject Button (GameObject page, string name, UnityAction<string> call)
	{
		return Make.Button (page.transform, name, () => call (name));
	}

	static GameObject[] Buttons (GameObject panel, string name, UnityAction<string> call)
	{
		// There are always five buttons, numbered from 1.
		GameObject[] b = new GameObject[5];
		for (int i = 0; i < 5; i++)
			b [i] = Button (panel, name + (i + 1), call);
		return b;
	}

	/// <summary>
	/// Any number of parts may follow the unlock button. They become the pop-up objects in the
	/// order given.
	/// </summary>
	static void Popup (GameObject page, Image bg, GameObject unlock, params GameObject[] parts)
	{
		MenuPopUpEffects fx = page.AddComponent<MenuPopUpEffects> ();
		fx.BG_Panel = bg.gameObject;
		fx.PopUpObjects = parts;
		// MoveObjects is set to an empty array rather than left unset.
		fx.MoveObjects = new GameObject[0];
		fx._UnlockBtn = unlock;
	}

	static void Path (Transform parent, string name, params Vector3[] nodes)
	{
		iTweenPath path = Make.Child<iTweenPath> (parent, name);
		// The path is looked up by the same name its object was given.
		path.pathName = name;
		path.nodes.AddRange (nodes);
	}
}
