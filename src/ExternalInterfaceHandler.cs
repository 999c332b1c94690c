/*
 * Routes menu and gameplay button actions to outside services: Play Games sign-in, leaderboards
 * and achievements, Google IAB purchases, staged ads, sharing, rating and feedback. A single
 * instance is created on first access and kept across scene loads. OnExternalCallFromGame stores
 * the caller's callback, data string and button state, then switches on the state. Purchase
 * results later reach OnReturn, which reports back through that stored callback. Sign-in events
 * are subscribed in OnEnable and removed in OnDisable. When the player is signed out, asking for
 * achievements or a leaderboard sets a pending flag, and the sign-in success handler then opens
 * that screen.
 */
using UnityEngine;
using Prime31;
using System.Diagnostics;

public class ExternalInterfaceHandler : MonoBehaviour
{
	/// <summary>
	/// Callback shape for reporting an action's outcome: the button state it belongs to plus a
	/// free-form status string.
	/// </summary>
	public  delegate void ExternalInterfaceCallBack(eBUTTON_CALL_STATE _btnState, string _status);
	/// <summary>
	/// Only the latest caller's callback is kept; every OnExternalCallFromGame call replaces it,
	/// with null when none is passed.
	/// </summary>
	public ExternalInterfaceCallBack OnInterfaceCallback;
	
	private static ExternalInterfaceHandler mInstance = null;
	
	/// <summary>
	/// Creates a named GameObject carrying this component on first access and marks it
	/// DontDestroyOnLoad, so later scenes reuse the same handler.
	/// </summary>
	public static ExternalInterfaceHandler Instance
	{
		get
		{
			if(mInstance == null)
			{
				GameObject _go = new GameObject();
				_go.name = "ExternalInterfaceHandler";
				DontDestroyOnLoad(_go);
				_go.AddComponent<ExternalInterfaceHandler>();
				mInstance = _go.GetComponent<ExternalInterfaceHandler>();
			}
			
			return mInstance;
		}
	}
	
	/// <summary>
	/// The data string from the last call; OnReturn reports its own _status argument instead.
	/// </summary>
	private string _status = string.Empty;
	/// <summary>
	/// State of the last call, which OnReturn reports when it is called without an explicit state.
	/// </summary>
	private eBUTTON_CALL_STATE mButtonState;
	private string[] _AchievementIDs = new string[]{};
	/// <summary>
	/// Current level captured when ShowAds is handled; the delayed ad methods read it seconds
	/// later.
	/// </summary>
	private int AdLevelNo;
	
