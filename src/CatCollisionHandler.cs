/*
 * Reacts to the cat's physical contacts and trigger volumes, and runs the timed actions they
 * unlock. Controller hits on tagged props add a Rigidbody when one is missing, push the prop and
 * score it once, while a car hit fails the level. Entering a trigger stores its collider in
 * _FoodTrigger or _DoorColliderObj and shows a UI button. The public On... methods later read that
 * stored collider, so they need the cat to still be inside it; they pose the cat from the ObjectID
 * child list, disable character control and set mf_timer. Update counts mf_timer down, adds 5
 * points per second meanwhile, and on expiry calls OnAnimationCompleteSetLevelData to award the
 * action's score and hand control back.
 */
using UnityEngine;
using System.Collections;

public class CatCollisionHandler : MonoBehaviour
{
		public ForceMode _forceMode = ForceMode.Impulse;
		/// <summary>
		/// Shadow projector object. It is hidden while the cat rides the washing machine drum or
		/// the wheel, and shown again when the timer ends.
		/// </summary>
		private GameObject _ShadowObj;
		/// <summary>
		/// Seconds left in the current timed action. A value above zero while character control is
		/// disabled is what makes Update count down and finish the action.
		/// </summary>
		private float mf_timer;
		/// <summary>
		/// Collects elapsed seconds between the 5-point bonuses; it is reset to zero each time it
		/// passes 1.
		/// </summary>
		private float mf_ScoreValTimer;
		/// <summary>
		/// Action durations in seconds. Each action copies its value into mf_timer and also uses it
		/// as the length of its tween, so the animation and the timer end together.
		/// </summary>
		private float _fFoodEatTime = 10f;
		private float _fScratchPoleTime = 10f;
		private float _fWashingMachineTime = 10f;
		private float _fFridgeTime = 10f;
		private float _fCatBathTime = 5f;
		/// <summary>
		/// The tray time also sets the push schedule: a push every 15% of it and a final shove at
		/// 90%.
		/// </summary>
		private float _fAttackTrayTime = 7f;
		private float _fSwimmingTime = 10f;
		private float _fRotateCatTime = 10f;

		#region Private variables
		/// <summary>
		/// Set only by the pole, washing machine and swing triggers, and cleared on every trigger
		/// enter or exit. OnScratchPole, OnWashingMachine and OnRotateCat call EnableWaitingTimer
		/// on it, so it must come from the trigger the cat is still in.
		/// </summary>
		private ObjectID _WaitingTimeEnableObjectID;
		/// <summary>
		/// Tray parent being pushed. It is stored here because the Invoke-scheduled push methods
		/// take no arguments.
		/// </summary>
		private GameObject _CollidedObj;
		/// <summary>
		/// Holds the collider of the interactive trigger the cat last entered: food, pole, washing
		/// machine, cupboard, fridge, pool, bath tub or swing. The action methods read their target
		/// object from it.
		/// </summary>
		private Collider _FoodTrigger;
		/// <summary>
		/// Transform the cat is moved back to when an action finishes. The pole, washing machine,
		/// swimming and wheel actions set it from an ObjectID child.
		/// </summary>
		private Transform _catResetPos;
		/// <summary>
		/// Counts pushTrayEffect calls so that the repeating invoke stops after five.
		/// </summary>
		private int _iPushTrayInvokeCount;
		/// <summary>
		/// Door trigger the cat is inside. It is kept apart from _FoodTrigger, so a door and one
		/// other trigger can be tracked at the same time.
		/// </summary>
		private Collider _DoorColliderObj;
		#endregion

		void Start() {
				// GetComponentInChildren also searches this object, and a Projector must exist on
				// the cat or below it, otherwise reading .gameObject fails on null.
				_ShadowObj = gameObject.GetComponentInChildren<Projector>().gameObject;
		}

		#region Collision Hit

