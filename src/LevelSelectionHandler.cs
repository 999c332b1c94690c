/*
 * Locks or unlocks the level buttons from the unlocked-level count kept in PlayerPrefs, and turns
 * a level tap into a scene choice. SetLevelObjectsLock runs on every enable and after a purchase;
 * OnButtonClick stores the chosen level and scene in StaticVariables, then after a short delay
 * asks LevelSelectionManager to move on to cat selection.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

public class LevelSelectionHandler : MonoBehaviour
{
    public GameObject _ScrollViewContent;
    public GameObject[] _LevelObj;
    public List<int> _OutdoorThemeNo = new List<int>();
    public List<int> _IndoorThemeNo = new List<int>();
    public List<int> _CityThemeNo = new List<int>();

    void OnEnable()
    {
        SetLevelObjectsLock();
    }

    void CheckForLevelsUnlock()
    {
    }

    /// <summary>
    /// Refreshes the buttons after any purchase callback, but writes the full level count only for
    /// the unlock-all-levels state.
    /// </summary>
    public void OnInAppSuccess(eBUTTON_CALL_STATE mState,string _Status)
    {
        if (mState == eBUTTON_CALL_STATE.UnlockAllLevels)
        {
            PlayerPrefs.SetInt(StaticVariables._sUnlockedLevelsDetails, StaticVariables._iTotalLevel);
        }
        SetLevelObjectsLock();
    }

    public void OnButtonClick(int btnNo)
    {
        if (StaticVariables.mMenuState != e_MENUSTATE.LevelSelection)
            return;

        int mUnlockCount = PlayerPrefs.GetInt(StaticVariables._sUnlockedLevelsDetails);
        // Tap numbers are checked with >, while locking uses index >= count: with 3 unlocked, taps
        // 1 to 3 pass and buttons at indices 0 to 2 are enabled.
        if (btnNo > mUnlockCount)
            return;

        // The scene is picked by list membership in this order; a number in none of the lists
        // leaves the previous scene name in place.
        if (_OutdoorThemeNo.Contains(btnNo))
            StaticVariables._sSceneToLoad = "Outside Theme";
        else if (_IndoorThemeNo.Contains(btnNo))
            StaticVariables._sSceneToLoad = "IndoorTheme";
        else if (_CityThemeNo.Contains(btnNo))
            StaticVariables._sSceneToLoad = "City theme";

        StaticVariables._iCurrentLevel = btnNo;
        // The manager acts on CatSelection only while the menu state is LevelSelection.
        Invoke("CallAfterDelay", .1f);
    }

    void CallAfterDelay()
    {
        LevelSelectionManager.Instance.OnButtonClick("CatSelection");
    }

    public void SetLevelObjectsLock()
    {
        if (_LevelObj != null && _LevelObj.Length > 0)
        {
            // A missing key reads as 0, so every level shows locked.
            int mUnlockCount = PlayerPrefs.GetInt(StaticVariables._sUnlockedLevelsDetails);

            for (int i = 0; i < _LevelObj.Length; i++)
            {
                if (i >= mUnlockCount)
                {
                    _LevelObj[i].GetComponent<Button>().enabled = false;
                    _LevelObj[i].GetComponent<Image>().color = new Color(1, 1, 1, 0.5f);
                    _LevelObj[i].GetComponent<ButtonClickAnimation>().enabled = false;

                    _LevelObj[i].transform.GetChild(0).gameObject.GetComponent<Button>().enabled = false;
                    _LevelObj[i].transform.GetChild(0).GetComponent<Image>().color = new Color(1, 1, 1, 0.5f);
                }
                else
                {
                    _LevelObj[i].GetComponent<Button>().enabled = true;
                    _LevelObj[i].GetComponent<Image>().color = new Color(1, 1, 1, 1f);
                    _LevelObj[i].GetComponent<ButtonClickAnimation>().enabled = true;

                    _LevelObj[i].transform.GetChild(0).gameObject.GetComponent<Button>().enabled = true;
                    _LevelObj[i].transform.GetChild(0).GetComponent<Image>().color = new Color(1, 1, 1, 1f);
                }
            }
            // Scrolls the content left in proportion to progress: 5 of 20 levels unlocked gives
            // 0.25, so x becomes -2200.
            float mUnlockedFraction = (float)mUnlockCount / StaticVariables._iTotalLevel;
            if (_ScrollViewContent)
            {
                _ScrollViewContent.GetComponent<RectTransform>().anchoredPosition = new Vector2(-8800 * mUnlockedFraction, 
                    _ScrollViewContent.GetComponent<RectTransform>().anchoredPosition.y);
            }
        }
    }
}
