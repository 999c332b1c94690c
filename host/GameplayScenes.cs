/*
 * Builders of the gameplay scenes "IndoorTheme", "Outside Theme" and "City theme": the level table,
 * every level room of the theme (inactive; LevelManager activates the chosen one), the ten cat
 * templates, the cameras and the gameplay UI under "Canvas".
 */
using System;
using System.Collections.Generic;
using TouchControlsKit;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Builds one gameplay scene from the tables below. Build creates the cameras, one room per level
/// of the theme, the cat templates and the UI, and hands the rooms, cameras and templates to the
/// LevelManager it creates. Nothing is placed in a scene file.
/// </summary>
public static class GameplayScenes
{
	// The theme lists LevelManager keeps: _LevelObjects[i] is the room of the i-th level listed.
	public static readonly int[] Outdoor = { 1, 5, 8, 9, 14, 16, 19, 21, 24, 27, 29, 32, 35, 38, 40 };
	/// <summary>
	/// Outdoor, Indoor and City together list each level from 1 to 40 exactly once. Their order is
	/// the room order that Build hands to LevelManager.
	/// </summary>
	public static readonly int[] Indoor = { 2, 4, 7, 11, 12, 15, 18, 20, 23, 25, 28, 31, 33, 36, 39 };
	/// <summary>
	/// Levels is indexed by the level number itself, so its slot 0 is null and Room never reads it.
	/// </summary>
	public static readonly int[] City = { 3, 6, 10, 13, 17, 22, 26, 30, 34, 37 };

	// Per level: the timer LevelData starts with, then its targets ("STATE COUNT" or "HitTarget TYPE COUNT");
	// "watcher" adds the NPC that fails the level when it turns. Dog levels are those whose target is
	// EATFOOD_WITHOUTCAUGHTDOG.
	static readonly string[] Levels = {
		null,
		"90, Eat_Food 1",
		"60, ScratchPole 1",
		"60, CollectCoins 3",
		"45, WashingMachine 1",
		"45, SwimmingPool 1",
		"45, HitTarget TV 1",
		"45, OPEN_FRIDGE 1",
		"20, EATFOOD_WITHOUTCAUGHTDOG 1",
		"45, RotatingWheel 1",
		"45, Score 175",
		"45, Eat_Food 1, watcher",
		"60, Eat_Food 1, ScratchPole 1, CollectCoins 2",
		"60, CollectCoins 5, HitTarget TV 1",
		"60, Eat_Food 1, SwimmingPool 1",
		"60, WashingMachine 1, OPEN_FRIDGE 1",
		"60, RotatingWheel 1, CollectCoins 3",
		"45, Score 200",
		"60, ScratchPole 1, HitTarget TV 1",
		"60, SwimmingPool 1, ScratchPole 1",
		"60, Eat_Food 1, WashingMachine 1",
		"20, EATFOOD_WITHOUTCAUGHTDOG 1",
		"60, Eat_Food 1, CollectCoins 4",
		"60, OPEN_FRIDGE 1, CollectCoins 3",
		"60, RotatingWheel 1, Eat_Food 1",
		"60, Score 250",
		"60, ScratchPole 1, HitTarget TV 1",
		"60, CollectCoins 5, SwimmingPool 1",
		"45, Eat_Food 1, watcher",
		"60, Score 250",
		"60, Eat_Food 1, ScratchPole 1",
		"60, WashingMachine 1, ScratchPole 1",
		"60, RotatingWheel 1, SwimmingPool 1",
		"75, OPEN_FRIDGE 1, Eat_Food 1, CollectCoins 2",
		"60, CollectCoins 5, Score 200",
		"20, EATFOOD_WITHOUTCAUGHTDOG 1",
		"60, WashingMachine 1, HitTarget TV 1",
		"75, Eat_Food 1, HitTarget TV 1, CollectCoins 3",
		"75, SwimmingPool 1, RotatingWheel 1, Eat_Food 1",
		"60, Score 300",
		"90, Eat_Food 1, ScratchPole 1, SwimmingPool 1, RotatingWheel 1",
	};