		// Handles collision effect on different gameobject collision
		private void OnControllerColliderHit(ControllerColliderHit _col)
		{
				// Untagged contacts are dropped before any other tag comparison.
				if (_col.transform.tag == "Untagged") {
						return;
				}

				if (_col.transform.tag == "Car") {
						// PlayerPrefs.GetInt returns 0 for a missing key, so the first car hit
						// stores 1. The count persists between sessions.
						int carHitCount = PlayerPrefs.GetInt ("Cat_CarAchievements") + 1;
						PlayerPrefs.SetInt ("Cat_CarAchievements", carHitCount);
						if (AchivementHandler.Instance) {
								AchivementHandler.Instance.HitByCar ();
						}
						// A car hit fails the level, and the early return skips all prop handling.
						UIHandler.Instance.ShowLevelFailed ();
						_col.gameObject.GetComponent<CarAIMovementController> ().OnCarhit ();
						return;
				}

				if (_col.transform.tag == "FoodTrigger") {
						// Pushes the bowl, which is the trigger's parent. No Rigidbody is added
						// here, so the parent must already have one.
						_col.transform.parent.gameObject.GetComponent<Rigidbody>().AddForceAtPosition(transform.forward * 10, _col.point);
				}

				// Every breakable tag follows the same steps: give the prop, or its listed
				// children, a Rigidbody with zero drag if it has none, show its particle, push it
				// along the cat's forward at the contact point, then score it.
				if (_col.transform.tag == "Books") {
						ObjectID objectId = _col.transform.GetComponent<ObjectID>();
						// Because of this check, mass and drag are set only on the first contact;
						// later hits reuse the existing body.
						if (_col.gameObject.GetComponent<Rigidbody>() == null) {
								SetRigidBodyAndDrag(_col.gameObject, 0f);
						}
						if (objectId.mg_Particle != null) {
						    objectId.mg_Particle.SetActive(true);
						}
						_col.gameObject.GetComponent<Rigidbody>().AddForceAtPosition(transform.forward * 10, _col.point);
						CheckForScoring(_col.gameObject);
				} else if (_col.transform.tag == "Light") {
						ObjectID objectId = _col.transform.GetComponent<ObjectID>();
						if (_col.gameObject.GetComponent<Rigidbody>() == null) {
								SetRigidBodyAndDrag(_col.gameObject, 0f);
						}
						if (objectId.mg_Particle != null) {
						    objectId.mg_Particle.SetActive(true);
						}
						_col.gameObject.GetComponent<Rigidbody>().AddForceAtPosition(transform.forward * 10, _col.point);
						CheckForScoring(_col.gameObject);
				} else if (_col.transform.tag == "Computer") {
						ObjectID objectId = _col.transform.GetComponent<ObjectID>();
						if (_col.gameObject.GetComponent<Rigidbody>() == null) {
								SetRigidBodyAndDrag(_col.gameObject, 0f);
						}
						if (objectId.mg_Particle != null) {
						    objectId.mg_Particle.SetActive(true);
						}
						_col.gameObject.GetComponent<Rigidbody>().AddForceAtPosition(transform.forward * 10, _col.point);
						CheckForScoring(_col.gameObject);
				} else if (_col.transform.tag == "Chair") {
						ObjectID objectId = _col.transform.GetComponent<ObjectID>();
						if (_col.gameObject.GetComponent<Rigidbody>() == null) {
								SetRigidBodyAndDrag(_col.gameObject, 0f);
						}if (objectId.mg_Particle != null) {
						    objectId.mg_Particle.SetActive(true);
						}
						// Chairs get a force of 25, while every other prop tag gets 10, so a chair
						// moves further per hit.
						_col.gameObject.GetComponent<Rigidbody>().AddForceAtPosition(transform.forward * 25, _col.point);
						CheckForScoring(_col.gameObject);
				} else if (_col.transform.tag == "FlowerPot") {
						ObjectID objectId = _col.transform.GetComponent<ObjectID>();
						if (_col.gameObject.GetComponent<Rigidbody>() == null) {
								SetRigidBodyAndDrag(_col.gameObject, 0f);
						}if (objectId.mg_Particle != null) {
						    objectId.mg_Particle.SetActive(true);
						}
						_col.gameObject.GetComponent<Rigidbody>().AddForceAtPosition(transform.forward * 10, _col.point);
						CheckForScoring(_col.gameObject);
				} else if (_col.transform.tag == "Speakers") {
						ObjectID objectId = _col.transform.GetComponent<ObjectID>();
						if (_col.gameObject.GetComponent<Rigidbody>() == null) {
								SetRigidBodyAndDrag(_col.gameObject, 0f);
						}if (objectId.mg_Particle != null) {
						    objectId.mg_Particle.SetActive(true);
						}
						
						_col.gameObject.GetComponent<Rigidbody>().AddForceAtPosition(transform.forward * 10, _col.point);
						CheckForScoring(_col.gameObject);
				} else if (_col.transform.tag == "Pot") {
						ObjectID objectId = _col.transform.GetComponent<ObjectID>();
						if (_col.gameObject.GetComponent<Rigidbody>() == null) {
								SetRigidBodyAndDrag(_col.gameObject, 0f);
						}if (objectId.mg_Particle != null) {
						    objectId.mg_Particle.SetActive(true);
						}
						_col.gameObject.GetComponent<Rigidbody>().AddForceAtPosition(transform.forward * 10, _col.point);
						CheckForScoring(_col.gameObject);
				} else if (_col.transform.tag == "Vessels") {
						ObjectID objectId = _col.transform.GetComponent<ObjectID>();
						if (_col.gameObject.GetComponent<Rigidbody>() == null) {
								SetRigidBodyAndDrag(_col.gameObject, 0f);
						}
						if (objectId.mg_Particle != null) {
						    objectId.mg_Particle.SetActive(true);
						}
						
						_col.gameObject.GetComponent<Rigidbody>().AddForceAtPosition(transform.forward * 10, _col.point);
						CheckForScoring(_col.gameObject);
				} else if (_col.transform.tag == "Cups") {
						ObjectID objectId = _col.transform.GetComponent<ObjectID>();
						if (_col.gameObject.GetComponent<Rigidbody>() == null) {
								SetRigidBodyAndDrag(_col.gameObject, 0f);
						}if (objectId.mg_Particle != null) {
						    objectId.mg_Particle.SetActive(true);
						}
						
						_col.gameObject.GetComponent<Rigidbody>().AddForceAtPosition(transform.forward * 10, _col.point);
						CheckForScoring(_col.gameObject);
				} else if (_col.transform.tag == "Plates") {
						ObjectID objectId = _col.transform.GetComponent<ObjectID>();
						if (_col.gameObject.GetComponent<Rigidbody>() == null) {
								SetRigidBodyAndDrag(_col.gameObject, 0f);
						}if (objectId.mg_Particle != null) {
						    objectId.mg_Particle.SetActive(true);
						}
						
						_col.gameObject.GetComponent<Rigidbody>().AddForceAtPosition(transform.forward * 10, _col.point);
						CheckForScoring(_col.gameObject);
				} else if (_col.transform.tag == "Bottles") {
						ObjectID objectId = _col.transform.GetComponent<ObjectID>();
						if (_col.gameObject.GetComponent<Rigidbody>() == null) {
								SetRigidBodyAndDrag(_col.gameObject, 0f);
						}if (objectId.mg_Particle != null) {
						    objectId.mg_Particle.SetActive(true);
						}
						
						_col.gameObject.GetComponent<Rigidbody>().AddForceAtPosition(transform.forward * 10, _col.point);
						CheckForScoring(_col.gameObject);
				}
		}