	public void OnExternalCallFromGame(eBUTTON_CALL_STATE _touchState, string _dataToPass = "" , 
																			ExternalInterfaceCallBack onCallBack = null, 
																							eACHIEVEMENTS_STATE _achievementId = eACHIEVEMENTS_STATE.None,
																							eADS_STATE mAdsState = eADS_STATE.None)
	{
		// These three are stored before the switch so a later OnReturn, such as one fired after a
		// purchase, can still tell which action it answers.
		OnInterfaceCallback = onCallBack;
		_status = _dataToPass;
		mButtonState = _touchState;

		// Cleared on every call, so this flag only survives until the next button action.
		StaticVariables.b_IsMenuPageShare = false;
		switch(_touchState)
		{
            case eBUTTON_CALL_STATE.None:
                {
                    print("Test call");
                }
                break;

            case eBUTTON_CALL_STATE.FirstTimeSignIn:
                {
                    print("Sign in");
                    GP_Authentication();
                }
                break;

            case eBUTTON_CALL_STATE.SignIn:
                {
                    print("Sign in");
                    GP_SignIn();
                }
                break;

            case eBUTTON_CALL_STATE.SignOut:
                {
                    print("Sign out");
                }
                break;

            case eBUTTON_CALL_STATE.Rateit:
                {
                    Application.OpenURL("market://details?id=com.pelvivik.catsimulator3dfree");
                }
                break;

            case eBUTTON_CALL_STATE.ShowAchievement:
                {
                    ShowAchievements();
                }
                break;

            case eBUTTON_CALL_STATE.ShowLeaderboard:
				{
					ShowLeaderboard();
				}
				break;

            case eBUTTON_CALL_STATE.Share:
                {
                    StaticVariables.isContentShare = false;
                    gameConfigs.mee.ShareNativePopup(gameConfigs.mee.shareIconLink, gameConfigs.mee.gameName, "Enjoy Cats Cuteness.!!");
                }
                break;

            case eBUTTON_CALL_STATE.FBConnect:
                {
                    StaticVariables.isContentShare = false;
                    // On the matching OnReturn with FBConnect, the reward-share popup opens if the
                    // shared key is absent from PlayerPrefs.
                    FBLoginButton.Obj.extClick("FBConnect_Login");
                }
                break;

            case eBUTTON_CALL_STATE.Share_Content:
                {
                    // Both Share_Content and FBShare send "shareOnly"; only isContentShare tells
                    // them apart downstream.
                    StaticVariables.isContentShare = true;
                    FBLoginButton.Obj.extClick("shareOnly");
                }
                break;

            case eBUTTON_CALL_STATE.FBShare:
                {
                    StaticVariables.isContentShare = false;
                    FBLoginButton.Obj.extClick("shareOnly");
                }
                break;

            case eBUTTON_CALL_STATE.MoreGames:
				{
					GameConfigs2015.moreGames();
				}
				break;

            case eBUTTON_CALL_STATE.PromoCode:
				{
					print ("Promo Code");
                    GameConfigs2015.mee.OnShowPromoCode("Enter Promo Code to get" + GameConfigs2015.mee.PromoCoins + " Coins for Free..!!");
				}
				break;

            case eBUTTON_CALL_STATE.FeedBack:
				{
					gameConfigs.mee.sendGmailFeebBack("Feedback Cat Simulator 3D - Free", string.Empty);
				}
				break;

            case eBUTTON_CALL_STATE.FBLike:
                {
                    Application.OpenURL("fb://page/100000000000000");
                }
                break;

            case eBUTTON_CALL_STATE.ShowGPlus:
                {
                    PlusButtonsAPIExample.mee.ShoweButtons();
                }
                break;

            case eBUTTON_CALL_STATE.HideGPlus:
                {
                    PlusButtonsAPIExample.mee.HideButtons();
                }
                break;

            // Only mAdsState chooses the ad. For example, LevelComplete goes through LC_AD, and
            // after gameConfigs.LcAdDelay seconds runActions(LEVELCOMPLETE_page, AdLevelNo) runs.
            // None only logs.
            case eBUTTON_CALL_STATE.ShowAds:
                {
                    AdLevelNo = StaticVariables._iCurrentLevel;
                    if (mAdsState == eADS_STATE.None)
                    {
                        print("No Ads");
                    }
                    else if (mAdsState == eADS_STATE.GamePlay)
                    {
                        InGame_Ad_INT();
                    }
                    else if (mAdsState == eADS_STATE.LevelComplete)
                    {
                        LC_AD();
                    }
                    else if (mAdsState == eADS_STATE.Menu)
                    {
                        Menu_Ad_INT();
                    }
                    else if (mAdsState == eADS_STATE.LevelFailed)
                    {
                        LF_AD();
                    }
                    else if (mAdsState == eADS_STATE.StartAdLoading)
                    {
                        LoadAd();
                    }
                }
                break;

            case eBUTTON_CALL_STATE.Exit:
                {
                    Application.Quit();
                }
                break;

            case eBUTTON_CALL_STATE.SubmitScore:
                {
                    int _score = 0;
                    // When _dataToPass isn't an integer, TryParse leaves _score at 0 and 0 is
                    // submitted; the log shows the parse success flag rather than the score.
                    print("Score To Submit  : " + int.TryParse(_dataToPass, out _score));
                    PlayGameServices.submitScore(GSConfig.LeaderBoardID, _score);
                }
                break;

            case eBUTTON_CALL_STATE.SubmitAchievement:
                {
                    submitAchievementCall(_achievementId);
                }
                break;

            case eBUTTON_CALL_STATE.RemoveAds:
                {
                }
                break;
			// Each purchase string is an index into InAppPurchaseManager.allSkus: cats "0", levels
			// "1", both "2", and coin packs 1 to 6 map to "3" through "8".
			case eBUTTON_CALL_STATE.UnlockAllLevels:
				{
					OnInAppClick("1");
				}
				break;
			case eBUTTON_CALL_STATE.UnlockAllCats:
				{
					OnInAppClick("0");
				}
				break;
			case eBUTTON_CALL_STATE.UnlockAllLevels_Cats:
				{
					OnInAppClick("2");
				}
				break;
			case eBUTTON_CALL_STATE.CoinPack1:
				{
					OnInAppClick("3");
				}
				break;
			case eBUTTON_CALL_STATE.CoinPack2:
				{
					OnInAppClick("4");
				}
				break;
			case eBUTTON_CALL_STATE.CoinPack3:
				{
					OnInAppClick("5");
				}
				break;
			case eBUTTON_CALL_STATE.CoinPack4:
				{
					OnInAppClick("6");
				}
				break;
			case eBUTTON_CALL_STATE.CoinPack5:
				{
					OnInAppClick("7");
				}
				break;
			case eBUTTON_CALL_STATE.CoinPack6:
				{
					OnInAppClick("8");
				}
				break;
            case eBUTTON_CALL_STATE.UnlockCats_Native:
                {
                    UnlockCatsNative();
                }
                break;
            case eBUTTON_CALL_STATE.UnlockLevels_Native:
                {
                    UnlockLevelsNative();
                }
                break;

            case eBUTTON_CALL_STATE.Rate_Native:
                {
                    RateNative();
                }
                break;

            case eBUTTON_CALL_STATE.Share_Native:
                {
                    ShareNative();
                }
                break;
		}
	}

