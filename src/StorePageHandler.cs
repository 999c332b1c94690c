/*
 * Fills the store page with prices from ExternalInterfaceHandler and coin amounts from
 * StaticVariables each time it is enabled, and starts purchases through ExternalInterfaceHandler
 * with OnInAppSuccess as the callback. That callback records the purchase in PlayerPrefs and sends
 * the player back to the menu or to level selection, depending on StaticVariables.mCurrentScene.
 * It then hides unlock buttons whose content is already owned.
 */
using UnityEngine;

public class StorePageHandler : MonoBehaviour
{
    /// <summary>
    /// Set unconditionally in Awake; MenuPageHandler calls OnStoreButtonClick through it.
    /// </summary>
    public static StorePageHandler Instance;
    public UnityEngine.UI.Text txt_AllLevelsCost;
    public UnityEngine.UI.Text txt_AllCatsCost;
    public UnityEngine.UI.Text txt_AllLevelsAndCatsCost;
    public UnityEngine.UI.Text txt_AllPack1Cost;
    public UnityEngine.UI.Text txt_AllPack2Cost;
    public UnityEngine.UI.Text txt_AllPack3Cost;
    public UnityEngine.UI.Text txt_AllPack4Cost;
    public UnityEngine.UI.Text txt_AllPack5Cost;
    public UnityEngine.UI.Text txt_AllPack6Cost;
    public GameObject btn_LvlUnlock;
    public GameObject btn_CatUnlock;
    public GameObject btn_LvlCatUnlock;

    public UnityEngine.UI.Text _Shop1Count;
    public UnityEngine.UI.Text _Shop2Count;
    public UnityEngine.UI.Text _Shop3Count;
    public UnityEngine.UI.Text _Shop4Count;
    public UnityEngine.UI.Text _Shop5Count;
    public UnityEngine.UI.Text _Shop6Count;

    void Awake()
    {
        Instance = this;
    }

    void OnEnable()
    {
        if (Instance == null)
        {
            Instance = this; 
        }
        // Runs on every enable, so prices and button visibility are refreshed each time the store
        // page opens.
        SetCostForButtons();
        SetCoinCount();
    }

    void OnDisbale()
    {
        if (Instance)
        {
            Instance = null;
        }
    }

    void SetCostForButtons()
    {
        // Each Text field is optional and skipped when unassigned. Index mapping for
        // getStringForBuyButtons: 0 all cats, 1 all levels, 2 both, 3 to 8 coin packs 1 to 6.
        if (txt_AllLevelsCost)
        {
            txt_AllLevelsCost.text = ExternalInterfaceHandler.Instance.getStringForBuyButtons(1);
        }

        if (txt_AllCatsCost)
        {
            txt_AllCatsCost.text = ExternalInterfaceHandler.Instance.getStringForBuyButtons(0);
        }

        if (txt_AllLevelsAndCatsCost)
        {
            txt_AllLevelsAndCatsCost.text = ExternalInterfaceHandler.Instance.getStringForBuyButtons(2);

        }

        if (txt_AllPack1Cost)
        {
            txt_AllPack1Cost.text = ExternalInterfaceHandler.Instance.getStringForBuyButtons(3);
        }

        if (txt_AllPack2Cost)
        {
            txt_AllPack2Cost.text = ExternalInterfaceHandler.Instance.getStringForBuyButtons(4);
        }
        if (txt_AllPack3Cost)
        {
            txt_AllPack3Cost.text = ExternalInterfaceHandler.Instance.getStringForBuyButtons(5);
        }

        if (txt_AllPack4Cost)
        {
            txt_AllPack4Cost.text = ExternalInterfaceHandler.Instance.getStringForBuyButtons(6);
        }

        if (txt_AllPack5Cost)
        {
            txt_AllPack5Cost.text = ExternalInterfaceHandler.Instance.getStringForBuyButtons(7);
        }

        if (txt_AllPack6Cost)
        {
            txt_AllPack6Cost.text = ExternalInterfaceHandler.Instance.getStringForBuyButtons(8);
        }

       

        // Hides the unlock buttons once the prices are set.
        CheckForButtonEnable();
    }

    public void OnStoreButtonClick(eBUTTON_CALL_STATE idInApp)
    {
        // Passes an empty string; OnInAppSuccess receives the purchased state back.
        ExternalInterfaceHandler.Instance.OnExternalCallFromGame(idInApp,string.Empty, OnInAppSuccess);
    }