		// Handles controller trigger functionality of animating cat
		private void OnTriggerEnter(Collider _col)
		{
				// Cleared on every enter so a target left over from an earlier pole, washing
				// machine or swing is not reused. Only those three branches set it again.
				_WaitingTimeEnableObjectID = null;
				if (_col.gameObject.tag == "FoodTrigger") {
						_FoodTrigger = _col;
						// In dog chase levels the food is eaten at once through the UI handler
						// instead of showing a button. Any iTween component on the cat is
						// destroyed, which stops its tween.
						if (!StaticVariables._bIsDogChaseLevel) {
								UIHandler.Instance.onEnableEatBtn ();
						} else {
								UIHandler.Instance.OnEatFoodClick ();
								if (GetComponent<iTween> ()) {
										Destroy (GetComponent<iTween> ());
								}
						}
				} else if (_col.gameObject.tag == "PoleTrigger" && !StaticVariables._bIsDogChaseLevel) {
						_FoodTrigger = _col;
						// The pole's ObjectID sits on the trigger's parent, while the washing
						// machine and swing read it from the trigger object itself.
						_WaitingTimeEnableObjectID = _FoodTrigger.transform.parent.gameObject.GetComponent<ObjectID>();
						UIHandler.Instance.onEnableScratchPoleBtn (_WaitingTimeEnableObjectID);
				} else if (_col.gameObject.tag == "WashingMachine" && !StaticVariables._bIsDogChaseLevel) {
						_FoodTrigger = _col;
						_WaitingTimeEnableObjectID = _FoodTrigger.gameObject.GetComponent<ObjectID>();
						UIHandler.Instance.onEnableWashingMachineBtn (_WaitingTimeEnableObjectID);
				} else if (_col.gameObject.tag == "ObjectFallTrigger") {
						// Destroying the trigger collider keeps it from firing again. Unity defers
						// the destruction to the end of the frame, so _col.transform can still be
						// read on the next line.
						Destroy (_col);
						OnPushTrayDown (_col.transform.parent.gameObject);
				} else if (_col.gameObject.tag == "Doors" && !StaticVariables._bIsDogChaseLevel) {
						_DoorColliderObj = _col;
						UIHandler.Instance.onEnableOpenDoor();
				} else if (_col.gameObject.tag == "CupBoards" && !StaticVariables._bIsDogChaseLevel) {
						_FoodTrigger = _col;
						UIHandler.Instance.onEnableOpenCupboardBtn();
				} else if (_col.gameObject.tag == "Fridge" && !StaticVariables._bIsDogChaseLevel) {
						_FoodTrigger = _col;
						UIHandler.Instance.onEnableFridgeBtn();
				} else if (_col.gameObject.tag == "SwimmingPool" && !StaticVariables._bIsDogChaseLevel) {
						_FoodTrigger = _col;
						UIHandler.Instance.onEnableSwimmingBtn();
				} else if (_col.gameObject.tag == "BathTub" && !StaticVariables._bIsDogChaseLevel) {
						_FoodTrigger = _col;
						UIHandler.Instance.onEnableBathCatBtn ();
				} else if (_col.gameObject.tag == "Coin") {
						// Each coin adds 10 to the stored coin total and 1 to the coin achievement
						// counter; for example, a total of 40 becomes 50.
						int coinCount = PlayerPrefs.GetInt(StaticVariables._sTotalCoins) + 10;
						PlayerPrefs.SetInt(StaticVariables._sTotalCoins, coinCount);
						LevelManager.Instance.ShowCoinParticle(_col.transform.position);
						LevelData.Instance.OnCollectCoins();
						if (MapHandler.Instance) {
								MapHandler.Instance.CheckForDestroyedObjects(_col.gameObject);
						}
						// The collider goes at once so the coin cannot be collected twice, and the
						// object follows 0.1 s later.
						Destroy(_col);
						Destroy(_col.gameObject, 0.1f);	// Ditto Destroy works but still other laser eyes detect the object as gameobject is non active and return null
						
						// Play coin sound
						if (SoundManager.Instance) {
								SoundManager.Instance.OnCollectCoinsSound();
						}
						
						//Achievements code (coin for gallery cat)
						coinCount = PlayerPrefs.GetInt("Cat_CoinsAchievements") + 1;
						PlayerPrefs.SetInt("Cat_CoinsAchievements", coinCount);
						if (AchivementHandler.Instance) {
								AchivementHandler.Instance.Collect500Coins();
						}
				} else if (_col.gameObject.tag == "RotateSwing" && !StaticVariables._bIsDogChaseLevel) {
						_FoodTrigger = _col;
						_WaitingTimeEnableObjectID = _FoodTrigger.gameObject.GetComponent<ObjectID>();
						UIHandler.Instance.onEnableCatRotationBtn (_WaitingTimeEnableObjectID);
				}
		}