	/// <summary>
	/// The rooms are built before the LevelManager so that its _LevelObjects can be filled in one
	/// assignment. BuildUI runs last because its pause pop-up supplies the Sound image to the
	/// SoundManager.
	/// </summary>
	public static void Build (string sceneName)
	{
		// Follow camera (AutoCam rig with the camera that turns to close views) and the static camera.
		GameObject rig = Make.Obj ("CameraRig");
		// The follow rig is a root object with the AutoCam on it. Main Camera is its child,
		// sitting 2.5 up and 4 back, so it moves with the rig.
		rig.AddComponent<AutoCam> ();
		GameObject cam = Make.Obj ("Main Camera", rig.transform);
		cam.tag = "MainCamera";
		cam.transform.localPosition = new Vector3 (0, 2.5f, -4);
		cam.AddComponent<AudioListener> ();
		cam.AddComponent<CameraRotationHandler> ();
		// StaticCamera starts inactive. LevelManager receives it as _NewCam and the rig as
		// _OldCam, and each room carries a StaticCameraPos for it.
		GameObject staticCam = Make.Obj ("StaticCamera", null, false);

		// "IndoorTheme" picks Indoor and "City theme" picks City (10 rooms). Any other name,
		// "Outside Theme" included, picks the 15 Outdoor levels.
		int[] levels = sceneName == "IndoorTheme" ? Indoor : sceneName == "City theme" ? City : Outdoor;
		// rooms[i] is built from levels[i], which keeps the rule that _LevelObjects[i] is the room
		// of the i-th listed level.
		GameObject[] rooms = new GameObject[levels.Length];
		for (int i = 0; i < levels.Length; i++)
			rooms [i] = Room (levels [i], sceneName);

		LevelManager manager = Make.Obj ("LevelManager").AddComponent<LevelManager> ();
		manager._LevelObjects = rooms;
		manager._OldCam = rig;
		manager._NewCam = staticCam;
		// Both particle templates are root objects turned into prefabs, so LevelManager gets
		// templates rather than scene instances.
		manager._CoinParticle = Template ("CoinParticle");
		manager._ScratchPoleParticle = Template ("ScratchPoleParticle");
		// There is one cat template per StaticVariables._iTotalCat. Cat is numbered from 1, so
		// index 0 holds "Cat1".
		manager._Cats = new GameObject[StaticVariables._iTotalCat];
		for (int i = 0; i < manager._Cats.Length; i++)
			manager._Cats [i] = Cat (i + 1);

		BuildUI ();
	}

	// ---- level rooms ----