    /// <summary>
    /// Maps an achievement enum to its GSConfig id. Any unmatched state, such as None, leaves the
    /// id empty, and the check below then skips the unlock call.
    /// </summary>
    void submitAchievementCall(eACHIEVEMENTS_STATE _state)
    {
        string _currAchievementId = string.Empty;
        switch (_state)
        {
            case eACHIEVEMENTS_STATE.Unlock2ndCat:
                {
                    _currAchievementId = GSConfig.ACH_1;
                }
                break;

            case eACHIEVEMENTS_STATE.UnlockAllCats:
                {
                    _currAchievementId = GSConfig.ACH_2;
                }
                break;

            case eACHIEVEMENTS_STATE.DecorateAnyCat:
                {
                    _currAchievementId = GSConfig.ACH_3;
                }
                break;

            case eACHIEVEMENTS_STATE.Collect500CoinsInGames:
                {
                    _currAchievementId = GSConfig.ACH_4;
                }
                break;

            case eACHIEVEMENTS_STATE.AllLevelsWith3Star:
                {
                    _currAchievementId = GSConfig.ACH_5;
                }
                break;

            case eACHIEVEMENTS_STATE.Swim:
                {
                    _currAchievementId = GSConfig.ACH_6;
                }
                break;
            case eACHIEVEMENTS_STATE.Tv_15:
                {
                    _currAchievementId = GSConfig.ACH_7;
                }
                break;
            case eACHIEVEMENTS_STATE.RotatingWheel_10:
                {
                    _currAchievementId = GSConfig.ACH_8;
                }
                break;

            case eACHIEVEMENTS_STATE.HitByCar_5:
                {
                    _currAchievementId = GSConfig.ACH_9;
                }
                break;

            case eACHIEVEMENTS_STATE.Continuos3Days:
                {
                    _currAchievementId = GSConfig.ACH_10;
                }
                break;
        }

        if (_currAchievementId != string.Empty)
        {
            print("Submit achievemetn call " + _currAchievementId);
            PlayGameServices.unlockAchievement(_currAchievementId);
        }
    }
	
	/// <summary>
	/// When true, purchases skip Google IAB and OnReturn fires at once, reporting the stored button
	/// state with an empty status.
	/// </summary>
	private bool isTesting = false;
	
	/// <summary>
	/// int.Parse throws on non-numeric text, and the parsed index must be within allSkus.
	/// </summary>
	void OnInAppClick(string _InAppID)
	{
		if(isTesting)
		{
			OnReturn ();
		}
		else
		{
			GoogleIAB.purchaseProduct (InAppPurchaseManager.allSkus[int.Parse(_InAppID)]);
		}
	}
	