		// Handles controller trigger exit effect
		private void OnTriggerExit(Collider _col)
		{
				// Cleared on leaving any trigger, even one that never set it.
				_WaitingTimeEnableObjectID = null;
				// Each exit hides the matching UI button. For door, food, pole, washing machine,
				// cupboard and fridge it also clears the stored collider.
				if (_col.gameObject.tag == "Doors") {
						_DoorColliderObj = null;
						UIHandler.Instance.OnDisableOpenDoor();
				} else if (_col.gameObject.tag == "FoodTrigger") {
						_FoodTrigger = null;
						UIHandler.Instance.OnDisableEatBtn ();
				} else if (_col.gameObject.tag == "PoleTrigger") {
						_FoodTrigger = null;
						UIHandler.Instance.OnDisableScratchPoleBtn ();
				} else if (_col.gameObject.tag == "WashingMachine") {
						_FoodTrigger = null;
						UIHandler.Instance.OnDisableWashingMachineBtn ();
				} else if (_col.gameObject.tag == "CupBoards") {
						_FoodTrigger = null;
						UIHandler.Instance.OnDisableOpenCupboardBtn ();
				} else if (_col.gameObject.tag == "Fridge") {
						_FoodTrigger = null;
						UIHandler.Instance.OnDisableFridgeBtn ();
				} else if (_col.gameObject.tag == "SwimmingPool") {
						_FoodTrigger = _col;
						UIHandler.Instance.OnDisableSwimming();
				} else if (_col.gameObject.tag == "BathTub") {
						_FoodTrigger = _col;
						UIHandler.Instance.OnDisableBathCatBtn ();
				} else if (_col.gameObject.tag == "RotateSwing") {
						_FoodTrigger = _col;
						UIHandler.Instance.OnDisableCatRotation();
				}
		}

		// Sets force and add to the collider objects and enables the object - sets collider and force field of logic objects
		private void SetMassAndAddColliderForObject(GameObject _obj, float mass = 1){
				
				// Adds a Rigidbody only when none exists. The mass defaults to 1 unless the caller
				// passes a type-based value.
				if (_obj.GetComponent<Rigidbody> () == null) {
						_obj.AddComponent<Rigidbody> ();
				}
				Rigidbody rigidBody = _obj.GetComponent<Rigidbody> ();
				rigidBody.mass = mass;
				// The object must already carry a Collider. Enabling it turns on collisions for
				// props whose collider started off.
				_obj.GetComponent<Collider> ().enabled = true;
		}
		
		// Check and set the score based on object collided
		private void CheckForScoring(GameObject _obj){
				ObjectID objID = _obj.GetComponent<ObjectID>();
				// mb_IsCollided makes scoring one-shot per object: the first hit plays the sound
				// and scores, and later hits only push.
				if (!objID.mb_IsCollided) {
						objID.mb_IsCollided = true;

						if (SoundManager.Instance) {
								SoundManager.Instance.OnHitSound();
						}
						// If the object is not of Grp_90 then do all the counters add and data record
						int _score = objID.getScoreForObjectType ();
						// A zero score still marks the object and plays the hit sound, but it
						// skips the UI, level score, map check and hit counter.
						if (_score != 0) {
								UIHandler.Instance.OnScoreIncrement (_score, string.Empty);
								LevelData.Instance.OnScoreIncrement (_score);

								if (MapHandler.Instance) {
										MapHandler.Instance.CheckForDestroyedObjects (_obj);
								}
								
								LevelData.Instance.OnHitObjects (objID.mObjectType);
						}
				}
		}
		#endregion

		// Mass setting of collider objects based on objects type
		private void SetRigidBodyAndDrag(GameObject _obj, float drag = 0.1f){
				ObjectID objID = _obj.GetComponent<ObjectID>();
				if (objID == null) {
						Debug.Log (_obj.name);
				}
				// The mass comes from the object's type through ObjectID; this line needs objID to
				// be present.
				float fMass = objID.getMassBasedOnObjectType();
				// When ObjectID lists children, each child gets its own body, mass and drag
				// instead of the object itself. Otherwise the object gets the body.
				if (objID._childrenObjects != null && objID._childrenObjects.Length > 0) {
						foreach (GameObject obj in objID._childrenObjects) {
								SetMassAndAddColliderForObject (obj, fMass);
								obj.GetComponent<Rigidbody>().drag = drag;
						}
				} else {
						SetMassAndAddColliderForObject (_obj, fMass);
						_obj.GetComponent<Rigidbody>().drag = drag;
				}
		}

		// On time up - set all the spcial animation to idle state and enable the user to move
		// Update is called once per frame
		void Update ()
		{
				// Runs only while a timed action is active, meaning control is disabled and
				// mf_timer is positive. If control is disabled with mf_timer at 0, nothing here
				// happens.
				if (!CatController.Instance.mb_IsCharacterControlEnabled && mf_timer > 0) {
						mf_timer -= Time.deltaTime;
						mf_ScoreValTimer += Time.deltaTime;
						// A bonus fires each time the accumulator passes 1 s. Resetting it to zero
						// drops the overshoot, so a 10 s action gives about nine bonuses, roughly
						// 45 points.
						if (mf_ScoreValTimer > 1f) {
								mf_ScoreValTimer = 0f;
								UIHandler.Instance.OnScoreIncrement(5, string.Empty);
								LevelData.Instance.OnScoreIncrement(5);
						}
						// End order: clamp both timers, return control, reset the camera, award
						// the action (which may unparent and move the cat), then turn off swipe
						// control, restore TCK input and show the shadow.
						if (mf_timer <= 0) {
								mf_timer = 0;
								mf_ScoreValTimer = 0;
								CatController.Instance.mb_IsCharacterControlEnabled = true;
								if (CameraRotationHandler.Instance) {
										CameraRotationHandler.Instance.ResetToOriginalPos ();
								}

								// Set variables to continue
								OnAnimationCompleteSetLevelData ();

								// Turns off the swipe control that OnScratchPole enabled; the
								// other actions had already disabled it.
								GetComponent<CatTouchSwipeControl>().enabled = false;
								UIHandler.Instance.EnableTCKInput();
								UIHandler.Instance.DisableInGameInstruction ();

								if (_ShadowObj) {
										_ShadowObj.SetActive (true);
								}
						}
				}
		}