	static GameObject Room (int level, string theme)
	{
		// The room is an inactive root named after its level, for example "Level12". Everything
		// below is placed relative to it.
		GameObject room = Make.Obj ("Level" + level, null, false);
		Transform r = room.transform;
		LevelData data = room.AddComponent<LevelData> ();
		// "60, Eat_Food 1, ScratchPole 1, CollectCoins 2" splits into "60", " Eat_Food 1", "
		// ScratchPole 1" and " CollectCoins 2". The first part is the timer and the rest are
		// targets.
		string[] spec = Levels [level].Split (',');
		data._fTimerForLevels = float.Parse (spec [0]);
		data._targetsList = new List<LevelTargets> ();
		bool watcher = false;
		// Parsing starts at 1 because part 0 is the timer.
		for (int i = 1; i < spec.Length; i++) {
			// Trim drops the blank left after the comma, so " HitTarget TV 1" becomes the words
			// HitTarget, TV and 1.
			string[] w = spec [i].Trim ().Split (' ');
			// "watcher" is a flag and adds no target.
			if (w [0] == "watcher") {
				watcher = true;
				continue;
			}
			LevelTargets t = new LevelTargets ();
			// The first word must be a member name of e_LEVELSTATE, otherwise Enum.Parse throws.
			t.mState = (e_LEVELSTATE)Enum.Parse (typeof (e_LEVELSTATE), w [0]);
			// The count is always the last word. "Score 175" gives 175 and "HitTarget TV 1" gives
			// 1.
			t._iCount = int.Parse (w [w.Length - 1]);
			// Only three-word targets name an object. "HitTarget TV 1" adds one LevelTargetType of
			// type TV with the same count, 1.
			if (w.Length == 3)
				t._targetType.Add (new LevelTargetType { mState = (e_OBJECT_TYPE)Enum.Parse (typeof (e_OBJECT_TYPE), w [1]), _iCount = t._iCount });
			data._targetsList.Add (t);
		}
		// The start point sits at local z = -2 and the static camera view at 6 up and 8 back, both
		// as children of the room.
		data._stPt = At (r, "StartPoint", 0, 0, -2);
		data._staticCameraPos = At (r, "StaticCameraPos", 0, 6, -8);
		// Collects the objects that become _ObjectsForMap. Only some built objects are added.
		List<GameObject> map = new List<GameObject> ();

		// Food bowl: the trigger is its child; children: where the cat eats, the food that shrinks.
		GameObject bowl = Make.Obj ("FoodBowl", r);
		bowl.transform.localPosition = new Vector3 (0, 0, 6);
		bowl.AddComponent<Rigidbody> ();
		// Id stores its extra arguments in order, so _childrenObjects[0] is EatPoint and [1] is
		// Food.
		Id (bowl, e_OBJECT_TYPE.FoodBowl, At (bowl.transform, "EatPoint", 0, 0, -0.6f), Make.Obj ("Food", bowl.transform));
		// The trigger is tagged "FoodTrigger" and sits at the bowl's own origin.
		Trigger (bowl.transform, "FoodTrigger", "FoodTrigger", 0, 0, 0);
		map.Add (bowl);

		// Scratch pole: the trigger is its child; children: scratching place, where the cat steps back to.
		GameObject pole = Make.Obj ("ScratchPost", r);
		pole.transform.localPosition = new Vector3 (4, 0, 4);
		// ScratchPoint (index 0) is 0.5 in front of the pole and ScratchExit (index 1) is 1.5 in
		// front.
		Id (pole, e_OBJECT_TYPE.ScratchPole, At (pole.transform, "ScratchPoint", 0, 0, -0.5f), At (pole.transform, "ScratchExit", 0, 0, -1.5f));
		Trigger (pole.transform, "PoleTrigger", "PoleTrigger", 0, 0, 0);
		map.Add (pole);

		// Five coins tagged "Coin" stand at x = -4, y = 0.5. Their z is 2 * i - 2, giving 0, 2, 4,
		// 6 and 8. Each coin spins at 90 and goes on the map.
		for (int i = 1; i <= 5; i++) {
			GameObject coin = Trigger (r, "Coin" + i, "Coin", -4, 0.5f, 2 * i - 2);
			coin.AddComponent<RotateGameobject> ()._fRotateSpeed = 90f;
			map.Add (coin);
		}

		// Of the four knockable objects, only the TV is added to the map.
		map.Add (Knock (r, "TV", "Computer", e_OBJECT_TYPE.TV, -3, 0.5f, 8));
		Knock (r, "Books", "Books", e_OBJECT_TYPE.Books, 3, 0.5f, 8);
		Knock (r, "Lamp", "Light", e_OBJECT_TYPE.Light, 5, 0, -3);
		// Only the indoor theme uses FlowerPot. Outdoor and city rooms both get OutSide_FlowerPot.
		Knock (r, "FlowerPot", "FlowerPot", theme == "IndoorTheme" ? e_OBJECT_TYPE.FlowerPot : e_OBJECT_TYPE.OutSide_FlowerPot, -5, 0, -3);

		// Only the exact name "Outside Theme" gets the outdoor objects. Every other non-indoor
		// name, "City theme" among them, gets Streets, which adds nothing to the map.
		if (theme == "IndoorTheme")
			Indoors (r, map);
		else if (theme == "Outside Theme")
			Outdoors (r, map);
		else
			Streets (r);

		// The watcher stands 12 ahead of the room origin and is turned 180 degrees about y, so it
		// faces back toward the start point.
		if (watcher) {
			GameObject npc = Make.Obj ("Watcher", r);
			npc.transform.localPosition = new Vector3 (0, 0, 12);
			npc.transform.localEulerAngles = new Vector3 (0, 180, 0);
			npc.AddComponent<Animator> ();
			npc.AddComponent<CharacterAnimator> ().idle = true;
			npc.GetComponent<CharacterAnimator> ().changeState = true;
			npc.AddComponent<LevelCharacterRotationHandler> ();
		}
		// Only the first target decides the dog. The dog trigger stands at z = -8, behind the
		// start point at -2.
		if (data._targetsList [0].mState == e_LEVELSTATE.EATFOOD_WITHOUTCAUGHTDOG) {
			GameObject dog = Trigger (r, "Dog", "Dog", 0, 0, -8);
			dog.AddComponent<Animator> ();
			dog.AddComponent<DogFollowScript> ();
		}
		// The array is taken after the theme objects, so items the theme builders added are
		// included.
		data._ObjectsForMap = map.ToArray ();
		return room;
	}

