/*
 * Runs the gameplay screen's HUD and popups for one level: it counts down the level timer, shows
 * the context action buttons, animates score popups and a pulsing red overlay, and ends the level
 * as complete or failed. Every button reports a string name to OnButtonClick, which picks a
 * handler from the shared StaticVariables.mGameState. Most handlers first set the state to None
 * and then run the real work later through Invoke with a method-name string, so renaming any of
 * those private methods silently breaks the call. On completion it works out coins and stars,
 * keeps the best results and unlocked levels in PlayerPrefs, and submits a leaderboard score. The
 * other game scripts reach it through the static Instance.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class UIHandler : MonoBehaviour
{
    /// <summary>
    /// Singleton reference that Awake assigns, OnEnable restores when it is empty, and OnDisable
    /// clears.
    /// </summary>
    public static UIHandler Instance;

	[Header("Game Play :")]
	public Text text_TimeForLevels;
	public Text text_ScoreForLevels;
	public GameObject _gPauseBtn;
	
	public GameObject _gPlayArea;
	public GameObject _gMiniMap;
	public GameObject _gTCKInput;

	
	
	public GameObject btn_OpenDoor;
	public GameObject btn_EatFood;
	public GameObject btn_ScratchPole;
	public GameObject btn_WashingMachine;
	public GameObject btn_OpenCupboard;
	public GameObject btn_BathCat;
	public GameObject btn_FridgeOpen;
	public GameObject btn_Swimming;
	public GameObject btn_RotateCat;
	
	public GameObject _gScoreText;
	public Transform _tParentForScoreAnimation;
	public GameObject _InGameIns; 
	public GameObject _MissionText; 

	public Image _BloodFade;
	/// <summary>
	/// Set from outside through ChangeFadeState; while true, Update pulses the overlay alpha and
	/// plays the dog sound about once a second.
	/// </summary>
	private bool _bIsBloodFadeEnable = false;

	/// <summary>
	/// Running total of points awarded by OnScoreIncrement; ShowLevelComplete turns it into coins
	/// and, on dog chase levels, into stars.
	/// </summary>
	private int scoreForLevels = 0;	    
	/// <summary>
	/// Working copy of the overlay colour, because only the copy's alpha is changed before it is
	/// written back to _BloodFade.
	/// </summary>
	private Color _colBloodFade;		
	/// <summary>
	/// Direction of the alpha pulse: true while the overlay fades in, false while it fades out.
	/// </summary>
	private bool _bIncrementColor = true;
	private float _fDogSoundTimer = 0;
	/// <summary>
	/// Facts shown at random on the pause screen.
	/// </summary>
	string[] _FactsString = {"A group of cats is called a \"clowder\".","A cat’s hearing is better than a dog’s. And a cat can hear high-frequency sounds up to two octaves higher than a human.","A cat can jump up to five times its own height in a single bound.","A cat’s jaw can’t move sideways, so a cat can’t chew large chunks of food."};	
	[Header("Pause UI:")]
	public Text _FactsText;		
	public GameObject _gPauseUI;
	public GameObject _gLevelCompleteUI;
	/// <summary>
	/// Set by CheckForRateSharePopUP on every second ordinary level completion; when set,
	/// OnNextClick shows the share popup instead of loading the next scene.
	/// </summary>
	private bool isShowContentShare = false;

	[Header("Level Failed:")]
	public GameObject _gLevelFailedUI;

	

	[Header("Pop UPs:")]
	public GameObject _gShareContentUI;
	public GameObject _gRateUI;
	public GameObject _gExitGameUI;
	public GameObject _gExitLevelUI;
	/// <summary>
	/// State saved before a popup changes mGameState, so the close or return handlers can restore
	/// it.
	/// </summary>
	private e_GAME_STATE mPrevState;
	public Text _ShareFacts,_ShareCoinText;	    

	[Header("Missions:")]
	public GameObject _gMissionsUI;

	public GameObject _gInstructionsUI;

	/// <summary>
	/// Makes sure the map is set up only once per scene, even if the missions popup is closed more
	/// than once.
	/// </summary>
	private bool isMapSet = false;
	/// <summary>
	/// Makes sure the dog chase opening (cat walks to its food) starts at most once per scene.
	/// </summary>
	private bool isMoveToFood = false; 
	
		
    /// <summary>
    /// Hides the play area, joystick input and minimap right away; they stay hidden until the
    /// missions popup is closed.
    /// </summary>
    void Awake () {
        Instance = this;
        OnDisableGamePlay();
    }

    void OnEnable () {
        if (Instance == null) {
            Instance = this;
        }
    }

    /// <summary>
    /// Clears the singleton so other scripts can see through the static reference that the handler
    /// is inactive.
    /// </summary>
    void OnDisable ()
    {
        if (Instance != null) {
            Instance = null;
        }
    }

	/// <summary>
	/// Asks for a gameplay ad, starts background music, then sets the state to GamePlay, which
	/// ShowMissionsUI immediately changes to Missions so play waits for the player to confirm.
	/// </summary>
	void Start () {      
		ExternalInterfaceHandler.Instance.OnExternalCallFromGame(eBUTTON_CALL_STATE.ShowAds,string.Empty,null,eACHIEVEMENTS_STATE.None,eADS_STATE.GamePlay); 
        //For BGSOund
        if(SoundManager.Instance)
        {
            SoundManager.Instance.SetBGSounds(3,false);
        } 

        StaticVariables.mGameState = e_GAME_STATE.GamePlay;
        StaticVariables.mCurrentScene = e_SCENE_STATE.Gameplay;
        ShowMissionsUI();
        // Copied here rather than in Awake; Start still runs before the first Update reads the
        // copy in UpdateBloodFade.
        _colBloodFade = _BloodFade.color;
	}

    /// <summary>
    /// The timer and overlay only advance in GamePlay or Instruction; a popup, the None state
    /// between a click and its delayed handler, or FeedingCat freezes both.
    /// </summary>
    void Update(){
        
        if (StaticVariables.mGameState != e_GAME_STATE.GamePlay && StaticVariables.mGameState != e_GAME_STATE.Instruction)
			return;			
		UpdateTimeValue();
        UpdateBloodFade();      
        
    }
	/// <summary>
	/// Central click router, called with a button's name. While an instruction is showing, every
	/// click goes to InstructionButtonClick instead. Otherwise the current state decides which
	/// names count, and the state is set to None at once so a second tap during the button
	/// animation falls into the default case and is ignored.
	/// </summary>
	public void OnButtonClick(string _btnName){
		
		if(StaticVariables._IsInstructionAvailable){
			InstructionButtonClick(_btnName);
			return;
		}
		switch(StaticVariables.mGameState){

			case e_GAME_STATE.GamePlay :
				if(_btnName=="OpenDoor"){
					OnOpenDoorClick();
				}else if(_btnName == "Eat"){
					OnEatFoodClick();
				}else if(_btnName == "ScratchPole"){	
					OnScratchPoleClick();
				}else if(_btnName == "WashingMachine"){
					OnWashingMachineClick();
				}
				else if(_btnName == "Open"){
					OnOpenCupboardClick();
				}else if(_btnName == "Bath"){
					OnBathCatClick();
				}else if(_btnName == "OpenFridge"){
					OnFridgeClick();
				}else if(_btnName == "Swim"){
					OnSwimmingClick();
				}else if(_btnName == "Rotate"){
					OnCatRotationClick();
				}else if(_btnName == "Mission"){
					StaticVariables.mGameState=e_GAME_STATE.None;
					// The two Invokes share a delay, so the gameplay UI hides and the missions
					// popup opens in the same frame after the button animation.
					Invoke("OnDisableGamePlay",StaticVariables._fButtonClickAnimationTime);
					Invoke ("ShowMissionsUI",StaticVariables._fButtonClickAnimationTime);
				}
				else if(_btnName == "Pause"){
					StaticVariables.mGameState=e_GAME_STATE.None;
					Invoke("OnDisableGamePlay",StaticVariables._fButtonClickAnimationTime);
					Invoke ("ShowPause",StaticVariables._fButtonClickAnimationTime);
				}else if(_btnName == StaticVariables._backButtonString){
					StaticVariables.mGameState=e_GAME_STATE.None;
					ShowExitLevelPopUp();
				}
				break;
				
			case e_GAME_STATE.Pause :
				// Resume closes the pause popup after one animation time and only reenables
				// gameplay after three, so the popup's exit animation finishes before input comes
				// back.
				if(_btnName=="Resume" || _btnName == StaticVariables._backButtonString ){
					StaticVariables.mGameState=e_GAME_STATE.None;
					Invoke("OnResumeClick",StaticVariables._fButtonClickAnimationTime);
					Invoke("OnEnableGamePlay",StaticVariables._fButtonClickAnimationTime*3f);
				}else if(_btnName == "Retry"){
					StaticVariables.mGameState=e_GAME_STATE.None;
					// Retry loads LoadingScene and leaves _sSceneToLoad as it was.
					Invoke("OnRetryClick",StaticVariables._fButtonClickAnimationTime);
				}else if(_btnName == "Sound"){
					StaticVariables.mGameState=e_GAME_STATE.None;
					Invoke("OnSoundClick",StaticVariables._fButtonClickAnimationTime);
				}else if(_btnName=="MoreGames"){	
					// Saves the current state so OnMoreGamesClick can put it back once the
					// external call is made, leaving the popup usable.
					mPrevState = StaticVariables.mGameState;
					StaticVariables.mGameState=e_GAME_STATE.None;
					Invoke("OnMoreGamesClick",StaticVariables._fButtonClickAnimationTime);
				}else if(_btnName == "Home"){
					StaticVariables.mGameState=e_GAME_STATE.None;
					Invoke("OnHomeClick",StaticVariables._fButtonClickAnimationTime);
				}
				break;
			
			case e_GAME_STATE.LevelComplete  :
				if(_btnName=="Next"){					
					StaticVariables.mGameState=e_GAME_STATE.None;
					Invoke("OnNextClick",StaticVariables._fButtonClickAnimationTime);
				}else if(_btnName == "Retry"){
					StaticVariables.mGameState=e_GAME_STATE.None;
					Invoke("OnRetryClick",StaticVariables._fButtonClickAnimationTime);
				}else if(_btnName == "FBShare"){
					StaticVariables.mGameState=e_GAME_STATE.None;
					Invoke("OnFBShare",StaticVariables._fButtonClickAnimationTime);
				}else if(_btnName == "Like"){					
					StaticVariables.mGameState=e_GAME_STATE.None;
					Invoke("OnFBLike",StaticVariables._fButtonClickAnimationTime);
				}else if(_btnName=="MoreGames"){	
					mPrevState = StaticVariables.mGameState;
					StaticVariables.mGameState=e_GAME_STATE.None;
					Invoke("OnMoreGamesClick",StaticVariables._fButtonClickAnimationTime);
				}else if(_btnName == "Home"){
				StaticVariables.mGameState=e_GAME_STATE.None;
					Invoke("OnHomeClick",StaticVariables._fButtonClickAnimationTime);
				}else if(_btnName == StaticVariables._backButtonString){
					// On the result screens the back button opens the exit-game popup; the saved
					// state is restored when that popup closes.
					mPrevState = StaticVariables.mGameState;
					StaticVariables.mGameState=e_GAME_STATE.None;
					ShowExitGamePopUp();
				}
		   break;

			case e_GAME_STATE.LevelFailed :	
				if(_btnName == "Retry"){
					StaticVariables.mGameState=e_GAME_STATE.None;
					Invoke("OnRetryClick",StaticVariables._fButtonClickAnimationTime);
				}else if(_btnName=="MoreGames"){	
					mPrevState = StaticVariables.mGameState;
					StaticVariables.mGameState=e_GAME_STATE.None;
					Invoke("OnMoreGamesClick",StaticVariables._fButtonClickAnimationTime);
				}else if(_btnName == "Home"){
					StaticVariables.mGameState=e_GAME_STATE.None;
					Invoke("OnHomeClick",StaticVariables._fButtonClickAnimationTime);
				}else if(_btnName == StaticVariables._backButtonString){
					mPrevState = StaticVariables.mGameState;
					StaticVariables.mGameState=e_GAME_STATE.None;
					ShowExitGamePopUp();
				}
			break;

			case e_GAME_STATE.Missions :
				if(_btnName=="OK"){					
					StaticVariables.mGameState=e_GAME_STATE.None;
					Invoke("OnCloseMissions",StaticVariables._fButtonClickAnimationTime);
				}
			break;

			case e_GAME_STATE.ShareContent :
				if(_btnName=="Share"){					
					StaticVariables.mGameState=e_GAME_STATE.None;
					Invoke("OnShareContentClick",StaticVariables._fButtonClickAnimationTime);
				}else if(_btnName =="Close" || _btnName == StaticVariables._backButtonString){
					StaticVariables.mGameState=e_GAME_STATE.None;
					Invoke("OnCloseShareContent",StaticVariables._fButtonClickAnimationTime);
				}
				break;

			case e_GAME_STATE.Rate:
					if(_btnName=="Rate"){					
						StaticVariables.mGameState=e_GAME_STATE.None;
						Invoke("OnRateClick",StaticVariables._fButtonClickAnimationTime);
					}else if(_btnName =="Cancel" || _btnName == StaticVariables._backButtonString){
						StaticVariables.mGameState=e_GAME_STATE.None;
						Invoke("OnCloseRate",StaticVariables._fButtonClickAnimationTime);
					}
					break;
				// The exit-game and exit-level popups both accept "Play" or back to close; "Exit"
				// either leaves the game through the external interface or ends the level as
				// failed.
				case e_GAME_STATE.ExitGame:
					if(_btnName=="Exit"){					
						StaticVariables.mGameState=e_GAME_STATE.None;
						Invoke("OnExitGameClick",StaticVariables._fButtonClickAnimationTime);
					}else if(_btnName =="Play" || _btnName == StaticVariables._backButtonString){
						StaticVariables.mGameState=e_GAME_STATE.None;
						Invoke("OnCloseExitGame",StaticVariables._fButtonClickAnimationTime);
					}
					break;
				case e_GAME_STATE.ExitLevel:
					if(_btnName=="Exit"){					
						StaticVariables.mGameState=e_GAME_STATE.None;
						Invoke("OnExitLevelClick",StaticVariables._fButtonClickAnimationTime);
					}else if(_btnName =="Play" || _btnName == StaticVariables._backButtonString){
						StaticVariables.mGameState=e_GAME_STATE.None;
						Invoke("OnCloseExitLevel",StaticVariables._fButtonClickAnimationTime);
					}
					break;
			default :
			break;
		}
	}
	
	/// <summary>
	/// Called when the joystick is released; during the first instruction, releasing it moves the
	/// tutorial on to instruction 2.
	/// </summary>
	public void OnPressUpForJoystick(){
		if(StaticVariables._IsInstructionAvailable){
			if(StaticVariables._iInstructionID == 1){
				InstructionHandler.Instance.SetInstruction(2);
			}
		}
	}
	/// <summary>
	/// Handles clicks while an instruction is showing. Only the GamePlay state is handled, so
	/// clicks in any other state do nothing. Action buttons behave as usual, and eating also sets
	/// instruction 100.
	/// </summary>
	private void InstructionButtonClick(string _btnName){
		if(!StaticVariables._IsInstructionAvailable)
			return;
		switch (StaticVariables.mGameState) {
			case e_GAME_STATE.GamePlay:
			if(_btnName=="OpenDoor"){
				OnOpenDoorClick();
			}else if(_btnName == "Eat"){
				OnEatFoodClick();
				InstructionHandler.Instance.SetInstruction(100);
			}else if(_btnName == "ScratchPole"){	
				OnScratchPoleClick();
			}else if(_btnName == "WashingMachine"){
				OnWashingMachineClick();
			}
			else if(_btnName == "Open"){
				OnOpenCupboardClick();
			}else if(_btnName == "Bath"){
				OnBathCatClick();
			}else if(_btnName == "OpenFridge"){
				OnFridgeClick();
			}else if(_btnName == "Swim"){
				OnSwimmingClick();
			}else if(_btnName == "Rotate"){
				OnCatRotationClick();
			}else if(_btnName=="INS_OK"){
				// For "INS_OK": ids 101 to 103 move to the next id (101 to 102, 103 to 104); 104
				// or higher, and any id of 100 or below, set instruction 100 and show the minimap
				// again. Only the branch for ids of 100 or below goes on to start the dog chase.
				if(StaticVariables._iInstructionID>100){
					if(StaticVariables._iInstructionID<104)
						InstructionHandler.Instance.SetInstruction(StaticVariables._iInstructionID+1);
					else{
						InstructionHandler.Instance.SetInstruction(100);
						_gMiniMap.SetActive(true);
					}
				}else
				{
					InstructionHandler.Instance.SetInstruction(100);
					_gMiniMap.SetActive(true);
					EnableDogChaseLevel();
				}
			}
			
			
			break;

		}
	}

	/// <summary>
	/// Counts the level timer down by the frame time and shows it as minutes and seconds. It stops
	/// once the timer reaches zero, outside GamePlay, and while an instruction is showing.
	/// </summary>
	private void UpdateTimeValue(){
		if(StaticVariables._fTimerForLevels <=0 || StaticVariables.mGameState != e_GAME_STATE.GamePlay)
			return;

		if(StaticVariables._IsInstructionAvailable)
			return;
		
		StaticVariables._fTimerForLevels -= Time.deltaTime;
		// Rounds up so the display reaches 00 : 00 only when time runs out; for example 61.3 s
		// shows 01 : 02 and 0.4 s shows 00 : 01.
		int minutes = Mathf.CeilToInt(StaticVariables._fTimerForLevels)/60;
		int seconds = Mathf.CeilToInt(StaticVariables._fTimerForLevels)%60;
		text_TimeForLevels.text = string.Empty + minutes.ToString("00") + " : "+ seconds.ToString("00");
		// Runs only in the frame the timer crosses zero. A normal level fails when time runs out.
		// A dog chase level fails if LevelData still has targets left and is complete if none are
		// left or the list is null.
		if(StaticVariables._fTimerForLevels <=0){
			if(StaticVariables._bIsDogChaseLevel){
				if(LevelData.Instance._targetsList != null && LevelData.Instance._targetsList.Count >0)
					ShowLevelFailed();
				else
					ShowLevelComplete();
			}else
				ShowLevelFailed();
		}
	}

	/// <summary>
	/// Switches the pulsing overlay and the repeating dog sound on or off; Update does the actual
	/// animation.
	/// </summary>
	public void ChangeFadeState(bool isTrue){
		_bIsBloodFadeEnable = isTrue;
	}

	private void UpdateBloodFade(){
		if(_bIsBloodFadeEnable){
			PlayDogSound();
			if(_bIncrementColor){
				// The alpha moves by 2 per second, so each fade in or fade out takes about half a
				// second. It can overshoot slightly past 1 or below 0 before the direction flips.
				_colBloodFade.a += Time.deltaTime*2;
				if(_colBloodFade.a >= 1f){
					_bIncrementColor = false;				
				} 
			} else {
				_colBloodFade.a -= Time.deltaTime*2;
				if(_colBloodFade.a <= 0){
					_bIncrementColor = true;				
				}
			}	

			_BloodFade.color = _colBloodFade;
		}else {

			// When switched off, the alpha is forced back to zero once, and later frames skip the
			// write.
			if(_colBloodFade.a != 0){
				_colBloodFade.a = 0f;
				_BloodFade.color = _colBloodFade;
			}
		}
	}

	/// <summary>
	/// Adds up frame time and plays the dog sound each time more than one second has built up, then
	/// starts counting again from zero.
	/// </summary>
	private void PlayDogSound(){
		_fDogSoundTimer+=Time.deltaTime;
		if(_fDogSoundTimer >1 ){
			_fDogSoundTimer = 0;
			if(SoundManager.Instance){
				SoundManager.Instance.OnDogSound();
			}
		}

	}

	/// <summary>
	/// Shows the play area, joystick input and minimap (if assigned) again and sets the state back
	/// to GamePlay, which restarts the timer.
	/// </summary>
	public void OnEnableGamePlay(){
		_gTCKInput.SetActive(true);	
		_gPlayArea.SetActive(true);
		if(_gMiniMap)
			_gMiniMap.SetActive(true);
		StaticVariables.mGameState = e_GAME_STATE.GamePlay;
	}
	void OnDisableGamePlay () {
		_gPlayArea.SetActive(false);
		_gTCKInput.SetActive(false);
		if(_gMiniMap)
			_gMiniMap.SetActive(false);
	}

	/// <summary>
	/// Joystick input is hidden during the cat's action animations; the code that handles those
	/// actions is expected to call EnableTCKInput afterwards.
	/// </summary>
	public void DisableTCKInput(){		
		_gTCKInput.SetActive(false);
	}

	public void EnableTCKInput(){
		// Does nothing unless the state is GamePlay, so input cannot come back while a popup or
		// result screen is open.
		if(StaticVariables.mGameState== e_GAME_STATE.GamePlay)
			_gTCKInput.SetActive(true);
	}

	/// <summary>
	/// Shows a text hint during play; _InGameIns must have a Text component.
	/// </summary>
	public void EnableInGameInstruction(string _str){
		_InGameIns.SetActive(true);
		_InGameIns.GetComponent<Text>().text = _str;
	}

	public void DisableInGameInstruction(){
		_InGameIns.SetActive(false);
	}

	#region openDoor
	
	public void onEnableOpenDoor(){
		btn_OpenDoor.SetActive(true);	
	}
	public void OnDisableOpenDoor(){
		btn_OpenDoor.SetActive(false);	
	}
	/// <summary>
	/// Each action click hides its own button and passes the action to CatCollisionHandler on the
	/// cat. Most also hide joystick input first; the door and cupboard actions leave it on.
	/// </summary>
	void OnOpenDoorClick(){		
		OnDisableOpenDoor();
		CatController.Instance.gameObject.GetComponent<CatCollisionHandler>().OnOpenDoor();
	}
	#endregion

	
	#region Eat

	public void onEnableEatBtn(){
		btn_EatFood.SetActive(true);	
		// The first time the eat button appears, while no PlayerPrefs key exists for instruction
		// 2, it shows instruction 3.
		if(!PlayerPrefs.HasKey(StaticVariables._sInstruction+2) && InstructionHandler.Instance)
		InstructionHandler.Instance.SetInstruction(3);
	}

	public void OnDisableEatBtn(){
		btn_EatFood.SetActive(false);	
	}

	public void OnEatFoodClick(){
		DisableTCKInput();
		OnDisableEatBtn();
		CatController.Instance.gameObject.GetComponent<CatCollisionHandler>().OnFoodEat();
	}
	#endregion

	#region PoleScratch
	public void onEnableScratchPoleBtn(ObjectID _ObjID){
		btn_ScratchPole.SetActive(true);	
		// The scratch, washing machine and rotate buttons also pass the object id to the button's
		// FuntionalityEnableTimer.
		btn_ScratchPole.GetComponent<FuntionalityEnableTimer>().OnButtonEnable(_ObjID);
	}

	public void OnDisableScratchPoleBtn(){
		btn_ScratchPole.SetActive(false);	
	}
	void OnScratchPoleClick(){		
		DisableTCKInput();
		OnDisableScratchPoleBtn();
		// Scratching is driven by swipes, so a hint is shown along with the action.
		EnableInGameInstruction("Swipe to Scratch..");
		CatController.Instance.gameObject.GetComponent<CatCollisionHandler>().OnScratchPole();
	}
#endregion


#region WashingMachine
	public void onEnableWashingMachineBtn(ObjectID _ObjID){
		btn_WashingMachine.SetActive(true);
		btn_WashingMachine.GetComponent<FuntionalityEnableTimer>().OnButtonEnable(_ObjID);
	}
	public void OnDisableWashingMachineBtn(){
		btn_WashingMachine.SetActive(false);	
	}

	void OnWashingMachineClick(){
		
		DisableTCKInput();
		OnDisableWashingMachineBtn();
		CatController.Instance.gameObject.GetComponent<CatCollisionHandler>().OnWashingMachine();
	}
		#endregion



	#region Cupboard
	public void onEnableOpenCupboardBtn(){
		btn_OpenCupboard.SetActive(true);	
	}
	public void OnDisableOpenCupboardBtn(){
		btn_OpenCupboard.SetActive(false);	
	}

	void OnOpenCupboardClick(){
		OnDisableOpenCupboardBtn();
		CatController.Instance.gameObject.GetComponent<CatCollisionHandler>().OnOpenCupboard();
	}
	#endregion
	
	#region Bath Button
	public void onEnableBathCatBtn(){
		btn_BathCat.SetActive(true);	
	}

	public void OnDisableBathCatBtn(){
		btn_BathCat.SetActive(false);	
	}
	
	void OnBathCatClick(){
		DisableTCKInput();
		OnDisableBathCatBtn();
		CatController.Instance.gameObject.GetComponent<CatCollisionHandler>().OnCatBath();
	}
	#endregion



	#region FridgeButton
	public void onEnableFridgeBtn(){
		btn_FridgeOpen.SetActive(true);	
	}

	public void OnDisableFridgeBtn(){
		btn_FridgeOpen.SetActive(false);	
	}
	
	void OnFridgeClick(){
		DisableTCKInput();
		OnDisableFridgeBtn();
		CatController.Instance.gameObject.GetComponent<CatCollisionHandler>().OnFridgeOpen();
	}
	#endregion

	#region SwimmingButton
	public void onEnableSwimmingBtn(){
		btn_Swimming.SetActive(true);	
	}

	public void OnDisableSwimming(){
		btn_Swimming.SetActive(false);	
	}
	
	void OnSwimmingClick(){
		DisableTCKInput();
		OnDisableSwimming();
		CatController.Instance.gameObject.GetComponent<CatCollisionHandler>().OnSwimming();
	}
#endregion

	
	#region CatRotationButton
	public void onEnableCatRotationBtn(ObjectID _ObjID){
		btn_RotateCat.SetActive(true);
		btn_RotateCat.GetComponent<FuntionalityEnableTimer>().OnButtonEnable(_ObjID);
	}

	public void OnDisableCatRotation(){
		btn_RotateCat.SetActive(false);	
	}
	
	void OnCatRotationClick(){
		DisableTCKInput();
		OnDisableCatRotation();
		CatController.Instance.gameObject.GetComponent<CatCollisionHandler>().OnRotateCat();
	}
	#endregion


	/// <summary>
	/// Shows a floating "+points" label and adds the points to the level score. The label is cloned
	/// from _gScoreText, anchored at the bottom centre 25 units up, scales from zero to full size
	/// in 0.5 s, and rises 30 units over 1 s. It is destroyed after 1.2 s, once both tweens have
	/// finished.
	/// </summary>
	public void OnScoreIncrement(int scoreVal,string _str=""){
		GameObject go = Instantiate(_gScoreText);
		go.GetComponent<Text>().text = _str+ " +"+scoreVal;
		go.transform.SetParent(_tParentForScoreAnimation);
		go.GetComponent<RectTransform>().anchorMin = new Vector2(0.5f,0);
		go.GetComponent<RectTransform>().anchorMax = new Vector2(0.5f,0);
		go.GetComponent<RectTransform>().anchoredPosition3D = new Vector3(0,25,0);
		go.GetComponent<RectTransform>().localScale = Vector3.zero;
		go.SetActive(true);

		iTween.ScaleTo(go,iTween.Hash("scale",Vector3.one,"time",0.5f,"easetype",iTween.EaseType.linear,"islocal",true));
		iTween.MoveBy(go,iTween.Hash("y",30,"time",1f,"easetype",iTween.EaseType.linear,"islocal",true));
		Destroy(go,1.2f);

		scoreForLevels +=scoreVal;
		text_ScoreForLevels.text = string.Empty + scoreForLevels;
	}
	#region Event CallBacks
	private void ShowPause(){	
		// Random.Range with ints never returns the upper bound, so the index stays inside the
		// array.
		int i = UnityEngine.Random.Range(0,_FactsString.Length);
		_FactsText.text = string.Empty + _FactsString[i];
		_gPauseUI.SetActive(true);
		StartCoroutine(_gPauseUI.GetComponent<PopUpEffects>().OnEntryAnimation(e_GAME_STATE.Pause));
	}
	private void ClosePause(){		
		StartCoroutine(_gPauseUI.GetComponent<PopUpEffects>().OnExitAnimation());
	}
	private void OnResumeClick(){		
		ClosePause();
	}
	private void OnRetryClick(){		
		SceneManager.LoadScene("LoadingScene");
	}
	
	private void OnSoundClick(){
		
		// The sound toggle keeps the pause popup open, so the state goes straight back to Pause.
		StaticVariables.mGameState = e_GAME_STATE.Pause;
	        if(SoundManager.Instance)
	        {
	           SoundManager.Instance.OnSoundButtonClick();
	        }
	}

	private void OnMoreGamesClick(){
		StaticVariables.mGameState = mPrevState;
		ExternalInterfaceHandler.Instance.OnExternalCallFromGame(eBUTTON_CALL_STATE.MoreGames,string.Empty,null,eACHIEVEMENTS_STATE.None,eADS_STATE.None); 
	}

	#endregion

	
	/// <summary>
	/// Ends the level as a win: it hides gameplay, works out the rewards, saves progress and then
	/// opens the result popup. Ads are requested after 1 s and the rate/share check runs after 1.5
	/// s.
	/// </summary>
	public void ShowLevelComplete(){
		StaticVariables.mGameState = e_GAME_STATE.None;		
		OnDisableGamePlay();
		_gLevelCompleteUI.SetActive(true);
		if(SoundManager.Instance)
      	{
			SoundManager.Instance.SetBGSounds(2,false);     
			SoundManager.Instance.OnLevelCompleteSound();
		}
		// The cast applies before the multiply: 37.8 s left becomes 37 × 5 = 185. Dog chase levels
		// then replace this with a fixed 250.
		_gLevelCompleteUI.GetComponent<LevelCompleteHandler>()._iTimerValue = (int)StaticVariables._fTimerForLevels*5;
		
		if(StaticVariables._bIsDogChaseLevel){
			_gLevelCompleteUI.GetComponent<LevelCompleteHandler>()._iTimerValue = 25*10;
		}
		// Hit rewards are three quarters of the score, rounded down; for example a score of 400
		// gives 300, so with 185 from time the total is 485, and that is added to the saved coin
		// total.
		_gLevelCompleteUI.GetComponent<LevelCompleteHandler>()._iHitRewards = (int)(scoreForLevels*0.75f);
		_gLevelCompleteUI.GetComponent<LevelCompleteHandler>()._iTotalRewards = _gLevelCompleteUI.GetComponent<LevelCompleteHandler>()._iTimerValue + _gLevelCompleteUI.GetComponent<LevelCompleteHandler>()._iHitRewards;	

		int totalCoins = _gLevelCompleteUI.GetComponent<LevelCompleteHandler>()._iTotalRewards + PlayerPrefs.GetInt(StaticVariables._sTotalCoins);
		PlayerPrefs.SetInt(StaticVariables._sTotalCoins, totalCoins);
		int _star= 1;
		
		// Stars start at 1. On a normal level, more than 150 time points (at least 31 s left)
		// gives 3 and more than 75 (at least 16 s left) gives 2. On a dog chase level, the raw
		// score must be above 2500 for 3 or above 1000 for 2.
		if(!StaticVariables._bIsDogChaseLevel){
			if(_gLevelCompleteUI.GetComponent<LevelCompleteHandler>()._iTimerValue > 150){ 
				_star = 3;
			}else if(_gLevelCompleteUI.GetComponent<LevelCompleteHandler>()._iTimerValue > 75){
				_star = 2;
			}
		}else{
			if(scoreForLevels > 2500){
				_star = 3;
			}else if(scoreForLevels > 1000){
				_star =2;
			}
		}		
		_gLevelCompleteUI.GetComponent<LevelCompleteHandler>()._iTotalStarsInGame = _star;		
		
		// Stores the level's stars only if they beat its saved best, so replaying a level never
		// lowers it.
		if(PlayerPrefs.GetInt(StaticVariables._sStarsInLevel + StaticVariables._iCurrentLevel)< _star)
			PlayerPrefs.SetInt(StaticVariables._sStarsInLevel + StaticVariables._iCurrentLevel,_star);
		int _totalStars = 0;
		// Adds up the best stars over levels 1 to _iTotalLevel; the game total is saved only if it
		// went up. The leaderboard score is that total × 100.
		for(int i=1;i<=StaticVariables._iTotalLevel;i++){
			_totalStars+=PlayerPrefs.GetInt(StaticVariables._sStarsInLevel + i);
		}
		if(_totalStars > PlayerPrefs.GetInt(StaticVariables._sStarsInGame))
			PlayerPrefs.SetInt(StaticVariables._sStarsInGame,_totalStars);
		if(AchivementHandler.Instance){
             AchivementHandler.Instance.LevelsWith3Star();
        }
		Debug.Log("Score For LeaderBaord : "+PlayerPrefs.GetInt(StaticVariables._sStarsInGame)*100);
		ExternalInterfaceHandler.Instance.OnExternalCallFromGame(eBUTTON_CALL_STATE.SubmitScore,string.Empty+PlayerPrefs.GetInt(StaticVariables._sStarsInGame)*100,null,eACHIEVEMENTS_STATE.None,eADS_STATE.None);

		int _unlockLevel = PlayerPrefs.GetInt(StaticVariables._sUnlockedLevelsDetails);

		// The unlocked level becomes the larger of the saved value and the next level, capped at
		// the level count; for example finishing level 5 with 3 saved gives 6, and finishing the
		// last level keeps it at the last level.
		_unlockLevel = (StaticVariables._iCurrentLevel + 1) >_unlockLevel ? StaticVariables._iCurrentLevel+ 1: _unlockLevel; 
		_unlockLevel = (_unlockLevel > StaticVariables._iTotalLevel) ? StaticVariables._iTotalLevel: _unlockLevel;
		Debug.Log("Unlock LEvel : "+ _unlockLevel);
		PlayerPrefs.SetInt(StaticVariables._sUnlockedLevelsDetails,_unlockLevel);
		StartCoroutine(_gLevelCompleteUI.GetComponent<LevelCompleteHandler>().OnEntryAnimation(e_GAME_STATE.LevelComplete));
		Invoke("LC_ADS",1f);
		Invoke("CheckForRateSharePopUP",1.5f);
	}

	/// <summary>
	/// Runs after a level is complete. When GameConfigs2015.mee is set, the current level is in the
	/// rate list and no rating is saved, it asks for the native rate prompt. Otherwise, under the
	/// same conditions for the share list, it asks for the native share prompt. If neither applies,
	/// it counts the completion and on every second one flags the share popup for the next Next
	/// click.
	/// </summary>
	private void CheckForRateSharePopUP(){
		if(GameConfigs2015.mee && GameConfigs2015.RateLevels_ex.Contains(StaticVariables._iCurrentLevel) 
			&& !PlayerPrefs.HasKey(StaticVariables._IsCatRated) ){
				StaticVariables._iLevelCompleteCount =0;
				ExternalInterfaceHandler.Instance.OnExternalCallFromGame(eBUTTON_CALL_STATE.Rate_Native,string.Empty,null,eACHIEVEMENTS_STATE.None,eADS_STATE.None); 
		}else if(GameConfigs2015.mee && GameConfigs2015.ShareLevels_ex.Contains(StaticVariables._iCurrentLevel) 
			&& !PlayerPrefs.HasKey(StaticVariables._IsCatShared) ){
				StaticVariables._iLevelCompleteCount =0;
				ExternalInterfaceHandler.Instance.OnExternalCallFromGame(eBUTTON_CALL_STATE.Share_Native,string.Empty,null,eACHIEVEMENTS_STATE.None,eADS_STATE.None); 
		}else{
			StaticVariables._iLevelCompleteCount++;
			if(StaticVariables._iLevelCompleteCount>=2){
				StaticVariables._iLevelCompleteCount=0;
				isShowContentShare = true;
			}
		}
	}

	private void LC_ADS(){
		ExternalInterfaceHandler.Instance.OnExternalCallFromGame(eBUTTON_CALL_STATE.ShowAds,string.Empty,null,eACHIEVEMENTS_STATE.None,eADS_STATE.LevelComplete); 
	}
	#region EventCallbacks
	
	/// <summary>
	/// Shows the share popup once if it was flagged. Because ShowShareContentPopUp clears the flag,
	/// the next call goes on to LoadingScene with CatSelection as the scene to load.
	/// </summary>
	private void OnNextClick(){
		if(isShowContentShare){
			ShowShareContentPopUp();
			return;
		}
		StaticVariables._sSceneToLoad = "CatSelection";
		SceneManager.LoadScene("LoadingScene");
	}
	private void OnFBLike(){
		// Like and share restore LevelComplete right away so the result screen still responds to
		// clicks after the external call.
		StaticVariables.mGameState= e_GAME_STATE.LevelComplete;
		ExternalInterfaceHandler.Instance.OnExternalCallFromGame(eBUTTON_CALL_STATE.FBLike,string.Empty,null,eACHIEVEMENTS_STATE.None,eADS_STATE.None);
	}
	
	private void OnFBShare(){
		StaticVariables.mGameState= e_GAME_STATE.LevelComplete;
		ExternalInterfaceHandler.Instance.OnExternalCallFromGame(eBUTTON_CALL_STATE.FBShare,string.Empty,null,eACHIEVEMENTS_STATE.None,eADS_STATE.None);
	}
	
	private void OnHomeClick(){
	StaticVariables._sSceneToLoad = "MenuScene";
		SceneManager.LoadScene("LoadingScene");
	}

	#endregion

	/// <summary>
	/// Ends the level as a loss: it plays the failure sound, hides gameplay, opens the failed
	/// popup, counts the failure, and requests an ad 0.1 s later.
	/// </summary>
	public void ShowLevelFailed(){
		if(SoundManager.Instance)
      	{       
			SoundManager.Instance.OnLevelFailedSound();
			SoundManager.Instance.SetBGSounds(2,false);
		}
		StaticVariables.mGameState = e_GAME_STATE.None;		
		OnDisableGamePlay();
		_gLevelFailedUI.SetActive(true);
		StartCoroutine(_gLevelFailedUI.GetComponent<PopUpEffects>().OnEntryAnimation(e_GAME_STATE.LevelFailed));
		StaticVariables._iLevelFailedCount++;
		Invoke("LF_ADS",0.1f);
	}
	private void LF_ADS(){
		ExternalInterfaceHandler.Instance.OnExternalCallFromGame(eBUTTON_CALL_STATE.ShowAds,string.Empty,null,eACHIEVEMENTS_STATE.None,eADS_STATE.LevelFailed); 
	}
	private void CheckForUnlockCats(){
	}

	/// <summary>
	/// Applies a finished in-app purchase by writing the unlock values to PlayerPrefs; combined
	/// purchases write both.
	/// </summary>
	public void OnInAppSuccess(eBUTTON_CALL_STATE mBtnState,string state){
		if(mBtnState == eBUTTON_CALL_STATE.UnlockAllLevels){
			PlayerPrefs.SetInt(StaticVariables._sUnlockedLevelsDetails,StaticVariables._iTotalLevel); 
		}else if(mBtnState == eBUTTON_CALL_STATE.UnlockAllCats){
			PlayerPrefs.SetString(StaticVariables._sUnlockedCatDetails,"1111111111"); 
		}else if(mBtnState == eBUTTON_CALL_STATE.UnlockAllLevels_Cats){
			PlayerPrefs.SetString(StaticVariables._sUnlockedCatDetails,"1111111111");
			PlayerPrefs.SetInt(StaticVariables._sUnlockedLevelsDetails,StaticVariables._iTotalLevel); 
		}
	}


	#region ShareContentPopUp
	/// <summary>
	/// Picks a random fact and a coin reward: 100 per earlier share plus 100 to 149, capped at 750.
	/// For example, 3 shares and a roll of 120 give 420; 7 shares give at least 800, which is
	/// capped to 750.
	/// </summary>
	public void ShowShareContentPopUp(){
		StaticVariables._iFactsToShare = Random.Range(0,StaticVariables._FactsToShare.Length);
		StaticVariables._iCoinRewardToShareFact = 100 * PlayerPrefs.GetInt(StaticVariables._sFactShareCount) + Random.Range(100,150);
		if(StaticVariables._iCoinRewardToShareFact > 750)
			StaticVariables._iCoinRewardToShareFact = 750;
		_ShareFacts.text = string.Empty + StaticVariables._FactsToShare[StaticVariables._iFactsToShare];
		_ShareCoinText.text = "Share and get "+StaticVariables._iCoinRewardToShareFact+" Coins for Free.!!";
		isShowContentShare = false;
		StaticVariables.mGameState = e_GAME_STATE.None;		
		OnDisableGamePlay();
		_gShareContentUI.SetActive(true);
		StartCoroutine(_gShareContentUI.GetComponent<PopUpEffects>().OnEntryAnimation(e_GAME_STATE.ShareContent));
	}

	#region EventCallBacks
	private void OnShareContentClick(){
		ExternalInterfaceHandler.Instance.OnExternalCallFromGame(eBUTTON_CALL_STATE.Share_Content,string.Empty,null,eACHIEVEMENTS_STATE.None,eADS_STATE.None);
		// Goes on to the next scene three seconds after asking for the share, whatever the share
		// result.
		Invoke("OnNextClick",3f);
	}
	
	private void OnCloseShareContent(){
		OnNextClick();
	}
	#endregion

	#endregion	

	#region RatePopUp
	public void ShowRatePopUp(){
		

		StaticVariables.mGameState = e_GAME_STATE.None;		
		OnDisableGamePlay();
		_gRateUI.SetActive(true);

		StartCoroutine(_gRateUI.GetComponent<PopUpEffects>().OnEntryAnimation(e_GAME_STATE.Rate));
	}
	#region EventCallBacks
	private void OnRateClick(){
		Debug.Log("Show Rate Popup ");
		Invoke("OnCloseRate",1);
	}

	private void OnCloseRate(){
		StartCoroutine(_gRateUI.GetComponent<PopUpEffects>().OnExitAnimation());
		// The rate popup has no entry in OnButtonClick that saves mPrevState, so closing it
		// restores whatever state was saved last.
		StaticVariables.mGameState = mPrevState;
	}
	#endregion
	#endregion


	#region ExitLevelPopUp
	public void ShowExitLevelPopUp(){
		

		StaticVariables.mGameState = e_GAME_STATE.None;		
		OnDisableGamePlay();
		_gExitLevelUI.SetActive(true);

		
		StartCoroutine(_gExitLevelUI.GetComponent<PopUpEffects>().OnEntryAnimation(e_GAME_STATE.ExitLevel));
	}

	#region EventCallBacks
	/// <summary>
	/// Both zero-delay Invokes run after this method returns, so the state set here is then
	/// replaced by ShowLevelFailed, which sets None and opens the failed popup.
	/// </summary>
	private void OnExitLevelClick(){		
		Debug.Log("Show Rate Popup ");
		Invoke("OnCloseExitLevel",0f);
		Invoke("ShowLevelFailed",0f);
		StaticVariables.mGameState = mPrevState;
	}

	private void OnCloseExitLevel(){
		StartCoroutine(_gExitLevelUI.GetComponent<PopUpEffects>().OnExitAnimation());
		// Going back to the level reenables gameplay, which sets the state to GamePlay directly.
		OnEnableGamePlay();
	}

	#endregion
	#endregion
	
	#region ExitGamePopUp
	public void ShowExitGamePopUp(){
		

		StaticVariables.mGameState = e_GAME_STATE.None;		
		OnDisableGamePlay();
		_gExitGameUI.SetActive(true);

		StartCoroutine(_gExitGameUI.GetComponent<PopUpEffects>().OnEntryAnimation(e_GAME_STATE.ExitGame));
	}

	#region EventCallBacks
	private void OnExitGameClick(){
		Debug.Log("Show Rate Popup ");
		StaticVariables.mGameState = mPrevState;
		ExternalInterfaceHandler.Instance.OnExternalCallFromGame(eBUTTON_CALL_STATE.Exit,string.Empty,null,eACHIEVEMENTS_STATE.None,eADS_STATE.None);
	}

	private void OnCloseExitGame(){
		StartCoroutine(_gExitGameUI.GetComponent<PopUpEffects>().OnExitAnimation());
		StaticVariables.mGameState = mPrevState;
	}

	#endregion
	#endregion
	
#region MissionsUI
	/// <summary>
	/// Opens the mission briefing; Start uses it when the level begins and the "Mission" button
	/// reopens it during play.
	/// </summary>
	public void ShowMissionsUI(){
		StaticVariables.mGameState = e_GAME_STATE.Missions;		
		OnDisableGamePlay();
		_gMissionsUI.SetActive(true);
		StartCoroutine(_gMissionsUI.GetComponent<PopUpEffects>().OnEntryAnimation(e_GAME_STATE.Missions));
	}
	
	#region Callbacks
	/// <summary>
	/// Closing the briefing clears any instruction, brings gameplay back, sets up the map once
	/// after 0.1 s, and checks for tutorials after 0.2 s.
	/// </summary>
	private void OnCloseMissions(){
		
		StaticVariables._IsInstructionAvailable = false;
		StaticVariables._iInstructionID = 0;
		StartCoroutine(_gMissionsUI.GetComponent<PopUpEffects>().OnExitAnimation());
		OnEnableGamePlay();
		Invoke("CheckForInstructions",0.2f);
		if(!isMapSet){
			isMapSet = true;
			Invoke("SetMapAfterDelay",0.1f);
		}
	}

	private void CheckForInstructions(){
		// Level 1 and level 8 each show their tutorial (instruction 1 or 5) until PlayerPrefs
		// holds the matching key, hiding the minimap meanwhile; any other case goes straight to
		// the dog chase check.
		if(StaticVariables._iCurrentLevel ==1 && !PlayerPrefs.HasKey(StaticVariables._sInstruction+1)){
			_gMiniMap.SetActive(false);
			_gInstructionsUI.SetActive(true);
			InstructionHandler.Instance.SetInstruction(1);
		}else if(StaticVariables._iCurrentLevel ==8 && !PlayerPrefs.HasKey(StaticVariables._sInstruction+5)){
			_gMiniMap.SetActive(false);
			_gInstructionsUI.SetActive(true);
			InstructionHandler.Instance.SetInstruction(5);
		}else{
			EnableDogChaseLevel();
		}
		
	}

	/// <summary>
	/// On dog chase levels, the first time this runs it hides gameplay and sets FeedingCat, which
	/// pauses the timer. The cat then walks to its food and the camera moves to the level's
	/// position.
	/// </summary>
	private void EnableDogChaseLevel(){
		if(StaticVariables._bIsDogChaseLevel && !isMoveToFood){
			isMoveToFood = true;
			OnDisableGamePlay();
			StaticVariables.mGameState = e_GAME_STATE.FeedingCat;
			CatController.Instance.MoveToCatFoodAndEat();
			CameraRotationHandler.Instance.SetLevelCameraPos();
		}
	}

	#endregion
#endregion

	public void SetMapAfterDelay(){
		LevelData.Instance.SetMapData();
	}
}