		// Sets all the level data or the mission task - eating, scratch pole, washing machine and swimming,
		private void OnAnimationCompleteSetLevelData(){
				if (SoundManager.Instance) {
						SoundManager.Instance.StopLoopClip();
				}
				// The case is chosen by StaticVariables.mCatAnimationType. Scores are Eat 100,
				// scratch pole 125, washing machine 175, swimming 150, wheel 250 and fridge 120.
				switch (StaticVariables.mCatAnimationType) {
						case e_CAT_ANIMATION_TYPE.Eat:
								LevelData.Instance.OnEatFinish ();
								LevelData.Instance.OnScoreIncrement (100);
								UIHandler.Instance.OnScoreIncrement (100, "Food");
								break;
						case e_CAT_ANIMATION_TYPE.ScratchPoleStand:
						case e_CAT_ANIMATION_TYPE.ScratchPole:
								LevelData.Instance.OnScratchPoleFinish ();
								LevelData.Instance.OnScoreIncrement(125);
								UIHandler.Instance.OnScoreIncrement(125, "Scratch Pole");
								// Moves the cat to the pole's second child, stored by
								// OnScratchPole.
								CatController.Instance.CatControllerResetPosition(_catResetPos);
								break;
						case e_CAT_ANIMATION_TYPE.Sit:
								// Sit is also used by the bath, which never sets
								// GAME_STATE_OBJFALL, so only the washing machine run, which does
								// set it, scores here.
								if (StaticVariables.mGameState == e_GAME_STATE.GAME_STATE_OBJFALL) {
										StaticVariables.mGameState = e_GAME_STATE.GamePlay;
										// Unparenting before the reset detaches the cat from the
										// drum, so later movement is no longer relative to it.
										transform.parent = null;
										CatController.Instance.CatControllerResetPosition (_catResetPos);

										LevelData.Instance.OnScoreIncrement (175);
										UIHandler.Instance.OnScoreIncrement (175, "Washing Machine");
										LevelData.Instance.OnWashingMachineFinish ();
								}
								break;
						case e_CAT_ANIMATION_TYPE.CATANIM_SWIM_TYPE:
								StaticVariables.mGameState = e_GAME_STATE.GamePlay;
								// Detaches the cat from the moving pool child it was parented to
								// in OnSwimming.
								transform.parent = null;
								CatController.Instance.CatControllerResetPosition(_catResetPos);
								
								LevelData.Instance.OnScoreIncrement(150);
								UIHandler.Instance.OnScoreIncrement(150, "Swimming Pool");
								LevelData.Instance.OnSwimmingFinish();

								// Swimmer achievement count incrementing
								if (AchivementHandler.Instance) {
										AchivementHandler.Instance.SwimOnce();
								}
								break;
						case e_CAT_ANIMATION_TYPE.CATANIM_WSING_TYPE:
								StaticVariables.mGameState = e_GAME_STATE.GamePlay;
								// Detaches the cat from the wheel child it was parented to in
								// OnRotateCat, then restores GamePlay state set to
								// GAME_STATE_OBJFALL there.
								transform.parent = null;
								CatController.Instance.CatControllerResetPosition(_catResetPos);
								
								LevelData.Instance.OnScoreIncrement(250);
								UIHandler.Instance.OnScoreIncrement(250, "Rotating Wheel");
								LevelData.Instance.OnRotatingWheel();

								//Achievements code (gallery cat)
								int wheelRideCount = PlayerPrefs.GetInt("Cat_WheelAchievements") + 1;
								PlayerPrefs.SetInt("Cat_WheelAchievements", wheelRideCount);
								if (AchivementHandler.Instance) {
										AchivementHandler.Instance.RotatingWheel();
								}
								break;
						// The fridge case does not reset the position, so the cat stays where
						// OnFridgeOpen placed it.
						case e_CAT_ANIMATION_TYPE.CATANIM_FRIDGE_TYPE:
								Debug.Log("FRIDGE OPEN");
								StaticVariables.mGameState = e_GAME_STATE.GamePlay;
								transform.parent = null;
								
								LevelData.Instance.OnScoreIncrement(120);
								UIHandler.Instance.OnScoreIncrement(120, "Open Fridge");
								LevelData.Instance.OnOpenFridge();
								break;
				}
				Debug.Log("Change to idle");
				// These last steps run for every type, including ones with no case, such as Idle.
				_WaitingTimeEnableObjectID = null;
				CatAnimationController.Instance.ChangeAnimationForCat (e_CAT_ANIMATION_TYPE.Idle);
		}

		// Eat object and score updation, behaviour, particle and animation
		public void OnFoodEat(){
				// Needs _FoodTrigger set, which means the cat is inside a food trigger. Destroying
				// the collider keeps this bowl from being offered again.
				GameObject bowl = _FoodTrigger.transform.parent.gameObject;
				Destroy(_FoodTrigger);
				
				mf_timer = _fFoodEatTime;
				CatController.Instance.mb_IsCharacterControlEnabled = false;

				if (MapHandler.Instance) {
						MapHandler.Instance.CheckForDestroyedObjects(bowl);
				}
				
				ObjectID objectID = bowl.GetComponent<ObjectID>();
				// Child order in the bowl's ObjectID: [0] is the cat pose and [1] is the food that
				// shrinks.
				GameObject catPosObject = objectID._childrenObjects[0];
				GameObject foodObject = objectID._childrenObjects[1];
				
				transform.position = catPosObject.transform.position;
				transform.rotation = catPosObject.transform.rotation;
				CatAnimationController.Instance.ChangeAnimationForCat(e_CAT_ANIMATION_TYPE.Eat);
				// The food scales linearly to zero over the same 10 s as the timer, so it is gone
				// exactly when eating ends.
				iTween.ScaleTo(foodObject, iTween.Hash("scale", Vector3.zero, "time", _fFoodEatTime, "easetype", iTween.EaseType.linear));
				if (CameraRotationHandler.Instance){
						CameraRotationHandler.Instance.SetEatRotation();
				}

				// Eat play sound
				if (SoundManager.Instance) {
						SoundManager.Instance.PlayLoopEffect(e_LEVELSTATE.Eat_Food);
				}
		}