	static void Indoors (Transform r, List<GameObject> map)
	{
		// Washing machine: the trigger carries the ObjectID; children: seat, lid, drum, exit place, door.
		GameObject laundry = Make.Obj ("Laundry", r);
		laundry.transform.localPosition = new Vector3 (6, 0, 8);
		// The ObjectID and the tag sit on the trigger child, but the map gets the Laundry parent.
		GameObject wm = Trigger (laundry.transform, "WashingMachineTrigger", "WashingMachine", 0, 0, 0);
		GameObject drum = Make.Obj ("Drum", wm.transform);
		// _childrenObjects indices are 0 Seat, 1 Lid, 2 Drum, 3 WashExit and 4 WMDoor. Code
		// reading them by index depends on this order.
		Id (wm, e_OBJECT_TYPE.WAshingMachine, At (wm.transform, "Seat", 0, 0.5f, 0), Make.Obj ("Lid", wm.transform), drum,
			At (wm.transform, "WashExit", 0, 0, -1.5f), Make.Obj ("WMDoor", wm.transform));
		map.Add (laundry);

		GameObject fridge = Trigger (r, "Fridge", "Fridge", -6, 0, 8);
		// The fridge's type is none. Its children are the two doors (0 and 1) and then FridgePoint
		// (2).
		Id (fridge, e_OBJECT_TYPE.none, Make.Obj ("FridgeDoor", fridge.transform), Make.Obj ("FridgeDoor2", fridge.transform),
			At (fridge.transform, "FridgePoint", 0, 0, -1));
		map.Add (fridge);

		// Neither the cupboard nor the bath is added to the map.
		GameObject cupboard = Trigger (r, "CupBoard", "CupBoards", -6, 0, 0);
		Id (cupboard, e_OBJECT_TYPE.none, Make.Obj ("CupDoor1", cupboard.transform), Make.Obj ("CupDoor2", cupboard.transform));

		GameObject bath = Trigger (r, "BathTub", "BathTub", 6, 0, 0);
		GameObject foam = Make.Obj ("Foam", bath.transform);
		// The foam starts at zero scale, so it is invisible until something scales it up.
		foam.transform.localScale = Vector3.zero;
		// Children are Foam (0), BathPoint (1), BathCamera (2) and BathWater (3), which starts
		// inactive.
		Id (bath, e_OBJECT_TYPE.BathTub, foam, At (bath.transform, "BathPoint", 0, 0.3f, 0), At (bath.transform, "BathCamera", 0, 1, 0),
			Make.Obj ("BathWater", bath.transform, false));

		// The door's first child is the panel that swings open.
		GameObject door = Make.Obj ("Door", r);
		door.transform.localPosition = new Vector3 (0, 0, 10);
		Make.Obj ("DoorPanel", door.transform);
		// The tag and collider are on the door root, not on DoorPanel, so a hit reaches the root.
		door.tag = "Doors";
		door.AddComponent<BoxCollider> ();

		// Tray on the table: children: where the cat sits, the edge it pushes; the trigger is its child.
		GameObject tray = Make.Obj ("Tray", r);
		tray.transform.localPosition = new Vector3 (2, 1, -4);
		// TrayPoint is index 0 and TrayEdge index 1. The edge sits 0.5 to the side.
		Id (tray, e_OBJECT_TYPE.TrayFallDown, At (tray.transform, "TrayPoint", 0, 0, -0.5f), At (tray.transform, "TrayEdge", 0.5f, 0, 0));
		// The tray's trigger is tagged "ObjectFallTrigger", unlike the other objects whose tag
		// names the object.
		Trigger (tray.transform, "TrayTrigger", "ObjectFallTrigger", 0, 0, 0);

		// The ceiling fan sits at the room origin and spins at 180.
		Make.Obj ("CeilingFan", r).AddComponent<RotateGameobject> ()._fRotateSpeed = 180f;
	}

