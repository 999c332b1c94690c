/*
 * Drives the level-selection scene as a small state machine over the shared
 * StaticVariables.mMenuState, covering level selection, cat selection and the coin store.
 * OnButtonClick reads the current state, sets it to None so further taps are ignored, and
 * schedules the real action with Invoke after the button animation time; panel entry animations
 * are given the next state. Shop, more-games and unlock calls go through ExternalInterfaceHandler,
 * and purchase results come back to OnInAppSuccess, which stores unlocks in PlayerPrefs, refreshes
 * the level and cat handlers and hides unlock buttons already used up.
 */
using UnityEngine;
using UnityStandardAssets.ImageEffects;
using UnityEngine.SceneManagement;

public class LevelSelectionManager : MonoBehaviour {

    /// <summary>
    /// Set in Awake and on enable, cleared on disable, so other scripts reach this manager only
    /// while it is enabled.
    /// </summary>
    public static LevelSelectionManager Instance;
    public BlurOptimized _blurScr;
    public GameObject _gLevelSelectionUI;
    public GameObject _gCatSelectionUI;
    public GameObject _gCatSelection3D;

	#region shop
	[Header("Shop:")]
	public GameObject _gShop;
    /// <summary>
    /// State to restore when an external call hands control back, saved before the state is set to
    /// None.
    /// </summary>
    private e_MENUSTATE mPrevState;
    #endregion
    [Header("Shop buttons:")]
    public GameObject _unlockAllLevels;
	[Header("Shop buttons:")]
    public GameObject _UnlockAllCats;