    /// <summary>
    /// Level unlocks store the full level count and cat unlocks the all-ones string; coin packs
    /// only set mValue here.
    /// </summary>
    void OnInAppSuccess(eBUTTON_CALL_STATE _btnState, string status)
    {
        int mValue = 0;
        switch (_btnState)
        {
            case eBUTTON_CALL_STATE.UnlockAllLevels:
                PlayerPrefs.SetInt(StaticVariables._sUnlockedLevelsDetails, StaticVariables._iTotalLevel);
                break;
            case eBUTTON_CALL_STATE.UnlockAllCats:
                PlayerPrefs.SetString(StaticVariables._sUnlockedCatDetails, "1111111111");
                break;
            case eBUTTON_CALL_STATE.UnlockAllLevels_Cats:
                PlayerPrefs.SetString(StaticVariables._sUnlockedCatDetails, "1111111111");
                PlayerPrefs.SetInt(StaticVariables._sUnlockedLevelsDetails, StaticVariables._iTotalLevel);
                break;
            case eBUTTON_CALL_STATE.CoinPack1:
                mValue = StaticVariables._iShop1Coin;
                break;
            case eBUTTON_CALL_STATE.CoinPack2:
                mValue = StaticVariables._iShop2Coin;
                break;
            case eBUTTON_CALL_STATE.CoinPack3:
                mValue = StaticVariables._iShop3Coin;
                break;
            case eBUTTON_CALL_STATE.CoinPack4:
                mValue = StaticVariables._iShop4Coin;
                break;
            case eBUTTON_CALL_STATE.CoinPack5:
                mValue = StaticVariables._iShop5Coin;
                break;
            case eBUTTON_CALL_STATE.CoinPack6:
                mValue = StaticVariables._iShop6Coin;
                break;
        }

        // Unlock-only purchases leave mValue at 0, so the coin total is untouched. Example: 40
        // saved coins and a pack worth 100 store 140.
        if (mValue > 0)
        {
            mValue = PlayerPrefs.GetInt(StaticVariables._sTotalCoins) + mValue;
            PlayerPrefs.SetInt(StaticVariables._sTotalCoins, mValue);
        }

        // Leaves the store the way a Home or Back click would in the current scene.
        if (StaticVariables.mCurrentScene == e_SCENE_STATE.Menu)
        {
            MenuPageHandler.Instance.CloseStorePage();
            MenuPageHandler.Instance.ShowMenuPage();
        }
        else if (StaticVariables.mCurrentScene == e_SCENE_STATE.LevelSelection)
        {
            LevelSelectionManager.Instance.OnButtonClick("Back");
        }

        /*To Check if all have been bought*/
        CheckForButtonEnable();
    }

    /*In-App Purchases*/
    void CheckForButtonEnable()
    {
        // Buttons are only ever hidden here, never shown again; the combined button is hidden only
        // when both single unlocks are owned.
        bool mIsAllLevelsBtnActive = false;
        bool mIsAllCatsBtnActive = false;

        if (PlayerPrefs.GetInt(StaticVariables._sUnlockedLevelsDetails) >= StaticVariables._iTotalLevel)
        {
            mIsAllLevelsBtnActive = true;
            if (btn_LvlUnlock)
            {
                btn_LvlUnlock.SetActive(false);
            }
        }

        // Only an exact match with the all-ones string counts as all cats owned.
        if (PlayerPrefs.GetString(StaticVariables._sUnlockedCatDetails) == "1111111111")
        {
            mIsAllCatsBtnActive = true;
            if (btn_CatUnlock)
            {
                btn_CatUnlock.SetActive(false);
            }
        }

        if (mIsAllLevelsBtnActive && mIsAllCatsBtnActive)
        {
            if (btn_LvlCatUnlock)
            {
                btn_LvlCatUnlock.SetActive(false);
            }
        }

    }

    void SetCoinCount()
    {
        if (_Shop1Count)
        {
            // Concatenating with an empty string turns the int amount into text.
            _Shop1Count.text = "" + StaticVariables._iShop1Coin;
        }
        if (_Shop2Count)
        {
            _Shop2Count.text = "" + StaticVariables._iShop2Coin;
        }
        if (_Shop3Count)
        {
            _Shop3Count.text = "" + StaticVariables._iShop3Coin;
        }
        if (_Shop4Count)
        {
            _Shop4Count.text = "" + StaticVariables._iShop4Coin;
        }
        if (_Shop5Count)
        {
            _Shop5Count.text = "" + StaticVariables._iShop5Coin;
        }
        if (_Shop6Count)
        {
            _Shop6Count.text = "" + StaticVariables._iShop6Coin;
        }
    }
}