	static void Outdoors (Transform r, List<GameObject> map)
	{
		// Pool: children: entry, exit, the float the cat rides (its hoMove starts when the cat swims).
		GameObject pool = Trigger (r, "SwimmingPool", "SwimmingPool", 6, 0, 8);
		GameObject ride = Make.Obj ("PoolFloat", pool.transform);
		// The float moves between PoolPoint1 and PoolPoint2, one unit each side of the pool. Its
		// hoMove starts disabled, so it stays still until enabled.
		hoMove mover = ride.AddComponent<hoMove> ();
		mover.waypoints = new [] { At (pool.transform, "PoolPoint1", -1, 0, 0), At (pool.transform, "PoolPoint2", 1, 0, 0) };
		mover.speed = 0.5f;
		mover.enabled = false;
		Id (pool, e_OBJECT_TYPE.SwimmingPool, At (pool.transform, "PoolEntry", 0, 0, -1), At (pool.transform, "PoolExit", 0, 0, -2), ride);
		GameObject water = Make.Obj ("PoolWater", pool.transform);
		// The water gets a fresh Material. UVMapping scrolls it along X at 0.05.
		water.AddComponent<Renderer> ().material = new Material ();
		water.AddComponent<UVMapping> ().XSpeed = 0.05f;
		Make.Obj ("BeachBall", pool.transform).AddComponent<ObjectFloatingAnimation> ();
		// The map gets the moving float rather than the pool trigger.
		map.Add (ride);

		// Rotating wheel: children: seat, exit place, the wheel the camera watches, the turning arm.
		GameObject swing = Trigger (r, "RotateSwing", "RotateSwing", -6, 0, 8);
		GameObject wheel = Make.Obj ("Wheel", swing.transform);
		// The arm is a child of the wheel and SwingSeat is a child of the arm, so the seat turns
		// with the arm at 60.
		GameObject arm = Make.Obj ("SwingArm", wheel.transform);
		arm.AddComponent<RotateGameobject> ()._fRotateSpeed = 60f;
		// _childrenObjects holds SwingSeat, SwingExit, Wheel and SwingArm, in that order.
		Id (swing, e_OBJECT_TYPE.RotatingWheel, At (arm.transform, "SwingSeat", 0, 1, 0), At (swing.transform, "SwingExit", 0, 0, -1.5f), wheel, arm);
		map.Add (swing);
	}

	static void Streets (Transform r)
	{
		GameObject car = Make.Obj ("Car", r);
		car.tag = "Car";
		car.transform.localPosition = new Vector3 (-10, 0, 15);
		car.AddComponent<BoxCollider> ();
		hoMove drive = car.AddComponent<hoMove> ();
		// The car loops a 20 by 10 rectangle: (10,15), (10,25), (-10,25), (-10,15). It starts at
		// (-10,0,15), which is CarPoint4. The points are children of the room, so they stay put
		// while the car moves.
		drive.waypoints = new [] { At (r, "CarPoint1", 10, 0, 15), At (r, "CarPoint2", 10, 0, 25), At (r, "CarPoint3", -10, 0, 25), At (r, "CarPoint4", -10, 0, 15) };
		drive.speed = 4f;
		car.AddComponent<CarAIMovementController> ();

		GameObject walker = Make.Obj ("Pedestrian", r);
		walker.transform.localPosition = new Vector3 (8, 0, 0);
		walker.AddComponent<Animator> ();
		CharacterAnimator anim = walker.AddComponent<CharacterAnimator> ();
		// The pedestrian walks between z = 10 and z = 0 at x = 8, starting on WalkPoint2.
		anim.walk = true;
		anim.changeState = true;
		hoMove stroll = walker.AddComponent<hoMove> ();
		stroll.waypoints = new [] { At (r, "WalkPoint1", 8, 0, 10), At (r, "WalkPoint2", 8, 0, 0) };
		stroll.speed = 1f;

		GameObject stray = Make.Obj ("StrayDog", r);
		stray.transform.localPosition = new Vector3 (-8, 0, 0);
		stray.AddComponent<Animator> ();
		// The stray dog has no collider or tag, so trigger and hit commands cannot reach it.
		stray.AddComponent<DogAnimationHandler> ();
	}

	/// <summary>
	/// Creates a named, active child at a local position and returns its Transform. The Transform
	/// is what waypoints and LevelData points take.
	/// </summary>
	static Transform At (Transform parent, string name, float x, float y, float z)
	{
		Transform t = Make.Obj (name, parent).transform;
		t.localPosition = new Vector3 (x, y, z);
		return t;
	}

	/// <summary>
	/// A tagged child with a BoxCollider. Host's trigger and hit commands find objects by name only
	/// when they carry an enabled collider like this one.
	/// </summary>
	static GameObject Trigger (Transform parent, string name, string tag, float x, float y, float z)
	{
		GameObject go = At (parent, name, x, y, z).gameObject;
		go.tag = tag;
		go.AddComponent<BoxCollider> ();
		return go;
	}