		// Scratch pole object and score updation, behaviour, and animation
		public void OnScratchPole(){
				// Unlike food, the pole's trigger collider is not destroyed, so the pole can be
				// used again.
				GameObject scratchPole = _FoodTrigger.transform.parent.gameObject;
				
				mf_timer = _fScratchPoleTime;
				CatController.Instance.mb_IsCharacterControlEnabled = false;

				if (MapHandler.Instance) {
						MapHandler.Instance.CheckForDestroyedObjects(scratchPole);
				}

				ObjectID objectID = scratchPole.GetComponent<ObjectID>();
				GameObject catPosObject = objectID._childrenObjects[0];
				// The pole's second child is where the cat is put back after scratching.
				_catResetPos = objectID._childrenObjects[1].transform;
				
				transform.position = catPosObject.transform.position;
				transform.rotation = catPosObject.transform.rotation;
				CatAnimationController.Instance.ChangeAnimationForCat (e_CAT_ANIMATION_TYPE.ScratchPole);
				if (CameraRotationHandler.Instance){
						CameraRotationHandler.Instance.SetScratchPoleRotation();
				}
				// Swipe control is enabled only for scratching; Update disables it again when the
				// timer ends.
				GetComponent<CatTouchSwipeControl>().enabled = true;
				// Needs _WaitingTimeEnableObjectID set by the pole trigger. Entering or leaving
				// any trigger before this call clears it to null.
				_WaitingTimeEnableObjectID.EnableWaitingTimer();
		}

		// Washing machine object and score updation, behaviour, particle and animation (call landry)
		public void OnWashingMachine(){
				// Child order for the washing machine: [0] cat pose, [1] lid as the camera target,
				// [2] drum, [3] reset pose, [4] door.
				GameObject washingMachine = _FoodTrigger.gameObject;
				mf_timer = _fWashingMachineTime;
				CatController.Instance.mb_IsCharacterControlEnabled = false;
				if(_ShadowObj) {
						_ShadowObj.SetActive(false);
				}

				if (MapHandler.Instance && washingMachine.transform.parent) {
						MapHandler.Instance.CheckForDestroyedObjects(washingMachine.transform.parent.gameObject);
				}
				
				ObjectID objectID = washingMachine.GetComponent<ObjectID>();
				GameObject catPosObject = objectID._childrenObjects[0];
				GameObject drumObject = objectID._childrenObjects[2];
				// This state is what lets the Sit case in OnAnimationCompleteSetLevelData award
				// the washing machine score.
				StaticVariables.mGameState = e_GAME_STATE.GAME_STATE_OBJFALL;
				_catResetPos = objectID._childrenObjects[3].transform;
				
				// Parenting to the drum makes the cat turn with the drum's RotateBy tween.
				transform.parent = drumObject.transform;
				transform.position = catPosObject.transform.position;
				transform.rotation = catPosObject.transform.rotation;
				CatAnimationController.Instance.ChangeAnimationForCat (e_CAT_ANIMATION_TYPE.Sit); // Sitting animation
				GameObject lidObject = objectID._childrenObjects[1];
				if (CameraRotationHandler.Instance){
						CameraRotationHandler.Instance.SetWashingMachineRotation(lidObject.transform);
				}
				GetComponent<CatTouchSwipeControl>().enabled = false;
				iTween.RotateBy(drumObject, iTween.Hash("amount", new Vector3(0,0,5), "time", _fWashingMachineTime, "easetype", iTween.EaseType.easeInOutExpo));
				// The door swings to its zero local rotation over 1 s at the start. The next
				// tween, delayed by the full 10 s, turns it back to -55 on local y as the cycle
				// ends.
				iTween.RotateTo(objectID._childrenObjects[4], iTween.Hash("rotation", Vector3.zero, "time", 1, "easetype", iTween.EaseType.linear, "islocal", true));
				iTween.RotateTo(objectID._childrenObjects[4], iTween.Hash("rotation", new Vector3(0, -55, 0), "time", 1, "easetype", iTween.EaseType.linear, "islocal", true, "delay", _fWashingMachineTime));
				
				// Water sound
				if (SoundManager.Instance) {
						SoundManager.Instance.PlayLoopEffect(e_LEVELSTATE.WashingMachine);
				}

				_WaitingTimeEnableObjectID.EnableWaitingTimer();
		}

		// Cupboard open objects and score updation, behaviour, and animation 
		public void OnOpenCupboard(){
				// Sets no timer and leaves control enabled, so Update never finishes this action.
				// The two doors just turn 90 and -90 on local y over 1 s.
				GameObject cubBoard = _FoodTrigger.gameObject;
				Destroy(_FoodTrigger);
				ObjectID objectID = cubBoard.GetComponent<ObjectID>();
				GameObject cubDoor1 = objectID._childrenObjects[0];
				GameObject cubDoor2 = objectID._childrenObjects[1];
				
				CatAnimationController.Instance.ChangeAnimationForCat(e_CAT_ANIMATION_TYPE.CATANIM_FRIDGE_TYPE);
				GetComponent<CatTouchSwipeControl>().enabled = false;
				iTween.RotateTo(cubDoor1, iTween.Hash("rotation",new Vector3(0,90,0), "time", 1, "easetype", iTween.EaseType.linear, "islocal",true));
				iTween.RotateTo(cubDoor2, iTween.Hash("rotation",new Vector3(0,-90,0), "time", 1, "easetype", iTween.EaseType.linear, "islocal",true));
		}