    void Awake()
    {
        Instance = this;
        // Opens the scene on level selection; ShowLevelSelection sets the state to None and passes
        // LevelSelection to the entry animation.
        ShowLevelSelection();

        StaticVariables.mCurrentScene = e_SCENE_STATE.LevelSelection;
    }
    void OnEnable()
    {
        if(Instance == null)
            Instance = this;
    }
    void OnDisable()
    {
        if (Instance != null)
            Instance = null;
    }
    #region level selection screen
    public void OnButtonClick(string _btnName)
    {
        switch (StaticVariables.mMenuState)
        {
            case e_MENUSTATE.LevelSelection:
                // Accepts both the literal "Back" and StaticVariables._backButtonString.
                if (_btnName == "Back" || _btnName == StaticVariables._backButtonString)
                {
                    // Setting None before the delayed call blocks repeated taps while the button
                    // animation plays.
                    StaticVariables.mMenuState = e_MENUSTATE.None;
                    Invoke("OnBackClick", StaticVariables._fButtonClickAnimationTime);
                }
                else if (_btnName == "MoreGames")
                {
                    mPrevState = StaticVariables.mMenuState;
                    StaticVariables.mMenuState = e_MENUSTATE.None;
                    Invoke("MoregamesClick", StaticVariables._fButtonClickAnimationTime);
                }
                else if (_btnName == "CatSelection")
                {
                    StaticVariables.mMenuState = e_MENUSTATE.None;
                    Invoke("CloseLevelSelection", StaticVariables._fButtonClickAnimationTime);
                    // Closing and showing share one delay, so the cat panel starts entering as the
                    // level panel leaves.
                    Invoke("ShowCatSelection", StaticVariables._fButtonClickAnimationTime * 1f);
                }
				else if (_btnName == "UnlockLevels")
				{
                    mPrevState = StaticVariables.mMenuState;
					StaticVariables.mMenuState = e_MENUSTATE.None;
					Invoke("UnlockAllLevels", StaticVariables._fButtonClickAnimationTime);
				}
                break;
            case e_MENUSTATE.CatSelection:
                if (_btnName == "Back" || _btnName == StaticVariables._backButtonString)
                {
                    StaticVariables.mMenuState = e_MENUSTATE.None;
                     Invoke("CloseCatSelection", StaticVariables._fButtonClickAnimationTime);
                    // The level panel opens at 1.5 times the delay, after the cat panel has
                    // started its exit.
                    Invoke("ShowLevelSelection", StaticVariables._fButtonClickAnimationTime * 1.5f);
                }
                else if (_btnName == "MoreGames")
                {
                    mPrevState = StaticVariables.mMenuState;
                    StaticVariables.mMenuState = e_MENUSTATE.None;
                    Invoke("MoregamesClick", StaticVariables._fButtonClickAnimationTime);
                }
                else if (_btnName == "Store")
                {
                    StaticVariables.mMenuState = e_MENUSTATE.None;
                    Invoke("OnShowShop", StaticVariables._fButtonClickAnimationTime);
                }
                else if (_btnName == "Play")
                {
                    // Both counters rise once per Play tap before the loading scene is loaded.
                    StaticVariables._iCatSelectionCount++;
                    StaticVariables._iLevelSelectionCount++;
                    StaticVariables.mMenuState = e_MENUSTATE.None;
                    Invoke("GoToGamePlay", StaticVariables._fButtonClickAnimationTime);
                }
                else if (_btnName == "UnlockCats")
                {
                    mPrevState = StaticVariables.mMenuState;
                    StaticVariables.mMenuState = e_MENUSTATE.None;
                    Invoke("UnlockAllCats", StaticVariables._fButtonClickAnimationTime);
                }
                break;
            case e_MENUSTATE.Store:
                if (_btnName == "Back" || _btnName == StaticVariables._backButtonString)
                {
                    StaticVariables.mMenuState = e_MENUSTATE.None;
                    // Coins are refreshed now and again when SetCatSelectionState runs, so the cat
                    // screen shows any coins bought in the store.
                    _gCatSelection3D.GetComponent<CatSelectionHandler>().UpdateCoinValues();
                    Invoke("OnCloseShop", StaticVariables._fButtonClickAnimationTime);
                }
                else if (_btnName == "MoreGames")
                {
                    mPrevState = StaticVariables.mMenuState;
                    StaticVariables.mMenuState = e_MENUSTATE.None;
                    Invoke("MoregamesClick", StaticVariables._fButtonClickAnimationTime);
                }
                else if (_btnName == "1")
                {
                    // Store buttons pass their number as the name; "1" to "6" map to coin packs 1
                    // to 6 and leave the state as Store.
                    StorePageHandler.Instance.OnStoreButtonClick(eBUTTON_CALL_STATE.CoinPack1);
                }
                else if (_btnName == "2")
                {
                    StorePageHandler.Instance.OnStoreButtonClick(eBUTTON_CALL_STATE.CoinPack2);
                }
                else if (_btnName == "3")
                {
                    StorePageHandler.Instance.OnStoreButtonClick(eBUTTON_CALL_STATE.CoinPack3);
                }
                else if (_btnName == "4")
                {
                    StorePageHandler.Instance.OnStoreButtonClick(eBUTTON_CALL_STATE.CoinPack4);
                }
                else if (_btnName == "5")
                {
                    StorePageHandler.Instance.OnStoreButtonClick(eBUTTON_CALL_STATE.CoinPack5);
                }
                else if (_btnName == "6")
                {
                    StorePageHandler.Instance.OnStoreButtonClick(eBUTTON_CALL_STATE.CoinPack6);
                }
                break;
            // States such as None ignore every tap, which is what makes the None guard work.
            default:
                break;
        }
    }
    public void ShowLevelSelection()
    {
        StaticVariables.mMenuState = e_MENUSTATE.None;
        _gLevelSelectionUI.SetActive(true);
        StartCoroutine(_gLevelSelectionUI.GetComponent<MenuPopUpEffects>().OnEntryAnimation(e_MENUSTATE.LevelSelection));
    }
    public void CloseLevelSelection()
    {
        StartCoroutine(_gLevelSelectionUI.GetComponent<MenuPopUpEffects>().OnExitAnimation());
    }
    public void ShowCatSelection()
    {
        _gCatSelectionUI.SetActive(true);
        StartCoroutine(_gCatSelectionUI.GetComponent<MenuPopUpEffects>().OnEntryAnimation(e_MENUSTATE.CatSelection));
        Invoke("Enable3DEnvi", 2f);
        _gCatSelection3D.SetActive(true);
    }

    void Enable3DEnvi()
    {
    }