	/// <summary>
	/// Argument order becomes index order in _childrenObjects. Transforms are converted to their
	/// GameObjects. Any argument that is neither a Transform nor a GameObject makes the cast throw.
	/// With no children, the array is empty.
	/// </summary>
	static ObjectID Id (GameObject go, e_OBJECT_TYPE type, params object[] children)
	{
		ObjectID id = go.AddComponent<ObjectID> ();
		id.mObjectType = type;
		id._childrenObjects = Array.ConvertAll (children, c => c is Transform ? ((Transform)c).gameObject : (GameObject)c);
		return id;
	}

	// A knockable object: the cat's controller hits it (tag picks the branch, type the score).
	static GameObject Knock (Transform parent, string name, string tag, e_OBJECT_TYPE type, float x, float y, float z)
	{
		GameObject go = At (parent, name, x, y, z).gameObject;
		go.tag = tag;
		go.AddComponent<BoxCollider> ();
		ObjectID id = Id (go, type);
		id.mg_Particle = Make.Obj (name + "Sparks", go.transform, false);
		return go;
	}

	/// <summary>
	/// Creates a root object and passes it to EngineLoop.MakePrefab, so it serves as a template
	/// rather than a scene object.
	/// </summary>
	static GameObject Template (string name)
	{
		GameObject go = Make.Obj (name);
		EngineLoop.MakePrefab (go);
		return go;
	}

	// ---- cats ----

	static GameObject Cat (int no)
	{
		GameObject cat = Make.Obj ("Cat" + no);
		cat.tag = "Player";
		CatController control = cat.AddComponent<CatController> ();
		cat.AddComponent<CatCollisionHandler> ();
		cat.AddComponent<CatTouchSwipeControl> ().enabled = false;
		cat.AddComponent<CatAnimationController> ();
		cat.AddComponent<CharacterController> ();
		cat.AddComponent<Animator> ();
		control._fRotationSpeed = 120f;
		control._fJumpHeight = 1f;
		Make.Child<Projector> (cat.transform, "Shadow");
		At (cat.transform, "CatCameraFocusPoint", 0, 0.5f, 0);
		control._Hat = Make.Objs ("Hat", cat.transform, 5, false);
		control._Glass = Make.Objs ("Glass", cat.transform, 5, false);
		control._Tie = Make.Objs ("Tie", cat.transform, 5, false);
		// MakePrefab runs only after every child and component is added, so the template carries
		// all of them.
		EngineLoop.MakePrefab (cat);
		return cat;
	}

	// ---- UI ----

	static GameObject Btn (Transform parent, string name, bool active = true)
	{
		return Make.Button (parent, name, () => UIHandler.Instance.OnButtonClick (name), active);
	}

	// A button whose cooldown FuntionalityEnableTimer shows (timer text and fill, both hidden at first).
	static GameObject TimedBtn (Transform parent, string name)
	{
		GameObject b = Btn (parent, name, false);
		FuntionalityEnableTimer timer = b.AddComponent<FuntionalityEnableTimer> ();
		timer._Timer = Make.Text (b.transform, name + "Timer");
		timer._Timer.gameObject.SetActive (false);
		timer._Fade = Make.Image (b.transform, name + "Fade", false);
		return b;
	}

	// A gameplay pop-up (inactive) whose PopUpEffects springs its buttons in.
	static GameObject Popup (Transform canvas, string name, params string[] buttons)
	{
		GameObject panel = Make.Obj (name, canvas, false);
		PopUpEffects fx = panel.AddComponent<PopUpEffects> ();
		fx.BG_Panel = Make.Image (panel.transform, name + "BG").gameObject;
		fx.PopUpObjects = Array.ConvertAll (buttons, b => Btn (panel.transform, b));
		fx.MoveObjects = new GameObject[0];
		return panel;
	}

	/// <summary>
	/// Pointing hands start inactive, and their InsAnimations is set to scale.
	/// </summary>
	static GameObject Hand (Transform parent, string name)
	{
		GameObject hand = Make.Image (parent, name, false).gameObject;
		hand.AddComponent<InsAnimations> ()._bIsScaling = true;
		return hand;
	}