	/// <summary>
	/// Passing None means "the state of the last OnExternalCallFromGame". For example, after an
	/// UnlockAllCats call, OnReturn() invokes the callback with (UnlockAllCats, ""). The _status
	/// parameter hides the field of the same name.
	/// </summary>
	public void OnReturn(eBUTTON_CALL_STATE mState = eBUTTON_CALL_STATE.None, string _status = "")
	{
	 	if(mState == eBUTTON_CALL_STATE.None)
			mState = mButtonState;
		
		if(OnInterfaceCallback != null)
			OnInterfaceCallback(mState, _status);

        if (mState == eBUTTON_CALL_STATE.FBConnect && !PlayerPrefs.HasKey(StaticVariables._IsCatShared))
        {
            StaticVariables.isContentShare = false;
            FBShare_OnLogin();
        }
	}

    private string[] _inAppCost = {"Rz 123","Rs 254","Rs 100.00","Rs 200.00","Rs 300.00","Rs 1,234.00","Rs 6,543.21","Rs 199.33","Rs 599.33","Rs 5990.33"};
	
	/// <summary>
	/// Reads a PlayerPrefs string keyed by the SKU id at buttonId, falling back to "Buy"; buttonId
	/// must be a valid allSkus index.
	/// </summary>
	public string getStringForBuyButtons(int buttonId)
	{
		return PlayerPrefs.GetString(InAppPurchaseManager.allSkus[buttonId],"Buy");
	}
	
	/// <summary>
	/// Invoke locates its target by method name, so renaming LC_AD_WITH_DELAY would silently stop
	/// the ad. The level-failed path uses the same LcAdDelay.
	/// </summary>
	void LC_AD()
	{
		UnityEngine.Debug.Log("AD LEVEL COMPLETE");
		Invoke("LC_AD_WITH_DELAY",gameConfigs.LcAdDelay);
	}
	void LF_AD()
	{
		UnityEngine.Debug.Log("AD LEVEL FAILED");
		Invoke("LF_AD_WITH_DELAY",gameConfigs.LcAdDelay);
	}
	
	void LoadAd()
	{
		UnityEngine.Debug.Log("Load AD -- ");
        // Skips the call when gameConfigs.mee isn't available, since the handler can run before
        // that object exists.
        if (gameConfigs.mee)
		    gameConfigs.mee.loadAdmobForMenu();
	}
	public void InGame_Ad_INT()
	{		
		UnityEngine.Debug.Log("AD INGAME");
        if (gameConfigs.mee)
		    gameConfigs.mee.runActions(gameConfigs.INGAME_page , AdLevelNo);
	}
	public void Menu_Ad_INT()
	{
		UnityEngine.Debug.Log("AD MENU");
        if (gameConfigs.mee)
		    gameConfigs.mee.runActions(gameConfigs.MENU_page , AdLevelNo);

        // Runs even when gameConfigs.mee is missing, so the plus buttons are hidden whenever the
        // menu ad is requested.
        PlusButtonsAPIExample.mee.HideButtons();
	}
	public void StartAdsFromLEvelSelection()
	{
        if (gameConfigs.mee)
		    gameConfigs.mee.loadAdmobForMenu();
	}
	
    void LC_AD_WITH_DELAY()
	{
        if (gameConfigs.mee)
		    gameConfigs.mee.runActions(gameConfigs.LEVELCOMPLETE_page , AdLevelNo);
	}	
    void LF_AD_WITH_DELAY()
	{
        if (gameConfigs.mee)
		    gameConfigs.mee.runActions(gameConfigs.LEVELFAIL_page , AdLevelNo);
	}
	
