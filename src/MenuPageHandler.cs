/*
 * Drives the main menu scene: on load it seeds default save values, schedules the menu page, the
 * sign-in label check and the daily-bonus popup, and starts a repeating cat sound. Button presses
 * arrive through OnButtonClick, which reads the shared StaticVariables.mMenuState to decide which
 * page is active. It sets that state to None so further clicks are ignored, then uses Invoke with
 * the button animation delay to close one page and open another. Platform requests go through
 * ExternalInterfaceHandler, and the social button is hidden whenever a popup page opens and shown
 * again when it closes.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class MenuPageHandler : MonoBehaviour
{
    /// <summary>
    /// Set unconditionally in Awake, so the latest menu handler to wake wins; StorePageHandler
    /// reaches CloseStorePage and ShowMenuPage through it after a purchase.
    /// </summary>
    public static MenuPageHandler Instance;

    public GameObject _DailyBonus;

    [Header("Menu Page :")]
    public GameObject _gMenuPage;
    public GameObject _SignInBtn;

    [Header("Settings : ")]
    public GameObject _gSettings;

    [Header("Store : ")]
    public GameObject _gStore;

    [Header("Exit : ")]
    public GameObject _gExitGame;
    /// <summary>
    /// Holds the page state while a platform action is pending; OnButtonClick saves it before
    /// blanking the state, and the delayed handler writes it back so the same page is clickable
    /// again.
    /// </summary>
    e_MENUSTATE mPrevState;

    void Awake()
    {
        Instance = this;
        // Runs in Awake so the default PlayerPrefs keys exist before any Start method reads them.
        SetDataOnStart();
    }

    void OnEnable()
    {
        if (Instance == null)
        {
            Instance = this;
        }
    }

    /// <summary>
    /// Clears the static reference whenever this object is disabled, whether or not it points to
    /// this instance; OnEnable sets it again only if it is still null.
    /// </summary>
    void OnDisable()
    {
        if (Instance)
        {
            Instance = null;
        }
    }

    void Start()
    {
        // Starting at None blocks OnButtonClick, which has no None case, until the menu page has
        // been opened.
        StaticVariables.mMenuState = e_MENUSTATE.None;
        // StorePageHandler reads this scene value to decide where to send the player after a
        // purchase.
        StaticVariables.mCurrentScene = e_SCENE_STATE.Menu;

        // Timeline after load: sign-in label at 1 s, menu page at 1.5 s, daily bonus at 2.5 s, so
        // the bonus popup opens over an already shown menu; the cat sound first plays at 0.5 s and
        // then every 5 s.
        Invoke("ShowMenuPage", 1.5f);

        /*Sound Manager*/
        if (SoundManager.Instance)
        {
            // Scene ID 1 selects the menu background music in SoundManager.SetBGSounds.
            SoundManager.Instance.SetBGSounds(1);
        }

        InvokeRepeating("PlayCatSound", 0.5f, 5f);

        /*Daily Bonus*/
        Invoke("CheckForDailyBonus", 2.5f);

        /*External Requirements*/
        ExternalInterfaceHandler.Instance.OnExternalCallFromGame(eBUTTON_CALL_STATE.FirstTimeSignIn, string.Empty, null);
        ExternalInterfaceHandler.Instance.OnExternalCallFromGame(eBUTTON_CALL_STATE.ShowGPlus, string.Empty, null);
        ExternalInterfaceHandler.Instance.OnExternalCallFromGame(eBUTTON_CALL_STATE.ShowAds, string.Empty, null, eACHIEVEMENTS_STATE.None, eADS_STATE.Menu);

        Invoke("CheckSignin", 1f);
    }

    void PlayCatSound()
    {
        // Only meows while the menu is the idle, active page, so no sound plays during transitions
        // (None) or on other pages.
        if (StaticVariables.mMenuState == e_MENUSTATE.Menu)
        {
            SoundManager.Instance.OnCatSound();
        }
    }

    void CheckForDailyBonus()
    {
        // GetInt returns 0 for a missing key, so a bonus that was never claimed also counts as
        // unclaimed.
        if (DailyBonusScript.isDailyBonusAvailable && PlayerPrefs.GetInt(DailyBonusScript._dailyBonusClaimed) == 0)
        {
            StaticVariables.mMenuState = e_MENUSTATE.Menu;

            _DailyBonus.SetActive(true);
            StartCoroutine(_DailyBonus.GetComponent<MenuPopUpEffects>().OnEntryAnimation(e_MENUSTATE.DailyBonus));

            // The social button stays hidden while the bonus popup is up; onDailyBonusClaim shows
            // it again.
            ExternalInterfaceHandler.Instance.OnExternalCallFromGame(eBUTTON_CALL_STATE.HideGPlus, string.Empty, null);
        }
    }

    /// <summary>
    /// Called when the bonus is claimed: restores the social button and returns the state to Menu
    /// so menu buttons respond again.
    /// </summary>
    public void onDailyBonusClaim()
    {
        ExternalInterfaceHandler.Instance.OnExternalCallFromGame(eBUTTON_CALL_STATE.ShowGPlus, string.Empty, null);
        StaticVariables.mMenuState = e_MENUSTATE.Menu;
    }

    /// <summary>
    /// Routes a button name by the current page state; unknown names and the None and DailyBonus
    /// states do nothing. Each handled name first sets the state to None, so a second tap during
    /// the animation delay is ignored, and the delayed method restores a state. Example: MoreGames
    /// on Settings stores Settings in mPrevState, sets None, and after _fButtonClickAnimationTime
    /// MoregamesClick puts Settings back before calling the platform.
    /// </summary>
    public void OnButtonClick(string _btnName)
    {
        switch (StaticVariables.mMenuState)
        {
            case e_MENUSTATE.Menu:

                /*Play*/
                if (_btnName == "Play")
                {
                    // No state is restored here because OnPlayClick leaves the scene.
                    StaticVariables.mMenuState = e_MENUSTATE.None;
                    Invoke("OnPlayClick", StaticVariables._fButtonClickAnimationTime);
                }

                /*Settings Page*/
                else if (_btnName == "Settings")
                {
                    StaticVariables.mMenuState = e_MENUSTATE.None;

                    // Both invokes use the same delay, so the menu starts closing and the settings
                    // page starts opening together after the click animation.
                    Invoke("CloseMenuPage", StaticVariables._fButtonClickAnimationTime);
                    Invoke("ShowSettingsPage", StaticVariables._fButtonClickAnimationTime);
                }

                /*Store Page*/
                else if (_btnName == "Store")
                {
                    StaticVariables.mMenuState = e_MENUSTATE.None;

                    Invoke("CloseMenuPage", StaticVariables._fButtonClickAnimationTime);
                    Invoke("ShowStorePage", StaticVariables._fButtonClickAnimationTime);
                }

                /*More games*/
                else if (_btnName == "MoreGames")
                {
                    // These platform actions keep the menu open, so the current state is saved for
                    // the delayed handler to restore.
                    mPrevState = StaticVariables.mMenuState;
                    StaticVariables.mMenuState = e_MENUSTATE.None;
                    Invoke("MoregamesClick", StaticVariables._fButtonClickAnimationTime);
                }

                /*LeaderBoard*/
                else if (_btnName == "LeaderBoard")
                {
                    mPrevState = StaticVariables.mMenuState;
                    StaticVariables.mMenuState = e_MENUSTATE.None;
                    Invoke("LeaderBoardClick", StaticVariables._fButtonClickAnimationTime);
                }

                /*Achievements*/
                else if (_btnName == "Achievements")
                {
                    mPrevState = StaticVariables.mMenuState;
                    StaticVariables.mMenuState = e_MENUSTATE.None;
                    Invoke("AchievementsClick", StaticVariables._fButtonClickAnimationTime);
                }

                /*SignIn*/
                else if (_btnName == "SignIn")
                {
                    mPrevState = StaticVariables.mMenuState;
                    StaticVariables.mMenuState = e_MENUSTATE.None;
                    Invoke("SigninClick", StaticVariables._fButtonClickAnimationTime);
                }

                /*Exit*/
                else if (_btnName == StaticVariables._backButtonString)
                {
                    // ShowExitPage runs at once, without the click-animation delay the other
                    // buttons use.
                    StaticVariables.mMenuState = e_MENUSTATE.None;
                    ShowExitPage();
                }
                break;

                /*Settings Page*/
            case e_MENUSTATE.Settings:

                /*PROMO*/
                if (_btnName == "PROMO")
                {
                    mPrevState = StaticVariables.mMenuState;
                    StaticVariables.mMenuState = e_MENUSTATE.None;
                    Invoke("PromoClick", StaticVariables._fButtonClickAnimationTime);
                }

                /*Home*/
                else if (_btnName == "Home" || _btnName == StaticVariables._backButtonString)
                {
                    // Home and the device back button both return to the menu; ShowMenuPage then
                    // takes over the state.
                    StaticVariables.mMenuState = e_MENUSTATE.None;

                    Invoke("CloseSettingsPage", StaticVariables._fButtonClickAnimationTime);
                    Invoke("ShowMenuPage", StaticVariables._fButtonClickAnimationTime);

                }

                /*More Games*/
                else if (_btnName == "MoreGames")
                {
                    mPrevState = StaticVariables.mMenuState;
                    StaticVariables.mMenuState = e_MENUSTATE.None;
                    Invoke("MoregamesClick", StaticVariables._fButtonClickAnimationTime);
                }

                /*Sounds*/
                else if (_btnName == "Sounds")
                {
                    // OnSoundbuttonClick restores Settings itself instead of using mPrevState.
                    StaticVariables.mMenuState = e_MENUSTATE.None;
                    Invoke("OnSoundbuttonClick", StaticVariables._fButtonClickAnimationTime);
                }

                break;

                /*Store Page*/
            case e_MENUSTATE.Store:

                /*Home*/
                if (_btnName == "Home" || _btnName == StaticVariables._backButtonString)
                {
                    StaticVariables.mMenuState = e_MENUSTATE.None;

                    Invoke("CloseStorePage", StaticVariables._fButtonClickAnimationTime);
                    Invoke("ShowMenuPage", StaticVariables._fButtonClickAnimationTime);
                }

                /*More Games*/
                else if (_btnName == "MoreGames")
                {
                    mPrevState = StaticVariables.mMenuState;
                    StaticVariables.mMenuState = e_MENUSTATE.None;
                    Invoke("MoregamesClick", StaticVariables._fButtonClickAnimationTime);
                }

                /*All Levels*/
                else if (_btnName == "AllLevels")
                {
                    // Purchases go straight to StorePageHandler without changing the state; its
                    // success callback closes the store and reopens the menu.
                    StorePageHandler.Instance.OnStoreButtonClick(eBUTTON_CALL_STATE.UnlockAllLevels);
                }

                /*All Cats*/
                else if (_btnName == "AllCats")
                {
                    StorePageHandler.Instance.OnStoreButtonClick(eBUTTON_CALL_STATE.UnlockAllCats);
                }

                /*Both*/
                else if (_btnName == "AllLevelsAndCats")
                {
                    StorePageHandler.Instance.OnStoreButtonClick(eBUTTON_CALL_STATE.UnlockAllLevels_Cats);
                }

                break;

                /*Daily Bonus*/
            case e_MENUSTATE.DailyBonus:
                // Clicks are ignored while the daily bonus popup owns the state; the claim goes
                // through onDailyBonusClaim instead.
                break;

            case e_MENUSTATE.Exit:
                /*Exit Page*/
                if (_btnName == "Exit")
                {
                    StaticVariables.mMenuState = e_MENUSTATE.None;
                    // OnExitClick sets the state back to Menu before making the platform exit
                    // call.
                    Invoke("OnExitClick", StaticVariables._fButtonClickAnimationTime);

                }
                /*Back Action*/
                else if (_btnName == "Play" || _btnName == StaticVariables._backButtonString)
                {
                    // Play acts as the cancel button on the exit popup; CloseExitPage returns the
                    // state to Menu.
                    StaticVariables.mMenuState = e_MENUSTATE.None;
                    Invoke("CloseExitPage", StaticVariables._fButtonClickAnimationTime);
                }
                break;
        }
    }

    /// <summary>
    /// The five handlers from here share one shape: restore the state saved by OnButtonClick, then
    /// forward a request to ExternalInterfaceHandler with an empty string and no callback.
    /// </summary>
    void MoregamesClick()
    {
        StaticVariables.mMenuState = mPrevState;
        ExternalInterfaceHandler.Instance.OnExternalCallFromGame(eBUTTON_CALL_STATE.MoreGames, string.Empty, null);
    }

    void LeaderBoardClick()
    {
        StaticVariables.mMenuState = mPrevState;
        ExternalInterfaceHandler.Instance.OnExternalCallFromGame(eBUTTON_CALL_STATE.ShowLeaderboard, string.Empty, null);
    }

    void AchievementsClick()
    {
        StaticVariables.mMenuState = mPrevState;
        ExternalInterfaceHandler.Instance.OnExternalCallFromGame(eBUTTON_CALL_STATE.ShowAchievement, string.Empty, null);
    }

    void SigninClick()
    {
        StaticVariables.mMenuState = mPrevState;
        ExternalInterfaceHandler.Instance.OnExternalCallFromGame(eBUTTON_CALL_STATE.SignIn, string.Empty, null);
    }

    void PromoClick()
    {
        StaticVariables.mMenuState = mPrevState;
        ExternalInterfaceHandler.Instance.OnExternalCallFromGame(eBUTTON_CALL_STATE.PromoCode, string.Empty, null);
    }


    /* O N   S T A R T */
    void SetDataOnStart()
    {
        /*Unlocked cats*/
        if (!PlayerPrefs.HasKey(StaticVariables._sUnlockedCatDetails))
        {
            // Each key is written only when missing, so existing progress is not reset on later
            // launches; StorePageHandler counts all cats as owned only on an exact match with the
            // all-ones string.
            PlayerPrefs.SetString(StaticVariables._sUnlockedCatDetails, "1000000000");
        }

        /*Unlocked levels*/
        if (!PlayerPrefs.HasKey(StaticVariables._sUnlockedLevelsDetails))
        {
            // Level progress starts at 1; StorePageHandler treats any value of at least
            // _iTotalLevel as all levels unlocked.
            PlayerPrefs.SetInt(StaticVariables._sUnlockedLevelsDetails, 1);
        }

        /*Cap Unlock details*/
        if (!PlayerPrefs.HasKey(StaticVariables._sCatCapUnlock))
        {
            PlayerPrefs.SetString(StaticVariables._sCatCapUnlock, "00000");
        }

        /*Glass Unlock details*/
        if (!PlayerPrefs.HasKey(StaticVariables._sCatGlassUnlock))
        {
            PlayerPrefs.SetString(StaticVariables._sCatGlassUnlock, "00000");
        }

        /*Tie Unlock details*/
        if (!PlayerPrefs.HasKey(StaticVariables._sCatTieUnlock))
        {
            PlayerPrefs.SetString(StaticVariables._sCatTieUnlock, "00000");
        }

        /*Total Coins*/
        if (!PlayerPrefs.HasKey(StaticVariables._sTotalCoins))
        {
            // Coins start at 0; coin-pack purchases in StorePageHandler add to this key.
            PlayerPrefs.SetInt(StaticVariables._sTotalCoins, 0);
        }
    }

    /* M E N U   P A G E */
    public void ShowMenuPage()
    {
        // None keeps clicks blocked while the page animates in; the target state Menu is handed to
        // the entry coroutine.
        StaticVariables.mMenuState = e_MENUSTATE.None;
        _gMenuPage.SetActive(true);
        StartCoroutine(_gMenuPage.GetComponent<MenuPopUpEffects>().OnEntryAnimation(e_MENUSTATE.Menu));
    }

    void CloseMenuPage()
    {
        // Only animates the page out; the state is left to whichever page opens next.
        StartCoroutine(_gMenuPage.GetComponent<MenuPopUpEffects>().OnExitAnimation());
    }

    void OnPlayClick()
    {
        // The target scene is kept in a static field, which survives the LoadScene call that
        // replaces the menu scene with the loading scene.
        StaticVariables._sSceneToLoad = "CatSelection";
        SceneManager.LoadScene("LoadingScene");
    }

    public void ChangeToSignOut()
    {
        // Expects the sign-in button's first child to carry a UI Text.
        _SignInBtn.transform.GetChild(0).GetComponent<UnityEngine.UI.Text>().text = "Sign In";
    }

    public void CheckSignin()
    {
        // Uses the Prime31 Play Game Services sign-in check to choose the button label; Start
        // calls it 1 s after load.
        if (Prime31.PlayGameServices.isSignedIn())
        {
            _SignInBtn.transform.GetChild(0).GetComponent<UnityEngine.UI.Text>().text = "Sign Out";
        }

        else
        {
            _SignInBtn.transform.GetChild(0).GetComponent<UnityEngine.UI.Text>().text = "Sign In";
        }
    }

    /* S E T T I N G S */
    void ShowSettingsPage()
    {
        // Hides the social button before the settings page opens; CloseSettingsPage shows it
        // again.
        ExternalInterfaceHandler.Instance.OnExternalCallFromGame(eBUTTON_CALL_STATE.HideGPlus, string.Empty, null);
        _gSettings.SetActive(true);
        StartCoroutine(_gSettings.GetComponent<MenuPopUpEffects>().OnEntryAnimation(e_MENUSTATE.Settings));
    }

    void CloseSettingsPage()
    {
        ExternalInterfaceHandler.Instance.OnExternalCallFromGame(eBUTTON_CALL_STATE.ShowGPlus, string.Empty, null);
        StartCoroutine(_gSettings.GetComponent<MenuPopUpEffects>().OnExitAnimation());
    }

    void OnSoundbuttonClick()
    {
        // Restores Settings before toggling, so the page becomes clickable again even when no
        // SoundManager exists.
        StaticVariables.mMenuState = e_MENUSTATE.Settings;
        if (SoundManager.Instance)
        {
            SoundManager.Instance.OnSoundButtonClick();
        }
    }

    /* S T O R E */
    void ShowStorePage()
    {
        ExternalInterfaceHandler.Instance.OnExternalCallFromGame(eBUTTON_CALL_STATE.HideGPlus, string.Empty, null);
        _gStore.SetActive(true);
        StartCoroutine(_gStore.GetComponent<MenuPopUpEffects>().OnEntryAnimation(e_MENUSTATE.Store));
    }

    /// <summary>
    /// Public so StorePageHandler can close the store after a purchase.
    /// </summary>
    public void CloseStorePage()
    {
        ExternalInterfaceHandler.Instance.OnExternalCallFromGame(eBUTTON_CALL_STATE.ShowGPlus, string.Empty, null);
        StartCoroutine(_gStore.GetComponent<MenuPopUpEffects>().OnExitAnimation());
    }

    /* E X I T   G A M E */
    void ShowExitPage()
    {
        // Runs immediately from the back button on the menu, where OnButtonClick has already set
        // the state to None.
        ExternalInterfaceHandler.Instance.OnExternalCallFromGame(eBUTTON_CALL_STATE.HideGPlus, string.Empty, null);
        _gExitGame.SetActive(true);
        StartCoroutine(_gExitGame.GetComponent<MenuPopUpEffects>().OnEntryAnimation(e_MENUSTATE.Exit));
    }

    void CloseExitPage()
    {
        ExternalInterfaceHandler.Instance.OnExternalCallFromGame(eBUTTON_CALL_STATE.ShowGPlus, string.Empty, null);
        StartCoroutine(_gExitGame.GetComponent<MenuPopUpEffects>().OnExitAnimation());
        // Returns the state to Menu right after starting the exit animation, so menu buttons
        // respond again.
        StaticVariables.mMenuState = e_MENUSTATE.Menu;
    }

    void OnExitClick()
    {
        Debug.Log("Exit-- ");
        StaticVariables.mMenuState = e_MENUSTATE.Menu;
        ExternalInterfaceHandler.Instance.OnExternalCallFromGame(eBUTTON_CALL_STATE.Exit, string.Empty, null);
    }
}