    public void CloseCatSelection()
    {
        // The 3D cat scene is hidden at once, before the UI panel's exit animation runs.
        _gCatSelection3D.SetActive(false);
         StartCoroutine(_gCatSelectionUI.GetComponent<MenuPopUpEffects>().OnExitAnimation());
    }
    #endregion
    #region Shop related
    private void OnShowShop()
    {
        _gShop.SetActive(true);
        StartCoroutine(_gShop.GetComponent<MenuPopUpEffects>().OnEntryAnimation(e_MENUSTATE.Store));
    }
    public void OnCloseShop()
    {
        StartCoroutine(_gShop.GetComponent<MenuPopUpEffects>().OnExitAnimation());
        // The state returns to CatSelection one second later, so taps stay ignored while the shop
        // exits.
        Invoke("SetCatSelectionState", 1f);
    }
    void SetCatSelectionState()
    {
        StaticVariables.mMenuState = e_MENUSTATE.CatSelection;
        _gCatSelection3D.GetComponent<CatSelectionHandler>().UpdateCoinValues();
    }
    #endregion shop
    #region external Calls
    void OnBackClick()
    {
        // The loading scene loads whatever _sSceneToLoad names, so it is set to the menu before
        // LoadingScene loads.
        StaticVariables._sSceneToLoad = "MenuScene";
        SceneManager.LoadScene("LoadingScene");
    }
    void MoregamesClick()
    {
        // Restores the saved state before handing off, so taps work again when control returns.
        StaticVariables.mMenuState = mPrevState;
        ExternalInterfaceHandler.Instance.OnExternalCallFromGame(eBUTTON_CALL_STATE.MoreGames, string.Empty);
    }
    void GoToGamePlay()
    {
        // Relies on _sSceneToLoad having been set when a level was chosen.
        SceneManager.LoadScene("LoadingScene");
    }

	private void UnlockAllLevels()
	{
        StaticVariables.mMenuState = mPrevState;
        // OnInAppSuccess is passed as the callback that receives the purchase result.
        ExternalInterfaceHandler.Instance.OnExternalCallFromGame(eBUTTON_CALL_STATE.UnlockAllLevels, string.Empty, new ExternalInterfaceHandler.ExternalInterfaceCallBack(OnInAppSuccess));
	}

	private void UnlockAllCats()
	{
        StaticVariables.mMenuState = mPrevState;
        ExternalInterfaceHandler.Instance.OnExternalCallFromGame(eBUTTON_CALL_STATE.UnlockAllCats, string.Empty, new ExternalInterfaceHandler.ExternalInterfaceCallBack(OnInAppSuccess));
    }

    public void OnInAppSuccess(eBUTTON_CALL_STATE mBtnState, string state)
	{
        switch(mBtnState)
        {
            case eBUTTON_CALL_STATE.UnlockAllLevels:
                PlayerPrefs.SetInt(StaticVariables._sUnlockedLevelsDetails, StaticVariables._iTotalLevel);
                _gLevelSelectionUI.GetComponent<LevelSelectionHandler>().SetLevelObjectsLock();
                break;
            case eBUTTON_CALL_STATE.UnlockAllCats:
                // The all-ones string is the same value CheckForShopButtons compares against to
                // hide the unlock-cats button.
                PlayerPrefs.SetString(StaticVariables._sUnlockedCatDetails, "1111111111");
                _gCatSelection3D.GetComponent<CatSelectionHandler>().CheckForCatPurchasedOrNot();
                _gCatSelection3D.GetComponent<CatSelectionHandler>().SetCurrentCatValuesAfterAnimation();
                break;
            // The combined unlock only writes PlayerPrefs; no handler is refreshed here.
            case eBUTTON_CALL_STATE.UnlockAllLevels_Cats:
                PlayerPrefs.SetString(StaticVariables._sUnlockedCatDetails, "1111111111");
                PlayerPrefs.SetInt(StaticVariables._sUnlockedLevelsDetails, StaticVariables._iTotalLevel);                
                break;
        }
		// Runs for every result, including states the switch does not handle.
		CheckForShopButtons();
	}
    #endregion

    /// <summary>
    /// SetBGSounds is called only if a SoundManager instance exists.
    /// </summary>
    void Start()
    {
		if(SoundManager.Instance)
		{
			SoundManager.Instance.SetBGSounds(1,false);
		}
        CheckForShopButtons();
    }

    void CheckForShopButtons()
    {
        // A missing cat key reads as an empty string, which never equals the all-ones value, so
        // that button stays shown until an unlock is stored.
        if (PlayerPrefs.GetInt(StaticVariables._sUnlockedLevelsDetails) >= StaticVariables._iTotalLevel)
        {
            _unlockAllLevels.SetActive(false);
        }
        if (PlayerPrefs.GetString(StaticVariables._sUnlockedCatDetails) == "1111111111")
        {
            _UnlockAllCats.SetActive(false);
        }
    }
}
