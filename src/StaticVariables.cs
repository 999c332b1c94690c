/*
 * Holds mutable, process-wide game settings as public static fields of one static class with no
 * methods, so nothing enforces an order of reads or writes. Every field takes its initializer
 * value when the class is first used. Any script that assigns a field changes the value every
 * other script reads. String fields hold fixed key text, numeric fields hold costs, counts and
 * timings, and enum fields hold the current states.
 */
using UnityEngine;

public static class StaticVariables
{
    #region **************** E N U M    V A R I A B L E S ****************    

    /// <summary>
    /// All four states start at None, so code that reads them before any assignment gets None
    /// rather than a real scene or state.
    /// </summary>
    public static e_SCENE_STATE mCurrentScene = e_SCENE_STATE.None;
    public static e_CAT_ANIMATION_TYPE mCatAnimationType = e_CAT_ANIMATION_TYPE.None;
    public static e_MENUSTATE mMenuState = e_MENUSTATE.None;
    public static e_GAME_STATE mGameState = e_GAME_STATE.None;

    #endregion

    #region **************** S C E N E    V A R I A B L E S ****************    
    
    /// <summary>
    /// The scene is named by plain text, so a mismatch with an actual scene name is not caught at
    /// compile time.
    /// </summary>
    public static string _sSceneToLoad = "MenuScene";  


    #endregion

    #region **************** G A M E P L A Y    V A R I A B L E S ****************    

    public static bool _bIsDogChaseLevel = false;
    public static float _fButtonClickAnimationTime = 0.35f;
    #endregion

    #region* ***************Level Variables************

   public static float _fTimerForLevels = -1;
   /// <summary>
   /// Levels are numbered from 1, unlike the accessory selections below, which start at 0.
   /// </summary>
   public static int _iCurrentLevel=1;
   public static int _iTotalLevel=40;
   public static  string _sUnlockedLevelsDetails= "LevelUnlockedString";

	#endregion 
    
   #region ******** CAT VARIABLES *******

    /// <summary>
    /// Cats are numbered from 1 to _iTotalCat, which lines up with _iCat1Cost through _iCat10Cost
    /// below, and the first cat costs 0.
    /// </summary>
    public static int _iCurrentCat=1;
    public static int _iTotalCat = 10;
    public static string _sUnlockedCatDetails = "CatUnlockedString";
    public static string _sCatCapUnlock = "CatCapUnlocked";
    public static string _sCatTieUnlock = "CatTieUnlocked";
    public static string _sCatGlassUnlock = "CatGlassUnlocked";

    /// <summary>
    /// Accessory selections start at 0, while the hat, tie and glass costs are numbered 1 to 5.
    /// </summary>
    public static int _iCurrentCatHat = 0;
    public static int _iCurrentCatGlass = 0;
    public static int _iCurrentCatTie = 0;

    #endregion

   #region********COINS TO UNLOCK CATS/ACCESSORIES*************

    /// <summary>
    /// Shop amounts rise with each tier, from 3500 to 131250. These are int fields, so any sum
    /// built from them must stay under int.MaxValue, which is 2147483647.
    /// </summary>
    public static int _iShop1Coin = 3500;
    public static int _iShop2Coin = 9188;
    public static int _iShop3Coin = 19250;
    public static int _iShop4Coin = 42000;
    public static int _iShop5Coin = 68250;
    public static int _iShop6Coin = 131250;

    public static int _iCat1Cost = 0;
    public static int _iCat2Cost = 3500;
    public static int _iCat3Cost = 8500;
    public static int _iCat4Cost = 13000;
    public static int _iCat5Cost = 18000;
    public static int _iCat6Cost = 22000;
    public static int _iCat7Cost = 25000;
    public static int _iCat8Cost = 30000;
    public static int _iCat9Cost = 40000;
    public static int _iCat10Cost = 50000;

    public static int _iHat1Cost = 1500;
    public static int _iHat2Cost = 2000;
    public static int _iHat3Cost = 2230;
    public static int _iHat4Cost = 2500;
    public static int _iHat5Cost = 3300;

    public static int _iTie1Cost = 1100;
    public static int _iTie2Cost = 1500;
    public static int _iTie3Cost = 1750;
    public static int _iTie4Cost = 2200;
    public static int _iTie5Cost = 2500;

    public static int _iGlass1Cost = 750;
    public static int _iGlass2Cost = 1150;
    public static int _iGlass3Cost = 1500;
    public static int _iGlass4Cost = 1750;
    public static int _iGlass5Cost = 2000;

   #endregion 
    
   #region *****************Star counting variables***

    /// <summary>
    /// These strings are fixed key text, so changing one changes the key, and anything stored under
    /// the old text is no longer found through it.
    /// </summary>
    public static string _sStarsInGame= "TotalStarsInGame_Cat";
    public static string _sStarsInLevel= "TotalStarsInEachLevel_Cat";
    public static string _sTotalCoins= "TotalCoinsInGame_Cat";
    public static string _sSelectedCat= "LastSelectedInGame_Cat";
   #endregion
   
   #region ********INSTRUCTIONS VARIABLES*********

    public static bool _IsInstructionAvailable = false;
    public static int _iInstructionID = 0;
    public static string _sInstruction = "Cat_Ins_";
    /// <summary>
    /// All three waiting times are 40, so every instruction type waits equally long unless one of
    /// them is changed.
    /// </summary>
    public static float _fSwipeWaitingTime = 40f;
    public static float _fRotatingObjWaitingTime = 40f;
    public static float _fWashingMachineWaitingTime = 40f;
    
   #endregion

   #region *********COUNTING VARIABLES*********
 
    /// <summary>
    /// Being static, these counters start at 0 each time the app starts.
    /// </summary>
    public static int _iLevelCompleteCount = 0;
    public static int _iLevelFailedCount = 0;
    public static int _iLevelSelectionCount = 0;
    public static int _iCatSelectionCount = 0;
    public static string _backButtonString = "CatGame_BackButton";
    public static bool b_IsMenuPageShare = false; 
    public static bool isContentShare = false;
   #endregion

   #region *******LIKE EXIT VARIABLES*********

    public static string _IsCatRated = "CatRating";
    public static string _IsCatShared = "CatSharing";
    public static string _sFactShareCount = "Cat_FBFactShare";
    /// <summary>
    /// Both values start at 0. If _iFactsToShare is used as an index into _FactsToShare, its valid
    /// values run from 0 to 4 for the five facts.
    /// </summary>
    public static int _iFactsToShare = 0;
    public static int _iCoinRewardToShareFact = 0;
    /// <summary>
    /// The array reference and its elements are both writable at runtime, so its contents can
    /// change after this initializer runs.
    /// </summary>
    public static string[] _FactsToShare =
    {
        "There are more than 500 million domestic cats in the world, with approximately 40 recognized breeds.",
        "A cat can travel at a top speed of approximately 31 mph (49 km) over a short distance.",
        "The most popular pedigreed cat is the Persian cat, followed by the Main Coon cat and the Siamese cat.",
        "A cat usually has about 12 whiskers on each side of its face.",
        "On average, cats spend 2/3 of every day sleeping. That means a nine-year-old cat has been awake for only three years of its life."
    };

   #endregion
}