		// Fridge open and veggie falling object and score updation, behaviour, and animation
		// To be resumed on Fridge open animation
		public void OnFridgeOpen(){
				// 2.5 s matches the door tween's 0.5 s delay plus 2 s duration, so control returns
				// just as the door finishes opening.
				mf_timer = 2.5f;
				GameObject fridge = _FoodTrigger.gameObject;
				Destroy(_FoodTrigger);

				CatController.Instance.mb_IsCharacterControlEnabled = false;
				ObjectID objectID = fridge.GetComponent<ObjectID>();
				// Child order for the fridge: [0] door that rotates, [1] door used as the camera
				// target, [2] cat pose.
				GameObject fridgeDoor = objectID._childrenObjects[0];
				GameObject fridgeDoor2 = objectID._childrenObjects[1];
				GameObject fridgeObject = objectID._childrenObjects[2];
				
				transform.position = fridgeObject.transform.position;
				transform.rotation = fridgeObject.transform.rotation;
				if (CameraRotationHandler.Instance){
						CameraRotationHandler.Instance.SetWashingMachineRotation(fridgeDoor2.transform);
				}
				CatAnimationController.Instance.ChangeAnimationForCat(e_CAT_ANIMATION_TYPE.CATANIM_FRIDGE_TYPE);
				GetComponent<CatTouchSwipeControl>().enabled = false;
				iTween.RotateTo(fridgeDoor, iTween.Hash("rotation",new Vector3(0,-90,0), "time", 2, "easetype", iTween.EaseType.linear, "delay", 0.5f, "islocal",true)); 	// Original was 0, but door starts to open immediately before catsits to' look' at the fridge open sequence
		}

		// Bath taking and unwanted dog remove object and score updation, behaviour, and animation 
		public void OnCatBath(){
				GameObject catBath = _FoodTrigger.gameObject;
				Destroy(_FoodTrigger);
				
				mf_timer = _fCatBathTime;
				CatController.Instance.mb_IsCharacterControlEnabled = false;
				ObjectID objectID = catBath.GetComponent<ObjectID>();
				// Child order for the bath: [0] bath object, which scales up to one, [1] cat pose,
				// [2] camera target, [3] water effect.
				GameObject catBathObject = objectID._childrenObjects[0];
				GameObject catPosObject = objectID._childrenObjects[1];
				GameObject cameraRotate = objectID._childrenObjects[2];
				transform.position = catPosObject.transform.position;
				transform.rotation = catPosObject.transform.rotation;
				CatAnimationController.Instance.ChangeAnimationForCat (e_CAT_ANIMATION_TYPE.Sit);	// Sitting animation
				if (CameraRotationHandler.Instance){
						CameraRotationHandler.Instance.SetCatBathRotation(cameraRotate.transform);
				}
				GetComponent<CatTouchSwipeControl>().enabled = false;
				iTween.ScaleTo(catBathObject, iTween.Hash("scale", Vector3.one, "time", _fCatBathTime, "easetype", iTween.EaseType.easeOutExpo));
				objectID._childrenObjects[3].SetActive(true);
				// The water effect is destroyed after the same 5 s as the timer.
				StartCoroutine(StopWaterAfterDelay(objectID._childrenObjects[3], _fCatBathTime));
		}

		// Swimming on pool and score updation, behaviour, particle and animation 
		public void OnSwimming(){
				GameObject swimmingPool = _FoodTrigger.gameObject;
				// Destroying the trigger collider means the pool can be used only once.
				Destroy(_FoodTrigger);
				
				mf_timer = _fSwimmingTime;
				CatController.Instance.mb_IsCharacterControlEnabled = false;
				ObjectID objectID = swimmingPool.GetComponent<ObjectID>();
				GameObject catPosObject = objectID._childrenObjects[0];
				_catResetPos = objectID._childrenObjects[1].transform;
				// The variable now points to child [2], so hoMove, parenting and the map check all
				// use that child rather than the trigger object.
				swimmingPool = objectID._childrenObjects[2];
				transform.parent = swimmingPool.transform;
				transform.position = catPosObject.transform.position;
				transform.rotation = catPosObject.transform.rotation;
				CatAnimationController.Instance.ChangeAnimationForCat (e_CAT_ANIMATION_TYPE.CATANIM_SWIM_TYPE);
				// The cat is parented to this child, so when hoMove moves the child, the cat moves
				// with it.
				swimmingPool.GetComponent<hoMove>().enabled = true;
				if (CameraRotationHandler.Instance){
						CameraRotationHandler.Instance.SetSwimmingRotation();
				}

				//Swimming and water sound
				if(SoundManager.Instance){
						SoundManager.Instance.PlayLoopEffect(e_LEVELSTATE.SwimmingPool);
				}
				if (MapHandler.Instance) {
						MapHandler.Instance.CheckForDestroyedObjects(swimmingPool);
				}
		}