    /// <summary>
    /// Acts as a toggle. It authenticates when signed out; otherwise it signs out and refreshes the
    /// menu's sign-in button.
    /// </summary>
    public void GP_SignIn()
    {
        UnityEngine.Debug.Log("*** SIGN IN BTN __");
        if (!PlayGameServices.isSignedIn())
        {
            PlayGameServices.authenticate();
        }
        else
        {
            PlayGameServices.signOut();
            CheckSignInTexture("Out");
        }
    }
    /// <summary>
    /// The argument is ignored; the menu is updated only while MenuScene is the loaded level.
    /// </summary>
    public void CheckSignInTexture(string bb = "null")
    {
        if (Application.loadedLevelName == "MenuScene")
        {
            MenuPageHandler.Instance.ChangeToSignOut();
        }
    }
    /// <summary>
    /// Authenticates only on the first run. The PlayingForFirstTime key is written right after the
    /// request, whatever its outcome, so later launches never auto-sign-in.
    /// </summary>
    public void GP_Authentication()
    {
        if (!PlayerPrefs.HasKey("PlayingForFirstTime"))
        {
            PlayGameServices.authenticate();
            PlayerPrefs.SetInt("PlayingForFirstTime", 1);
        }
    }

    /// <summary>
    /// GPGManager events are static, so each subscription here must be matched by the removal in
    /// OnDisable to avoid duplicate or stale handlers.
    /// </summary>
    public void OnEnable()
    {
        // Listen for the events we are interested in

        // auth success/failed events. In case of failure you probably want to automatically rerty to sign the user in at some point
        GPGManager.authenticationSucceededEvent += HandleauthenticationSucceededEvent;
        GPGManager.authenticationFailedEvent += HandleauthenticationFailedEvent;

        // signout
        GPGManager.userSignedOutEvent += userSignedOutEvent;
        
    }

    void HandleauthenticationFailedEvent(string obj)
    {
        UnityEngine.Debug.Log("Authentication failed :: " + obj);
    }

    void OnDisable()
    {
        // Remove all the event handlers
        GPGManager.authenticationSucceededEvent -= HandleauthenticationSucceededEvent;
        GPGManager.authenticationFailedEvent -= HandleauthenticationFailedEvent;

        // signout
        GPGManager.userSignedOutEvent -= userSignedOutEvent;
    }


    void userSignedOutEvent()
    {
        CheckSignInTexture("Out");
    }

    /// <summary>
    /// Opens the achievements or leaderboard the player asked for before signing in, using the
    /// pending flags set by ShowAchievements and ShowLeaderboard, then refreshes the menu's sign-in
    /// state.
    /// </summary>
    void HandleauthenticationSucceededEvent(string obj)
    {
        if (GameConfigs2015.ShowAchievementsOnSignIn)
            ShowAchievements();
        
        if (GameConfigs2015.ShowLeaderBoardsOnSignIn)
            ShowLeaderboard();

        if (GameConfigs2015.ShowSavedGamessOnSignIn)
        {
        }
        if (Application.loadedLevelName == "MenuScene")
        {
            MenuPageHandler.Instance.CheckSignin();
        }
    }


    /// <summary>
    /// When signed in, clears the pending flag and shows achievements; otherwise sets the flag and
    /// starts authentication, so the success handler finishes the request.
    /// </summary>
    void ShowAchievements()
    {
        if (PlayGameServices.isSignedIn())
        {
            GameConfigs2015.ShowAchievementsOnSignIn = false;
            PlayGameServices.showAchievements();
        }
        else
        {
            GameConfigs2015.ShowAchievementsOnSignIn = true;
            PlayGameServices.authenticate();
        }
    }

    /// <summary>
    /// Works like ShowAchievements but for the GSConfig leaderboard, using its own pending flag.
    /// </summary>
    void ShowLeaderboard()
    {
        if (PlayGameServices.isSignedIn())
        {
            GameConfigs2015.ShowLeaderBoardsOnSignIn = false;
            PlayGameServices.showLeaderboard(GSConfig.LeaderBoardID);
        }
        else
        {
            GameConfigs2015.ShowLeaderBoardsOnSignIn = true;
            PlayGameServices.authenticate();
        }
    }

    void RateNative()
    {
        NativePopUp.myScript.Show_Rate1();
    }

    void ShareNative()
    {
        NativePopUp.myScript.Show_Share();
    }

    void FBShare_OnLogin()
    {
        NativePopUp.myScript.Show_FBRewardShareOnLogin();
    }

    void UnlockLevelsNative()
    {
        NativePopUp.myScript.UnLockAllLevels();
    }

    void UnlockCatsNative()
    {
        NativePopUp.myScript.UnLockAllCats();
    }
}