	static void BuildUI ()
	{
		// The canvas is a root named "Canvas". Host's Panels() counts only its direct children as
		// pages and pop-ups.
		GameObject root = Make.Obj ("Canvas");
		Transform canvas = root.transform;
		UIHandler ui = root.AddComponent<UIHandler> ();

		// Play area: timer, score, pause and missions, and the action buttons the triggers show.
		GameObject play = Make.Obj ("PlayArea", canvas);
		ui._gPlayArea = play;
		Transform p = play.transform;
		ui.text_TimeForLevels = Make.Text (p, "Time");
		// The score text starts at "0". The time text starts empty, which Host's Report skips
		// printing.
		ui.text_ScoreForLevels = Make.Text (p, "Score", "0");
		ui._gPauseBtn = Btn (p, "Pause");
		Btn (p, "Mission");
		ui.btn_OpenDoor = Btn (p, "OpenDoor", false);
		ui.btn_EatFood = Btn (p, "Eat", false);
		ui.btn_ScratchPole = TimedBtn (p, "ScratchPole");
		ui.btn_WashingMachine = TimedBtn (p, "WashingMachine");
		ui.btn_OpenCupboard = Btn (p, "Open", false);
		ui.btn_BathCat = Btn (p, "Bath", false);
		ui.btn_FridgeOpen = Btn (p, "OpenFridge", false);
		ui.btn_Swimming = Btn (p, "Swim", false);
		ui.btn_RotateCat = TimedBtn (p, "Rotate");
		ui._tParentForScoreAnimation = Make.Obj ("ScoreAnimations", p).transform;
		// The floating score text is a root template, not under Canvas, so it never counts as a
		// panel.
		Text score = Make.Text (null, "ScoreText");
		score.gameObject.AddComponent<TextFadeOut> ()._fColorReduceTime = 0.5f;
		EngineLoop.MakePrefab (score.gameObject);
		ui._gScoreText = score.gameObject;

		// Touch controls: the joystick and the jump and attack buttons.
		GameObject tck = Make.Obj ("TCKInput", canvas);
		ui._gTCKInput = tck;
		GameObject stick = Make.Image (tck.transform, "Joystick").gameObject;
		// Host's stick command drives this joystick through TCKJoystick.Instance. Host's press
		// command finds the buttons below by the identifiers "jumpBtn" and "attackBtn".
		stick.AddComponent<TCKJoystick> ();
		GameObject jump = Make.Image (tck.transform, "JumpButton").gameObject;
		jump.AddComponent<TCKButton> ().identifier = "jumpBtn";
		Make.Image (tck.transform, "AttackButton").gameObject.AddComponent<TCKButton> ().identifier = "attackBtn";

		GameObject mapPanel = Make.Obj ("MiniMap", canvas);
		MapHandler mapHandler = mapPanel.AddComponent<MapHandler> ();
		// The map marker is likewise a root template handed to MapHandler.
		GameObject marker = Make.Image (null, "MapMarker").gameObject;
		EngineLoop.MakePrefab (marker);
		mapHandler._markerTemplate = marker;
		ui._gMiniMap = mapPanel;

		GameObject ins = Make.Text (canvas, "InGameIns").gameObject;
		ins.SetActive (false);
		ui._InGameIns = ins;
		ui._BloodFade = Make.Image (p, "BloodFade");
		// The blood fade is red with alpha 0, so it is invisible until its alpha is raised.
		ui._BloodFade.color = new Color (1, 0, 0, 0);

		// Pop-ups.
		ui._gPauseUI = Popup (canvas, "PausePopUp", "Resume", "Retry", "Sound", "MoreGames", "Home");
		ui._FactsText = Make.Text (ui._gPauseUI.transform, "Facts");
		ui._gLevelFailedUI = Popup (canvas, "LevelFailed", "Retry", "MoreGames", "Home");
		ui._gShareContentUI = Popup (canvas, "ShareContent", "Share", "Close");
		ui._ShareFacts = Make.Text (ui._gShareContentUI.transform, "ShareFacts");
		ui._ShareCoinText = Make.Text (ui._gShareContentUI.transform, "ShareCoins");
		ui._gRateUI = Popup (canvas, "RatePopUp", "Rate", "Cancel");
		ui._gExitGameUI = Popup (canvas, "ExitGame", "Exit", "Play");
		ui._gExitLevelUI = Popup (canvas, "ExitLevel", "Exit", "Play");

		// Level complete: bonus stripes counting up, three stars, the buttons.
		GameObject lc = Make.Obj ("LevelComplete", canvas, false);
		ui._gLevelCompleteUI = lc;
		LevelCompleteHandler complete = lc.AddComponent<LevelCompleteHandler> ();
		Transform l = lc.transform;
		complete.BG_PanelFade = Make.Image (l, "LevelCompleteFade").gameObject;
		complete.BG_PanelScale = Make.Image (l, "LevelCompleteBG").gameObject;
		complete._TimerBonusStripe = Make.Image (l, "TimerBonusStripe").gameObject;
		complete._LcTimerBonusText = Make.Text (complete._TimerBonusStripe.transform, "TimerBonus").gameObject;
		complete._HitBonusStripe = Make.Image (l, "HitBonusStripe").gameObject;
		complete._LcHitBonusText = Make.Text (complete._HitBonusStripe.transform, "HitBonus").gameObject;
		complete._LcTotalBonusText = Make.Text (l, "TotalBonus").gameObject;
		complete.Stars = new [] { Make.Image (l, "Star1"), Make.Image (l, "Star2"), Make.Image (l, "Star3") };
		complete._StarParticle = Make.Obj ("StarParticle", l, false);
		// Three zero vectors are placed here to hold one position per star.
		complete._StarPos = new Vector3[3];
		complete._ParentForParticles = Make.Obj ("StarParticles", l);
		complete.Btn_Next = Btn (l, "Next");
		// Next is kept apart from PopUpObjects, which gets the other five buttons.
		complete.PopUpObjects = new [] { Btn (l, "Retry"), Btn (l, "FBShare"), Btn (l, "Like"), Btn (l, "MoreGames"), Btn (l, "Home") };

		// Missions: level, time, the targets' rows (copies of the row template) and the score line.
		GameObject missions = Popup (canvas, "Missions", "OK");
		ui._gMissionsUI = missions;
		Transform m = missions.transform;
		MissionHandler list = missions.AddComponent<MissionHandler> ();
		list._txtLVLNo = Make.Text (m, "MissionLevel");
		list._txtTime = Make.Text (m, "MissionTime");
		list._txtCollect = Make.Text (m, "MissionCollect");
		list._SetScoreText = Make.Text (m, "MissionScore");
		list._parentObj = Make.Obj ("MissionList", m).transform;
		// Thirty sprites named Mission1 to Mission30.
		list._spriteObj = Make.Sprites ("Mission", 30);
		// The row template is a root with a MissionCount text child. It becomes a prefab that
		// MissionHandler copies under MissionList.
		GameObject row = Make.Image (null, "MissionRow").gameObject;
		Make.Text (row.transform, "MissionCount");
		EngineLoop.MakePrefab (row);
		list._MissionObj = row;

		// Tutorial: pointing hands, two text panels, INS_OK on the second.
		GameObject tutorial = Make.Obj ("Instructions", canvas, false);
		ui._gInstructionsUI = tutorial;
		Transform t = tutorial.transform;
		InstructionHandler help = tutorial.AddComponent<InstructionHandler> ();
		// The tutorial points at the same joystick and jump objects built for the touch controls
		// above.
		help._JoyStickBtn = stick;
		help._JumpBtn = jump;
		help._JoyStickHand = Hand (t, "JoyStickHand");
		help._JumpHand = Hand (t, "JumpHand");
		help._EatBtnHand = Hand (t, "EatHand");
		help._PauseBtnHand = Hand (t, "PauseHand");
		help._ScoreBtnHand = Hand (t, "ScoreHand");
		help._TimerBtnHnd = Hand (t, "TimerHand");
		help._MissionBtnHand = Hand (t, "MissionHand");
		help._Panel1 = Make.Obj ("InsPanel1", t, false);
		help._Panel1Ins = Make.Text (help._Panel1.transform, "InsText1");
		help._Panel2 = Make.Obj ("InsPanel2", t, false);
		help._Panel2Ins = Make.Text (help._Panel2.transform, "InsText2");
		// INS_OK goes under the second panel, so it shows only with that panel.
		Btn (help._Panel2.transform, "INS_OK");

		// The pause pop-up's Sound button image becomes the SoundManager's toggle image.
		MenuScenes.AddSoundManager (ui._gPauseUI.transform.Find ("Sound").GetComponent<Image> ());
	}
}