		// Rotating object and score updation, behaviour, particle and animation 
		public void OnRotateCat(){
				// The swing's trigger is not destroyed. Child order: [0] cat pose, [1] reset pose,
				// [2] camera target, [3] the object the cat is parented to.
				GameObject RotatingWheel = _FoodTrigger.gameObject;
				
				mf_timer = _fRotateCatTime;
				CatController.Instance.mb_IsCharacterControlEnabled = false;

				if(_ShadowObj) {
						_ShadowObj.SetActive(false);
				}
				
				ObjectID objectID = RotatingWheel.GetComponent<ObjectID>();
				GameObject catPosObject = objectID._childrenObjects[0];
				_catResetPos = objectID._childrenObjects[1].transform;
				GameObject wheelObject = objectID._childrenObjects[2];
				GameObject cameraRotate1 = objectID._childrenObjects[3];
				// The same state as the washing machine. The wheel completion case does not test
				// it, but it does set GamePlay back.
				StaticVariables.mGameState = e_GAME_STATE.GAME_STATE_OBJFALL;
				transform.parent = cameraRotate1.transform;
				transform.position = catPosObject.transform.position;
				transform.rotation = catPosObject.transform.rotation;
				CatAnimationController.Instance.ChangeAnimationForCat (e_CAT_ANIMATION_TYPE.CATANIM_WSING_TYPE);
				if (CameraRotationHandler.Instance){
						CameraRotationHandler.Instance.SetWashingMachineRotation(wheelObject.transform);
				}
				GetComponent<CatTouchSwipeControl>().enabled = false;
				
				if (MapHandler.Instance) {
						MapHandler.Instance.CheckForDestroyedObjects(RotatingWheel);
				}
				// Needs _WaitingTimeEnableObjectID set by the RotateSwing trigger the cat is still
				// inside.
				_WaitingTimeEnableObjectID.EnableWaitingTimer();
		}

		// Co-routine to stop the bath animation
		IEnumerator StopWaterAfterDelay(GameObject _particle, float delayTime){
				// WaitForSeconds uses scaled time, so pausing the time scale also delays the
				// removal.
				yield return new WaitForSeconds(delayTime);
				Destroy(_particle);
		}

		// Code to push the tray down at attack tray[lazer pointer level] level
		private void OnPushTrayDown(GameObject trayParent){
				// With 7 s: pushes at 1.05, 2.10, 3.15, 4.20 and 5.25 s, the final shove at 6.3 s,
				// and control returns at 7 s.
				mf_timer = _fAttackTrayTime;
				CatController.Instance.mb_IsCharacterControlEnabled = false;

				ObjectID objectID = trayParent.GetComponent<ObjectID>();
				GameObject catPosObject = objectID._childrenObjects[0];
				
				transform.position = catPosObject.transform.position;
				transform.rotation = catPosObject.transform.rotation;
				CatAnimationController.Instance.ChangeAnimationForCat(e_CAT_ANIMATION_TYPE.CATANIM_FRIDGE_TYPE);	// Sit or lie down
				if (CameraRotationHandler.Instance){
						CameraRotationHandler.Instance.SetAttackPosition();
				}
				_iPushTrayInvokeCount = 0;
				// The first call waits one interval as well, so there is no push at time zero.
				InvokeRepeating("pushTrayEffect", _fAttackTrayTime*0.15f, _fAttackTrayTime*0.15f);
				Invoke("pushTrayAfterDelay", _fAttackTrayTime*0.9f);
				// Stored in the same frame as the scheduling, before any scheduled push runs.
				_CollidedObj = trayParent;
		}

		// Tray push effect
		private void pushTrayAfterDelay(){
				// Tray fall down with velocity
				ObjectID objectID = _CollidedObj.GetComponent<ObjectID>();
				if(_CollidedObj.GetComponent<Rigidbody>() == null){
						_CollidedObj.AddComponent<Rigidbody>();
				}
				// Vector3.left * -1000 gives (1000, 0, 0), a force along world +x applied at child
				// [1] rather than at the centre of mass, which also adds torque.
				_CollidedObj.GetComponent<Rigidbody>().AddForceAtPosition(Vector3.left*-1000,objectID._childrenObjects[1].transform.position);
		}

		// This to add push force to tray
		private void pushTrayEffect(){
				_iPushTrayInvokeCount++;
				// Tray fall down with velocity
				ObjectID objectID = _CollidedObj.GetComponent<ObjectID>();
				if(_CollidedObj.GetComponent<Rigidbody>() == null){
						_CollidedObj.AddComponent<Rigidbody>();
						// Mass 10 is set only when this method creates the body.
						// pushTrayAfterDelay adds a default-mass body only if none exists by then.
						_CollidedObj.GetComponent<Rigidbody>().mass = 10;
				}
				// Each call applies (500, 0, 0) at child [1]; five calls come before the final
				// 1000 shove.
				_CollidedObj.GetComponent<Rigidbody> ().AddForceAtPosition (Vector3.left * -500, objectID._childrenObjects [1].transform.position);
				// Stops after the fifth call. OnPushTrayDown resets the count, so each tray gets
				// five pushes.
				if (_iPushTrayInvokeCount == 5) {
						CancelInvoke("pushTrayEffect");
				}
		}

		// Open Door
		public void OnOpenDoor(){
				if (_DoorColliderObj) {
						// Turns the door collider's first child to 45 on local y over 1 s.
						iTween.RotateTo (_DoorColliderObj.transform.GetChild(0).gameObject, iTween.Hash ("y", 45, "islocal", true, "time", 1f, "easetype", iTween.EaseType.linear));
				}
				if (_DoorColliderObj) {
						// Removing the collider stops the door trigger. Clearing the field
						// afterwards means a repeat call only plays the sound.
						Destroy (_DoorColliderObj);
				}

				if (SoundManager.Instance) {
						SoundManager.Instance.OnDoorOpenSound();
				}
				_DoorColliderObj = null;
		}
}
