/*
 * Drives a cat selection menu where the player browses a row of cat models, previews hats, glasses
 * and ties on them, and spends saved coins to unlock them. Ownership is kept in PlayerPrefs as
 * strings of '0'/'1' flags, one character per cat or accessory, while the committed choices live
 * in StaticVariables and local fields hold what is currently on screen. UI buttons call
 * OnButtonClick, which sets the shared StaticVariables.mMenuState to None to block further clicks
 * and Invokes the real handler after the button animation; each handler sets the state back to
 * CatSelection when done. Cat switches run iTween paths, and touch stays off until the path's
 * completion callback turns it back on.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

/// <summary>
/// The Play, Buy and arrow buttons are shared by all four tabs, so each tab's check method rewrites
/// their visibility whenever that tab or item becomes active.
/// </summary>
public class CatSelectionHandler : MonoBehaviour
{
    /// <summary>
    /// Cat models in cat-number order: cat n (1-based, as in _iSelectedCat and the unlock string)
    /// is element n - 1. Each needs an Animator and a MenuAnimationController holding at least five
    /// hats, glasses and ties.
    /// </summary>
    public GameObject[] _Cats;
    public GameObject btn_NextCat;
    public GameObject btn_PrevCat;
    public GameObject btn_Play;
    public GameObject btn_Buy;
    public GameObject btn_FBConnect;
    public Text _CoinCount;
    /// <summary>
    /// Which tab of the menu is active. None is only the field's default before Start sets Cat, and
    /// with it every tab button stays dimmed.
    /// </summary>
    enum e_CatSelectionState
    {
        None,
        Cat,
        Cap,
        Tie,
        Glass
    }
    /// <summary>
    /// Chooses how OnButtonClick routes Next, Prev, Buy and item buttons, and which setup
    /// MovetoEnabledCatOnUpgrades runs.
    /// </summary>
    e_CatSelectionState mCatSelectionState;
    public Image _CatBtn;
    public Image _HatBtn;
    public Image _TieBtn;
    public Image _GlassBtn;
    float _fCatDistance;
    /// <summary>
    /// 1-based number of the cat on screen. While browsing it may be a locked cat, unlike
    /// StaticVariables._iCurrentCat, which only changes to an owned cat.
    /// </summary>
    int _iSelectedCat;

    /// <summary>
    /// Accessory being previewed for each type: 0 means none, and 1 to 5 select array element value
    /// - 1. The value is copied to StaticVariables only once that item is owned.
    /// </summary>
    int currentHat;
    int currentGlass;
    int currentTie;
    //Cat properties
    [Header("Cat Properties:")]
    public Text _CatName;
    public Image _AttackProperty;
    public Image _JumpProperty;
    public Image _SpeedProperty;
    public UpgradesHandler _UpgradeScript;

    /// <summary>
    /// Cleared when a cat walk starts and set again by EnableTouch from the tween's completion
    /// callback; while false, OnButtonClick ignores every button.
    /// </summary>
    bool isTouchEnabled = true;
    /// <summary>
    /// Used both as the x offset of off-screen cats (-2.7 on the left, 2.7 on the right) and as the
    /// walk tween time in seconds.
    /// </summary>
    float _fCatMovementSpeed = 2.7f;
    //Cat names
    public string[] _CatNamesString = new string[0];

    //Cat properties : Speed
    public float[] _CatSpeedValues = new float[0];
    //Cat properties: Jump
    public float[] _CatJumpValues = new float[0];
    //Cat properties : Attack
    public float[] _CatAttackValues = new float[0];

    void Awake()
    {
        // On first run default to cat 1, so later Substring and array lookups get a valid 1-based
        // index.
        if (!PlayerPrefs.HasKey(StaticVariables._sSelectedCat))
            PlayerPrefs.SetInt(StaticVariables._sSelectedCat, 1);

        // Awake runs before Start, so StaticVariables._iCurrentCat is ready when Start centres
        // that cat.
        StaticVariables._iCurrentCat = PlayerPrefs.GetInt(StaticVariables._sSelectedCat);
    }

    // Use this for initialization
    void Start()
    {
        UpdateCoinValues();
        // Centring must come before SetCatProperties, because it sets _iSelectedCat, which indexes
        // the name and stat arrays.
        SetSelectedCatInCenterOnStart();
        SetCatProperties();
        // First cat sound after 0.5 s, then one every 5 s.
        InvokeRepeating("PlayCatSound",0.5f,5f);
    }
    void CheckForCatsUnlock()
    {
    }

    public void OnInAppSuccess(eBUTTON_CALL_STATE mState, string _Status)
    {
        // Writes ten '1' characters, one per cat slot read by the ownership checks, so every cat
        // counts as owned. Any other state only runs the refresh below.
        if (mState == eBUTTON_CALL_STATE.UnlockAllCats)
        {
            PlayerPrefs.SetString(StaticVariables._sUnlockedCatDetails, "1111111111");
        }

        // Re-reads ownership of the shown cat and, if it is now owned, makes it the current cat.
        CheckForCatPurchasedOrNot();
        SetCurrentCatValuesAfterAnimation();
    }
    void PlayCatSound()
    {
        // Skipped when no SoundManager instance exists.
        if (SoundManager.Instance)
            SoundManager.Instance.OnCatSound();
    }
    public void OnButtonClick(string _btnStr)
    {
        if (!isTouchEnabled)
            return;
        // Only the CatSelection menu state is handled. Setting the state to None in a branch makes
        // any click before the invoked handler finishes fall through this switch and be ignored.
        switch (StaticVariables.mMenuState)
        {
            case e_MENUSTATE.CatSelection:
                // A tab button acts only when it is not already the active tab. It highlights the
                // tab at once and leaves repositioning the cat to ChangeSelections, which runs
                // after the button animation time.
                if (_btnStr.Equals("Cat") && mCatSelectionState != e_CatSelectionState.Cat)
                {
                    StaticVariables.mMenuState = e_MENUSTATE.None;
                    mCatSelectionState = e_CatSelectionState.Cat;
                    setSelectedEnabled();
                    Invoke("ChangeSelections", StaticVariables._fButtonClickAnimationTime);

                }
                else if (_btnStr.Equals("Cap") && mCatSelectionState != e_CatSelectionState.Cap)
                {
                    StaticVariables.mMenuState = e_MENUSTATE.None;
                    mCatSelectionState = e_CatSelectionState.Cap;
                    setSelectedEnabled();
                    Invoke("ChangeSelections", StaticVariables._fButtonClickAnimationTime);
                }
                else if (_btnStr.Equals("Tie") && mCatSelectionState != e_CatSelectionState.Tie)
                {
                    StaticVariables.mMenuState = e_MENUSTATE.None;
                    mCatSelectionState = e_CatSelectionState.Tie;
                    setSelectedEnabled();
                    Invoke("ChangeSelections", StaticVariables._fButtonClickAnimationTime);
                }
                else if (_btnStr.Equals("Glass") && mCatSelectionState != e_CatSelectionState.Glass)
                {
                    StaticVariables.mMenuState = e_MENUSTATE.None;
                    mCatSelectionState = e_CatSelectionState.Glass;
                    setSelectedEnabled();
                    Invoke("ChangeSelections", StaticVariables._fButtonClickAnimationTime);
                }
                else
                {
                    // Any other name is routed by the active tab; a name that fits no branch, such
                    // as Next on the hat tab, does nothing and leaves the menu state untouched.
                    switch (mCatSelectionState)
                    {
                        case e_CatSelectionState.Cat:
                            if (_btnStr.Equals("Next"))
                            {
                                StaticVariables.mMenuState = e_MENUSTATE.None;
                                // OnNextCatClick restores the menu state itself once it runs.
                                Invoke("OnNextCatClick", StaticVariables._fButtonClickAnimationTime);

                            }
                            else if (_btnStr.Equals("Prev"))
                            {
                                StaticVariables.mMenuState = e_MENUSTATE.None;
                                Invoke("OnPrevCatClick", StaticVariables._fButtonClickAnimationTime);
                            }
                            else if (_btnStr.Equals("Buy"))
                            {
                                StaticVariables.mMenuState = e_MENUSTATE.None;
                                Invoke("OnPurchaseCAT", StaticVariables._fButtonClickAnimationTime);
                            }
                            else if (_btnStr.Equals("Connect"))
                            {
                                StaticVariables.mMenuState = e_MENUSTATE.None;
                                // CheckForCatPurchasedOrNot shows the Connect button for a locked
                                // cat 2.
                                Invoke("OnPurchaseCATFBConnect", StaticVariables._fButtonClickAnimationTime);
                            }
                            break;
                        case e_CatSelectionState.Cap:

                            if (_btnStr.Equals("Buy"))
                            {
                                Debug.Log(mCatSelectionState);
                                StaticVariables.mMenuState = e_MENUSTATE.None;
                                Invoke("OnPurchaseHat", StaticVariables._fButtonClickAnimationTime);
                            }
                            else if (_btnStr.Equals("Hat1"))
                            {
                                // Item buttons leave the menu state alone and run at once.
                                // Example: Hat3 sets currentHat to 3, shows _Hats[2] on every cat
                                // and checks the third flag of the cap unlock string.
                                currentHat = 1;
                                OnHatUpgradeClick();
                            }
                            else if (_btnStr.Equals("Hat2"))
                            {
                                currentHat = 2;
                                OnHatUpgradeClick();
                            }
                            else if (_btnStr.Equals("Hat3"))
                            {
                                currentHat = 3;
                                OnHatUpgradeClick();
                            }
                            else if (_btnStr.Equals("Hat4"))
                            {
                                currentHat = 4;
                                OnHatUpgradeClick();
                            }
                            else if (_btnStr.Equals("Hat5"))
                            {
                                currentHat = 5;
                                OnHatUpgradeClick();
                            }

                            break;
                        case e_CatSelectionState.Glass:

                            if (_btnStr.Equals("Buy"))
                            {
                                Debug.Log(mCatSelectionState);
                                StaticVariables.mMenuState = e_MENUSTATE.None;
                                Invoke("OnPurchaseGlass", StaticVariables._fButtonClickAnimationTime);
                            }
                            else if (_btnStr.Equals("Glass1"))
                            {
                                // Same pattern as the hat items, using the glass unlock string and
                                // _Glass arrays.
                                currentGlass = 1;
                                OnGlassUpgradeClick();
                            }
                            else if (_btnStr.Equals("Glass2"))
                            {
                                currentGlass = 2;
                                OnGlassUpgradeClick();
                            }
                            else if (_btnStr.Equals("Glass3"))
                            {
                                currentGlass = 3;
                                OnGlassUpgradeClick();
                            }
                            else if (_btnStr.Equals("Glass4"))
                            {
                                currentGlass = 4;
                                OnGlassUpgradeClick();
                            }
                            else if (_btnStr.Equals("Glass5"))
                            {
                                currentGlass = 5;
                                OnGlassUpgradeClick();
                            }

                            break;
                        case e_CatSelectionState.Tie:
                            if (_btnStr.Equals("Buy"))
                            {
                                Debug.Log(mCatSelectionState);
                                StaticVariables.mMenuState = e_MENUSTATE.None;
                                Invoke("OnPurchaseTie", StaticVariables._fButtonClickAnimationTime);
                            }
                            else if (_btnStr.Equals("Tie1"))
                            {
                                // Same pattern for ties, using the tie unlock string and _Ties
                                // arrays.
                                currentTie = 1;
                                OnTieUpgradeClick();
                            }
                            else if (_btnStr.Equals("Tie2"))
                            {
                                currentTie = 2;
                                OnTieUpgradeClick();
                            }
                            else if (_btnStr.Equals("Tie3"))
                            {
                                currentTie = 3;
                                OnTieUpgradeClick();
                            }
                            else if (_btnStr.Equals("Tie4"))
                            {
                                currentTie = 4;
                                OnTieUpgradeClick();
                            }
                            else if (_btnStr.Equals("Tie5"))
                            {
                                currentTie = 5;
                                OnTieUpgradeClick();
                            }

                            break;
                    }


                }
                break;
        }


    }

    public void UpdateCoinValues()
    {
        // Shows the saved coin total; GetInt returns 0 when the key is missing.
        _CoinCount.text = string.Empty + PlayerPrefs.GetInt(StaticVariables._sTotalCoins);
    }

    /// <summary>
    /// Runs after a tab click animation. The cat is placed first, which also reseeds the preview
    /// index from the committed value; then every cat is redressed with the committed accessories,
    /// dropping any unowned preview.
    /// </summary>
    void ChangeSelections()
    {
        MovetoEnabledCatOnUpgrades();
        SetUpgradedModelsBasedOnSelected();
    }
    void setSelectedEnabled()
    {
        // Dims all four tab buttons to 65% opacity, then restores full opacity on the active tab
        // only.
        _CatBtn.color = new Color(1, 1, 1, 0.65f);
        _HatBtn.color = new Color(1, 1, 1, 0.65f);
        _TieBtn.color = new Color(1, 1, 1, 0.65f);
        _GlassBtn.color = new Color(1, 1, 1, 0.65f);
        switch (mCatSelectionState)
        {
            case e_CatSelectionState.Cap:

                _HatBtn.color = new Color(1, 1, 1, 1);
                break;
            case e_CatSelectionState.Cat:
                _CatBtn.color = new Color(1, 1, 1, 1);
                break;
            case e_CatSelectionState.Glass:
                _GlassBtn.color = new Color(1, 1, 1, 1);
                break;
            case e_CatSelectionState.Tie:
                _TieBtn.color = new Color(1, 1, 1, 1);
                break;
        }
    }
    /// <summary>
    /// Dresses every cat, shown or not, in the committed accessories from StaticVariables, so the
    /// look stays the same while switching cats. Example: _iCurrentCatGlass 2 activates _Glass[1];
    /// 0 leaves every glass hidden.
    /// </summary>
    void SetUpgradedModelsBasedOnSelected()
    {
        // Each cat's MenuAnimationController must hold at least five entries in each of the three
        // arrays, or the fixed loops go out of range.
        for (int j = 0; j < _Cats.Length; j++)
        {
            for (int i = 0; i < 5; i++)
            {
                _Cats[j].GetComponent<MenuAnimationController>()._Hats[i].SetActive(false);
            }
            for (int i = 0; i < 5; i++)
            {
                _Cats[j].GetComponent<MenuAnimationController>()._Glass[i].SetActive(false);
            }
            for (int i = 0; i < 5; i++)
            {
                _Cats[j].GetComponent<MenuAnimationController>()._Ties[i].SetActive(false);
            }
            if (StaticVariables._iCurrentCatGlass > 0)
                _Cats[j].GetComponent<MenuAnimationController>()._Glass[StaticVariables._iCurrentCatGlass - 1].SetActive(true);
            if (StaticVariables._iCurrentCatHat > 0)
                _Cats[j].GetComponent<MenuAnimationController>()._Hats[StaticVariables._iCurrentCatHat - 1].SetActive(true);
            if (StaticVariables._iCurrentCatTie > 0)
                _Cats[j].GetComponent<MenuAnimationController>()._Ties[StaticVariables._iCurrentCatTie - 1].SetActive(true);
        }

    }


    /// <summary>
    /// Snaps the row back to the current cat and sets up the controls for the newly active tab.
    /// </summary>
    void MovetoEnabledCatOnUpgrades()
    {
        // Drops a locked cat reached by browsing, since _iCurrentCat only ever holds an owned cat.
        _iSelectedCat = StaticVariables._iCurrentCat;

        for (int i = 0; i < _Cats.Length; i++)
        {
            // Cats before the selected one wait at x = -2.7 and the rest at +2.7, beside the
            // centre where the walk paths start and end. Example: selected cat 3 puts elements 0
            // and 1 left, element 2 at the centre and elements 3 onward right.
            if (i < (_iSelectedCat - 1))
            {
                _Cats[i].transform.localPosition = new Vector3(-_fCatMovementSpeed, _Cats[i].transform.localPosition.y, _Cats[i].transform.localPosition.z);
            }
            else
            {
                _Cats[i].transform.localPosition = new Vector3(_fCatMovementSpeed, _Cats[i].transform.localPosition.y, _Cats[i].transform.localPosition.z);
            }
            // Every cat except the selected one is deactivated; only the centre cat stays visible.
            if (i != (_iSelectedCat - 1))
            {
                _Cats[i].SetActive(false);
            }

        }
        // The selected cat is centred at x = 0 and set to idle.
        _Cats[(_iSelectedCat - 1)].SetActive(true);
        _Cats[(_iSelectedCat - 1)].transform.localPosition = new Vector3(0, _Cats[(_iSelectedCat - 1)].transform.localPosition.y, _Cats[(_iSelectedCat - 1)].transform.localPosition.z);
        _Cats[(_iSelectedCat - 1)].GetComponent<Animator>().SetTrigger("Idle");


        // The cat tab hides the upgrade panel and shows the arrows for browsing cats. Each
        // accessory tab opens its panel, seeds the preview index from the committed value, sets
        // the arrow images for that range and then hides the arrows, since item buttons pick
        // accessories there.
        if (mCatSelectionState == e_CatSelectionState.Cat)
        {
            _UpgradeScript.DisableUpgrades();
            CheckForCatNextAndPrevVisibility();
            SetNextAndPrevButtonDisableInUpgrades(true);

        }
        else if (mCatSelectionState == e_CatSelectionState.Cap)
        {
            _UpgradeScript.EnableUpgrades("Hat");
            currentHat = StaticVariables._iCurrentCatHat;
            CheckForHatNextPrevButton();
            SetNextAndPrevButtonDisableInUpgrades(false);
        }
        else if (mCatSelectionState == e_CatSelectionState.Glass)
        {
            _UpgradeScript.EnableUpgrades("Glass");
            currentGlass = StaticVariables._iCurrentCatGlass;
            CheckForGlassNextPrevButton();
            SetNextAndPrevButtonDisableInUpgrades(false);
        }
        else if (mCatSelectionState == e_CatSelectionState.Tie)
        {
            _UpgradeScript.EnableUpgrades("Tie");
            currentTie = StaticVariables._iCurrentCatTie;
            CheckForTieNextPrevButton();
            SetNextAndPrevButtonDisableInUpgrades(false);
        }

        // Play and Buy here reflect the cat's ownership whichever tab is active; restoring
        // CatSelection reopens the input OnButtonClick closed.
        CheckForCatPurchasedOrNot();
        StaticVariables.mMenuState = e_MENUSTATE.CatSelection;
    }
    /// <summary>
    /// Layout on scene start: opens on the cat tab and dresses every cat before placing them.
    /// </summary>
    void SetSelectedCatInCenterOnStart()
    {
        _iSelectedCat = StaticVariables._iCurrentCat;
        mCatSelectionState = e_CatSelectionState.Cat;
        setSelectedEnabled();
        SetUpgradedModelsBasedOnSelected();
        // Unlike MovetoEnabledCatOnUpgrades, only cats before the selected one are moved left, and
        // the others keep their scene positions. All are deactivated, then the selected one is
        // shown.
        for (int i = 0; i < _Cats.Length; i++)
        {
            if (i < (_iSelectedCat - 1))
            {
                _Cats[i].transform.localPosition = new Vector3(-_fCatMovementSpeed, _Cats[i].transform.localPosition.y, _Cats[i].transform.localPosition.z);
            }
            _Cats[i].SetActive(false);
        }
        _Cats[(_iSelectedCat - 1)].SetActive(true);
        _Cats[(_iSelectedCat - 1)].transform.localPosition = new Vector3(0, _Cats[(_iSelectedCat - 1)].transform.localPosition.y, _Cats[(_iSelectedCat - 1)].transform.localPosition.z);
        _Cats[(_iSelectedCat - 1)].GetComponent<Animator>().SetTrigger("Idle");
        CheckForCatNextAndPrevVisibility();
        CheckForCatPurchasedOrNot();
        StaticVariables.mMenuState = e_MENUSTATE.CatSelection;
    }
    /// <summary>
    /// Walks the row one cat to the right; does nothing on the last cat, the one numbered
    /// StaticVariables._iTotalCat.
    /// </summary>
    void OnNextCatClick()
    {
        if (_iSelectedCat >= StaticVariables._iTotalCat)
            return;
        StaticVariables.mMenuState = e_MENUSTATE.CatSelection;
        _iSelectedCat += 1;
        isTouchEnabled = false;
        // Activates the incoming cat before tweening it, since it was deactivated when it left the
        // screen.
        _Cats[(_iSelectedCat - 1)].SetActive(true);
        // The incoming cat follows the RightToCenter path over 2.7 s and carries the completion
        // callback that turns touch back on. The outgoing cat, element _iSelectedCat - 2, leaves
        // along CenterToLeft in 2.7 / 1.65, about 1.64 s, finishing well before the newcomer
        // arrives.
        iTween.MoveTo(_Cats[(_iSelectedCat - 1)], iTween.Hash("path", iTweenPath.GetPath("RightToCenter"), "time", _fCatMovementSpeed,
            "orienttopath", true, "easetype", iTween.EaseType.linear, "oncomplete", "OnDisablePrevCat", "oncompletetarget", this.gameObject));
        iTween.MoveTo(_Cats[(_iSelectedCat - 2)], iTween.Hash("path", iTweenPath.GetPath("CenterToLeft"), "time", _fCatMovementSpeed / 1.65f,
           "orienttopath", true, "easetype", iTween.EaseType.linear));
        // At 2.43 s, just before the walk ends, the stats update and the selection is saved; the
        // idle trigger follows 0.2 s later, at about 2.63 s.
        Invoke("RotateBackToNormal", _fCatMovementSpeed * 0.9f);
        // The leaving cat runs while the arriving one walks.
        _Cats[(_iSelectedCat - 2)].GetComponent<Animator>().SetTrigger("Run");
        _Cats[(_iSelectedCat - 1)].GetComponent<Animator>().SetTrigger("Walk");
    }


    /// <summary>
    /// iTween completion callback for both walk directions. It turns touch back on, then removes
    /// any leftover tween component and hides both neighbours of the selected cat, elements
    /// _iSelectedCat - 2 and _iSelectedCat, when they exist in _Cats.
    /// </summary>
    public void OnDisablePrevCat()
    {
        EnableTouch();
        if ((_iSelectedCat - 2) >= 0)
        {
            if (_Cats[(_iSelectedCat - 2)].GetComponent<iTween>())
                Destroy(_Cats[(_iSelectedCat - 2)].GetComponent<iTween>());
            _Cats[(_iSelectedCat - 2)].SetActive(false);
        }
        if (_iSelectedCat < _Cats.Length)
        {
            if (_Cats[(_iSelectedCat)].GetComponent<iTween>())
                Destroy(_Cats[(_iSelectedCat)].GetComponent<iTween>());
            _Cats[(_iSelectedCat)].SetActive(false);
        }
    }
    /// <summary>
    /// Turns touch back on, then removes any tween component from the cat at element _iSelectedCat
    /// + 1 and hides it.
    /// </summary>
    public void OnDisableNextCat()
    {
        EnableTouch();
        if ((_iSelectedCat + 1) < 0)
            return;
        if (_Cats[(_iSelectedCat + 1)].GetComponent<iTween>())
            Destroy(_Cats[(_iSelectedCat + 1)].GetComponent<iTween>());
        _Cats[(_iSelectedCat + 1)].SetActive(false);
    }

    /// <summary>
    /// Makes the shown cat the current one, for this session and in PlayerPrefs, only if its unlock
    /// flag is 1. Example: browsing onto locked cat 4 leaves the current cat unchanged. The stored
    /// string needs at least _iSelectedCat characters, and a non-digit flag makes int.Parse throw.
    /// </summary>
    public void SetCurrentCatValuesAfterAnimation()
    {
        string strTemp = PlayerPrefs.GetString(StaticVariables._sUnlockedCatDetails);
        strTemp = strTemp.Substring(_iSelectedCat - 1, 1);
        if (int.Parse(strTemp) == 1)
        {
            StaticVariables._iCurrentCat = _iSelectedCat;
            PlayerPrefs.SetInt(StaticVariables._sSelectedCat, _iSelectedCat);
        }
    }

    /// <summary>
    /// Mirror of OnNextCatClick; does nothing on cat 1.
    /// </summary>
    void OnPrevCatClick()
    {
        if (_iSelectedCat <= 1)
            return;
        _iSelectedCat -= 1;
        isTouchEnabled = false;
        _Cats[(_iSelectedCat - 1)].SetActive(true);
        StaticVariables.mMenuState = e_MENUSTATE.CatSelection;
        // The reversed paths run backward: the previous centre cat, element _iSelectedCat, goes
        // back to the right in about 1.64 s, while the newly selected cat walks in from the left
        // over 2.7 s and carries the completion callback.
        iTween.MoveTo(_Cats[(_iSelectedCat)], iTween.Hash("path", iTweenPath.GetPathReversed("RightToCenter"), "time", _fCatMovementSpeed / 1.65f
            , "orienttopath", true, "easetype", iTween.EaseType.linear));
        iTween.MoveTo(_Cats[(_iSelectedCat - 1)], iTween.Hash("path", iTweenPath.GetPathReversed("CenterToLeft"), "time", _fCatMovementSpeed,
        "orienttopath", true, "easetype", iTween.EaseType.linear, "oncomplete", "OnDisablePrevCat", "oncompletetarget", this.gameObject));
        Invoke("RotateBackToNormal", _fCatMovementSpeed * 0.9f);
        _Cats[(_iSelectedCat)].GetComponent<Animator>().SetTrigger("Run");
        _Cats[(_iSelectedCat - 1)].GetComponent<Animator>().SetTrigger("Walk");
    }

    /// <summary>
    /// Runs shortly before a walk ends. Stats always refresh; the selection is saved only on the
    /// cat tab.
    /// </summary>
    public void RotateBackToNormal()
    {
        SetCatProperties();
        if (mCatSelectionState == e_CatSelectionState.Cat)
        {
            SetCurrentCatValuesAfterAnimation();
        }
        Invoke("changeToWalk", 0.2f);
    }
    void changeToWalk()
    {
        // Sets the centred cat's Idle trigger.
        _Cats[(_iSelectedCat - 1)].GetComponent<Animator>().SetTrigger("Idle");
    }
    void EnableTouch()
    {
        isTouchEnabled = true;
        CheckForCatPurchasedOrNot();
        CheckForCatNextAndPrevVisibility();
    }

    /// <summary>
    /// Toggles only the Image component, so the arrow objects stay active. Example with _iTotalCat
    /// 10: cat 1 shows Next only, cat 10 Prev only, cat 5 both. When the total is 1, the first
    /// branch wins.
    /// </summary>
    void CheckForCatNextAndPrevVisibility()
    {
        if (_iSelectedCat <= 1)
        {
            btn_NextCat.GetComponent<Image>().enabled = true;
            btn_PrevCat.GetComponent<Image>().enabled = false;
        }
        else if (_iSelectedCat >= StaticVariables._iTotalCat)
        {
            btn_NextCat.GetComponent<Image>().enabled = false;
            btn_PrevCat.GetComponent<Image>().enabled = true;
        }
        else
        {
            btn_NextCat.GetComponent<Image>().enabled = true;
            btn_PrevCat.GetComponent<Image>().enabled = true;
        }
    }

    /// <summary>
    /// An owned cat shows Play. A locked one shows Buy, with its price written into the Text on the
    /// Buy button's first child, except cat 2, which shows the Connect button instead.
    /// </summary>
    public void CheckForCatPurchasedOrNot()
    {

        string strTemp = PlayerPrefs.GetString(StaticVariables._sUnlockedCatDetails);
        // Flag for cat n is character n - 1 of the unlock string; Substring throws if the string
        // is shorter.
        if (strTemp.Substring((_iSelectedCat - 1), 1) == "1")
        {
            btn_Play.SetActive(true);
            btn_Buy.SetActive(false);
            btn_FBConnect.SetActive(false);

        }
        else
        {
            btn_Play.SetActive(false);
            btn_Buy.SetActive(true);
            btn_FBConnect.SetActive(false);
            int _iCatCost = getCoinReqForCat();
            btn_Buy.transform.GetChild(0).GetComponent<Text>().text = string.Empty + _iCatCost;
            if (_iSelectedCat == 2)
            {
                btn_Buy.SetActive(false);
                btn_FBConnect.SetActive(true);
            }
        }
    }

    void OnPurchaseCATFBConnect()
    {
        // Input reopens after 0.25 s whether or not the external call succeeds; unlocking waits
        // for OnFBConnectInAppSuccess.
        Invoke("EnableCatSelectionStateAfterDelay", 0.25f);
        ExternalInterfaceHandler.Instance.OnExternalCallFromGame(eBUTTON_CALL_STATE.FBConnect, string.Empty, OnFBConnectInAppSuccess, eACHIEVEMENTS_STATE.None, eADS_STATE.None);
    }
    void EnableCatSelectionStateAfterDelay()
    {
        StaticVariables.mMenuState = e_MENUSTATE.CatSelection;
    }
    /// <summary>
    /// Callback passed to ExternalInterfaceHandler. It sets the flag of the cat selected when it
    /// runs, saves the string and refreshes as OnPurchaseCAT does, without any coin cost, then
    /// reports Unlock2ndCat if an achievement handler exists.
    /// </summary>
    public void OnFBConnectInAppSuccess(eBUTTON_CALL_STATE mState, string _status)
    {
        string sTempStr = PlayerPrefs.GetString(StaticVariables._sUnlockedCatDetails);
        // Rebuilds the string character by character; the result has the same length with one flag
        // set to '1'.
        char[] chrArr = sTempStr.ToCharArray();
        chrArr[_iSelectedCat - 1] = '1';
        sTempStr = string.Empty;
        for (int i = 0; i < chrArr.Length; i++)
        {
            sTempStr = sTempStr + string.Empty + chrArr[i];
        }

        PlayerPrefs.SetString(StaticVariables._sUnlockedCatDetails, sTempStr);
        StaticVariables.mMenuState = e_MENUSTATE.CatSelection;
        CheckForCatPurchasedOrNot();
        SetCurrentCatValuesAfterAnimation();
        if (AchivementHandler.Instance)
        {
            AchivementHandler.Instance.Unlock2ndCat();
        }
    }

    /// <summary>
    /// Buying with coins. Example: 500 coins and a cost of 300 leave 200. A cost equal to the total
    /// is allowed, since only a larger cost sends the player to the Store.
    /// </summary>
    void OnPurchaseCAT()
    {
        int _iCatCost = getCoinReqForCat();
        // Not enough coins: reopen input, ask LevelSelectionManager to open the Store and change
        // nothing else.
        if (_iCatCost > PlayerPrefs.GetInt(StaticVariables._sTotalCoins))
        {
            StaticVariables.mMenuState = e_MENUSTATE.CatSelection;
            LevelSelectionManager.Instance.OnButtonClick("Store");
            return;
        }
        int _iRemainingCoins = PlayerPrefs.GetInt(StaticVariables._sTotalCoins) - _iCatCost;
        PlayerPrefs.SetInt(StaticVariables._sTotalCoins, _iRemainingCoins);
        UpdateCoinValues();
        string sTempStr = PlayerPrefs.GetString(StaticVariables._sUnlockedCatDetails);
        char[] chrArr = sTempStr.ToCharArray();
        // Requires the unlock string to have at least _iSelectedCat characters, or the array index
        // throws.
        chrArr[_iSelectedCat - 1] = '1';
        sTempStr = string.Empty;
        for (int i = 0; i < chrArr.Length; i++)
        {
            sTempStr = sTempStr + string.Empty + chrArr[i];
        }

        PlayerPrefs.SetString(StaticVariables._sUnlockedCatDetails, sTempStr);
        StaticVariables.mMenuState = e_MENUSTATE.CatSelection;
        CheckForCatPurchasedOrNot();
        // The cat is now owned, so this also makes it the current cat and saves it.
        SetCurrentCatValuesAfterAnimation();
        if (AchivementHandler.Instance)
        {
            AchivementHandler.Instance.UnlockAllCats();
        }
    }
    /// <summary>
    /// Price for cats 1 to 10 from StaticVariables; any other number gives 0.
    /// </summary>
    int getCoinReqForCat()
    {
        int _iCatCost = 0;
        switch (_iSelectedCat)
        {
            case 1:
                _iCatCost = StaticVariables._iCat1Cost;
                break;
            case 2:
                _iCatCost = StaticVariables._iCat2Cost;
                break;
            case 3:
                _iCatCost = StaticVariables._iCat3Cost;
                break;
            case 4:
                _iCatCost = StaticVariables._iCat4Cost;
                break;
            case 5:
                _iCatCost = StaticVariables._iCat5Cost;
                break;
            case 6:
                _iCatCost = StaticVariables._iCat6Cost;
                break;
            case 7:
                _iCatCost = StaticVariables._iCat7Cost;
                break;
            case 8:
                _iCatCost = StaticVariables._iCat8Cost;
                break;
            case 9:
                _iCatCost = StaticVariables._iCat9Cost;
                break;
            case 10:
                _iCatCost = StaticVariables._iCat10Cost;
                break;
        }
        return _iCatCost;
    }
    /// <summary>
    /// Item button handler: previews the hat on every cat and refreshes Play and Buy.
    /// </summary>
    void OnHatUpgradeClick()
    {
        StaticVariables.mMenuState = e_MENUSTATE.CatSelection;
        SetSelectedHat();
        CheckForHatBuyButton();
    }
    /// <summary>
    /// Steps the hat preview up, capped at 5, then refreshes the arrows and buttons.
    /// </summary>
    void OnNextHatClick()
    {
        if (currentHat >= 5)
            return;
        StaticVariables.mMenuState = e_MENUSTATE.CatSelection;
        currentHat++;
        SetSelectedHat();
        CheckForHatNextPrevButton();
        CheckForHatBuyButton();
    }
    /// <summary>
    /// Hides the first five hats on every cat and shows only _Hats[currentHat - 1]; 0 leaves all
    /// hidden.
    /// </summary>
    void SetSelectedHat()
    {
        for (int j = 0; j < _Cats.Length; j++)
        {
            for (int i = 0; i < 5; i++)
            {
                _Cats[j].GetComponent<MenuAnimationController>()._Hats[i].SetActive(false);
            }
            if (currentHat > 0)
                _Cats[j].GetComponent<MenuAnimationController>()._Hats[currentHat - 1].SetActive(true);
        }
    }
    /// <summary>
    /// Steps down as far as 0, which means no hat.
    /// </summary>
    void OnPrevHatClick()
    {

        if (currentHat <= 0)
            return;
        StaticVariables.mMenuState = e_MENUSTATE.CatSelection;
        currentHat--;
        SetSelectedHat();
        CheckForHatNextPrevButton();
        CheckForHatBuyButton();
    }
    /// <summary>
    /// Same Image-only arrow rule as for cats, over the range 0 to 5.
    /// </summary>
    void CheckForHatNextPrevButton()
    {
        if (currentHat < 1)
        {
            btn_PrevCat.GetComponent<Image>().enabled = false;
            btn_NextCat.GetComponent<Image>().enabled = true;
        }
        else if (currentHat >= 5)
        {
            btn_PrevCat.GetComponent<Image>().enabled = true;
            btn_NextCat.GetComponent<Image>().enabled = false;
        }
        else
        {
            btn_PrevCat.GetComponent<Image>().enabled = true;
            btn_NextCat.GetComponent<Image>().enabled = true;
        }
    }
    /// <summary>
    /// Commits the preview to StaticVariables._iCurrentCatHat only if it is 0 or owned. Otherwise
    /// Buy shows the hat's price and the committed hat stays as it was, which
    /// SetUpgradedModelsBasedOnSelected puts back on the next tab change.
    /// </summary>
    void CheckForHatBuyButton()
    {
        if (currentHat == 0)
        {
            StaticVariables._iCurrentCatHat = currentHat;
            btn_Play.SetActive(true);
            btn_Buy.SetActive(false);
            return;
        }
        string strTemp = PlayerPrefs.GetString(StaticVariables._sCatCapUnlock);
        // Hat n uses character n - 1 of the cap unlock string; a non-digit there makes int.Parse
        // throw.
        strTemp = strTemp.Substring(currentHat - 1, 1);
        if (int.Parse(strTemp) == 1)
        {
            btn_Play.SetActive(true);
            btn_Buy.SetActive(false);
            StaticVariables._iCurrentCatHat = currentHat;
        }
        else
        {
            btn_Play.SetActive(false);
            btn_Buy.SetActive(true);
            int _iHatCost = getCoinReqForHat();
            btn_Buy.transform.GetChild(0).GetComponent<Text>().text = string.Empty + _iHatCost;
        }
    }
    /// <summary>
    /// Same coin flow as OnPurchaseCAT for hat currentHat. CheckForHatBuyButton then finds the flag
    /// set and commits the hat.
    /// </summary>
    void OnPurchaseHat()
    {
        int _iHatCost = getCoinReqForHat();
        if (_iHatCost > PlayerPrefs.GetInt(StaticVariables._sTotalCoins))
        {
            StaticVariables.mMenuState = e_MENUSTATE.CatSelection;
            LevelSelectionManager.Instance.OnButtonClick("Store");
            return;
        }
        int _iRemainingCoins = PlayerPrefs.GetInt(StaticVariables._sTotalCoins) - _iHatCost;
        PlayerPrefs.SetInt(StaticVariables._sTotalCoins, _iRemainingCoins);
        UpdateCoinValues();
        string sTempStr = PlayerPrefs.GetString(StaticVariables._sCatCapUnlock);
        char[] chrArr = sTempStr.ToCharArray();
        chrArr[currentHat - 1] = '1';
        sTempStr = string.Empty;
        for (int i = 0; i < chrArr.Length; i++)
        {
            sTempStr = sTempStr + string.Empty + chrArr[i];
        }

        PlayerPrefs.SetString(StaticVariables._sCatCapUnlock, sTempStr);
        StaticVariables.mMenuState = e_MENUSTATE.CatSelection;
        CheckForHatBuyButton();
        if (AchivementHandler.Instance)
        {
            AchivementHandler.Instance.DecorateAnyCat();
        }
    }
    /// <summary>
    /// Hat prices for 1 to 5; 0 for any other index.
    /// </summary>
    int getCoinReqForHat()
    {
        int _iHatCost = 0;
        switch (currentHat)
        {
            case 1:
                _iHatCost = StaticVariables._iHat1Cost;
                break;
            case 2:
                _iHatCost = StaticVariables._iHat2Cost;
                break;
            case 3:
                _iHatCost = StaticVariables._iHat3Cost;
                break;
            case 4:
                _iHatCost = StaticVariables._iHat4Cost;
                break;
            case 5:
                _iHatCost = StaticVariables._iHat5Cost;
                break;
        }
        return _iHatCost;
    }


    /// <summary>
    /// The glass methods below follow the hat methods, with currentGlass, the glass unlock string
    /// and the _Glass arrays.
    /// </summary>
    void OnGlassUpgradeClick()
    {
        StaticVariables.mMenuState = e_MENUSTATE.CatSelection;
        SetSelectedGlass();
        CheckForGlassBuyButton();
    }
    void OnNextGlassClick()
    {
        if (currentGlass >= 5)
            return;
        StaticVariables.mMenuState = e_MENUSTATE.CatSelection;
        currentGlass++;
        SetSelectedGlass();
        CheckForGlassNextPrevButton();
        CheckForGlassBuyButton();
    }
    void SetSelectedGlass()
    {
        for (int j = 0; j < _Cats.Length; j++)
        {
            for (int i = 0; i < 5; i++)
            {
                _Cats[j].GetComponent<MenuAnimationController>()._Glass[i].SetActive(false);
            }
            if (currentGlass > 0)
                _Cats[j].GetComponent<MenuAnimationController>()._Glass[currentGlass - 1].SetActive(true);
        }
    }
    void OnPrevGlassClick()
    {

        // Steps down as far as 0, which means no glasses.
        if (currentGlass <= 0)
            return;
        StaticVariables.mMenuState = e_MENUSTATE.CatSelection;
        currentGlass--;
        SetSelectedGlass();
        CheckForGlassNextPrevButton();
        CheckForGlassBuyButton();
    }
    void CheckForGlassNextPrevButton()
    {
        if (currentGlass < 1)
        {
            btn_PrevCat.GetComponent<Image>().enabled = false;
            btn_NextCat.GetComponent<Image>().enabled = true;
        }
        else if (currentGlass >= 5)
        {
            btn_PrevCat.GetComponent<Image>().enabled = true;
            btn_NextCat.GetComponent<Image>().enabled = false;
        }
        else
        {
            btn_PrevCat.GetComponent<Image>().enabled = true;
            btn_NextCat.GetComponent<Image>().enabled = true;
        }
    }
    /// <summary>
    /// Commits currentGlass only when it is 0 or owned; a locked glass shows Buy with its price
    /// instead.
    /// </summary>
    void CheckForGlassBuyButton()
    {
        if (currentGlass == 0)
        {
            StaticVariables._iCurrentCatGlass = currentGlass;
            btn_Play.SetActive(true);
            btn_Buy.SetActive(false);
            return;
        }
        string strTemp = PlayerPrefs.GetString(StaticVariables._sCatGlassUnlock);
        strTemp = strTemp.Substring(currentGlass - 1, 1);
        if (int.Parse(strTemp) == 1)
        {
            btn_Play.SetActive(true);
            btn_Buy.SetActive(false);
            StaticVariables._iCurrentCatGlass = currentGlass;
        }
        else
        {
            btn_Play.SetActive(false);
            btn_Buy.SetActive(true);
            int _iGlassCost = getCoinReqForGlass();
            btn_Buy.transform.GetChild(0).GetComponent<Text>().text = string.Empty + _iGlassCost;
        }
    }
    /// <summary>
    /// Coins are deducted before the flag is set; CheckForGlassBuyButton then commits the new
    /// glass.
    /// </summary>
    void OnPurchaseGlass()
    {
        int _iGlassCost = getCoinReqForGlass();
        if (_iGlassCost > PlayerPrefs.GetInt(StaticVariables._sTotalCoins))
        {
            StaticVariables.mMenuState = e_MENUSTATE.CatSelection;
            LevelSelectionManager.Instance.OnButtonClick("Store");
            return;
        }
        int _iRemainingCoins = PlayerPrefs.GetInt(StaticVariables._sTotalCoins) - _iGlassCost;
        PlayerPrefs.SetInt(StaticVariables._sTotalCoins, _iRemainingCoins);
        UpdateCoinValues();
        string sTempStr = PlayerPrefs.GetString(StaticVariables._sCatGlassUnlock);
        char[] chrArr = sTempStr.ToCharArray();
        chrArr[currentGlass - 1] = '1';
        sTempStr = string.Empty;
        for (int i = 0; i < chrArr.Length; i++)
        {
            sTempStr = sTempStr + string.Empty + chrArr[i];
        }

        PlayerPrefs.SetString(StaticVariables._sCatGlassUnlock, sTempStr);
        StaticVariables.mMenuState = e_MENUSTATE.CatSelection;
        CheckForGlassBuyButton();
        if (AchivementHandler.Instance)
        {
            AchivementHandler.Instance.DecorateAnyCat();
        }
    }
    /// <summary>
    /// Glass prices for 1 to 5; 0 for any other index.
    /// </summary>
    int getCoinReqForGlass()
    {
        int _iGlassCost = 0;
        switch (currentGlass)
        {
            case 1:
                _iGlassCost = StaticVariables._iGlass1Cost;
                break;
            case 2:
                _iGlassCost = StaticVariables._iGlass2Cost;
                break;
            case 3:
                _iGlassCost = StaticVariables._iGlass3Cost;
                break;
            case 4:
                _iGlassCost = StaticVariables._iGlass4Cost;
                break;
            case 5:
                _iGlassCost = StaticVariables._iGlass5Cost;
                break;
        }
        return _iGlassCost;
    }
    /// <summary>
    /// The tie methods repeat the same pattern with currentTie, the tie unlock string and the _Ties
    /// arrays.
    /// </summary>
    void OnTieUpgradeClick()
    {
        StaticVariables.mMenuState = e_MENUSTATE.CatSelection;
        SetSelectedTie();
        CheckForTieBuyButton();
    }
    void OnNextTieClick()
    {
        if (currentTie >= 5)
            return;
        StaticVariables.mMenuState = e_MENUSTATE.CatSelection;
        currentTie++;
        SetSelectedTie();
        CheckForTieNextPrevButton();
        CheckForTieBuyButton();
    }
    void SetSelectedTie()
    {
        for (int j = 0; j < _Cats.Length; j++)
        {
            for (int i = 0; i < 5; i++)
            {
                _Cats[j].GetComponent<MenuAnimationController>()._Ties[i].SetActive(false);
            }
            if (currentTie > 0)
                _Cats[j].GetComponent<MenuAnimationController>()._Ties[currentTie - 1].SetActive(true);
        }
    }
    void OnPrevTieClick()
    {

        if (currentTie <= 0)
            return;
        StaticVariables.mMenuState = e_MENUSTATE.CatSelection;
        currentTie--;
        SetSelectedTie();
        CheckForTieNextPrevButton();
        CheckForTieBuyButton();
    }
    void CheckForTieNextPrevButton()
    {
        if (currentTie < 1)
        {
            btn_PrevCat.GetComponent<Image>().enabled = false;
            btn_NextCat.GetComponent<Image>().enabled = true;
        }
        else if (currentTie >= 5)
        {
            btn_PrevCat.GetComponent<Image>().enabled = true;
            btn_NextCat.GetComponent<Image>().enabled = false;
        }
        else
        {
            btn_PrevCat.GetComponent<Image>().enabled = true;
            btn_NextCat.GetComponent<Image>().enabled = true;
        }
    }
    /// <summary>
    /// Commits currentTie only when it is 0 or owned; a locked tie shows Buy with its price.
    /// </summary>
    void CheckForTieBuyButton()
    {
        if (currentTie == 0)
        {
            StaticVariables._iCurrentCatTie = currentTie;
            btn_Play.SetActive(true);
            btn_Buy.SetActive(false);
            return;
        }
        string strTemp = PlayerPrefs.GetString(StaticVariables._sCatTieUnlock);
        strTemp = strTemp.Substring(currentTie - 1, 1);
        if (int.Parse(strTemp) == 1)
        {
            btn_Play.SetActive(true);
            btn_Buy.SetActive(false);
            StaticVariables._iCurrentCatTie = currentTie;
        }
        else
        {
            btn_Play.SetActive(false);
            btn_Buy.SetActive(true);
            int _iTieCost = getCoinReqForTie();
            btn_Buy.transform.GetChild(0).GetComponent<Text>().text = string.Empty + _iTieCost;
        }
    }
    /// <summary>
    /// After paying, the tie flag is set and CheckForTieBuyButton commits the tie; DecorateAnyCat
    /// is reported as for hats and glasses.
    /// </summary>
    void OnPurchaseTie()
    {
        int _iTieCost = getCoinReqForTie();
        if (_iTieCost > PlayerPrefs.GetInt(StaticVariables._sTotalCoins))
        {
            StaticVariables.mMenuState = e_MENUSTATE.CatSelection;
            LevelSelectionManager.Instance.OnButtonClick("Store");
            return;
        }
        int _iRemainingCoins = PlayerPrefs.GetInt(StaticVariables._sTotalCoins) - _iTieCost;
        PlayerPrefs.SetInt(StaticVariables._sTotalCoins, _iRemainingCoins);
        UpdateCoinValues();
        string sTempStr = PlayerPrefs.GetString(StaticVariables._sCatTieUnlock);
        char[] chrArr = sTempStr.ToCharArray();
        chrArr[currentTie - 1] = '1';
        sTempStr = string.Empty;
        for (int i = 0; i < chrArr.Length; i++)
        {
            sTempStr = sTempStr + string.Empty + chrArr[i];
        }

        PlayerPrefs.SetString(StaticVariables._sCatTieUnlock, sTempStr);
        StaticVariables.mMenuState = e_MENUSTATE.CatSelection;
        CheckForTieBuyButton();
        if (AchivementHandler.Instance)
        {
            AchivementHandler.Instance.DecorateAnyCat();
        }
    }
    int getCoinReqForTie()
    {
        int _iTieCost = 0;
        switch (currentTie)
        {
            case 1:
                _iTieCost = StaticVariables._iTie1Cost;
                break;
            case 2:
                _iTieCost = StaticVariables._iTie2Cost;
                break;
            case 3:
                _iTieCost = StaticVariables._iTie3Cost;
                break;
            case 4:
                _iTieCost = StaticVariables._iTie4Cost;
                break;
            case 5:
                _iTieCost = StaticVariables._iTie5Cost;
                break;
        }
        return _iTieCost;
    }

    /// <summary>
    /// Uses SetActive, separate from the Image toggling in the check methods; an arrow is seen only
    /// when both allow it.
    /// </summary>
    void SetNextAndPrevButtonDisableInUpgrades(bool isEnable)
    {
        btn_NextCat.SetActive(isEnable);
        btn_PrevCat.SetActive(isEnable);
    }
    /// <summary>
    /// Shows the name and tweens the three stat bars from their current fill to the selected cat's
    /// values over 0.5 s. Each array needs at least _iSelectedCat entries, and Image.fillAmount is
    /// a 0 to 1 fraction.
    /// </summary>
    void SetCatProperties()
    {
        _CatName.text = _CatNamesString[_iSelectedCat - 1];
        // iTween calls the named onupdate method on this object each frame with the interpolated
        // value.
        iTween.ValueTo(this.gameObject, iTween.Hash("from", _AttackProperty.fillAmount, "to", _CatAttackValues[_iSelectedCat - 1],
         "time", 0.5f, "easetype", iTween.EaseType.linear, "onupdate", "attackPropertyValueSet", "onupdatetarget", this.gameObject));

        iTween.ValueTo(this.gameObject, iTween.Hash("from", _SpeedProperty.fillAmount, "to", _CatSpeedValues[_iSelectedCat - 1],
        "time", 0.5f, "easetype", iTween.EaseType.linear, "onupdate", "SpeedPropertyValueSet", "onupdatetarget", this.gameObject));

        iTween.ValueTo(this.gameObject, iTween.Hash("from", _JumpProperty.fillAmount, "to", _CatJumpValues[_iSelectedCat - 1],
        "time", 0.5f, "easetype", iTween.EaseType.linear, "onupdate", "jumpPropertyValueSet", "onupdatetarget", this.gameObject));
    }
    /// <summary>
    /// Target of the attack tween's onupdate; the two setters below serve the speed and jump
    /// tweens.
    /// </summary>
    public void attackPropertyValueSet(float Val)
    {
        _AttackProperty.fillAmount = Val;
    }
    public void SpeedPropertyValueSet(float Val)
    {
        _SpeedProperty.fillAmount = Val;
    }
    public void jumpPropertyValueSet(float Val)
    {
        _JumpProperty.fillAmount = Val;
    }

    /// <summary>
    /// Loads LoadingScene by name, replacing the current scene.
    /// </summary>
    void OnPlayClick()
    {
        SceneManager.LoadScene("LoadingScene");
    }
}
