/*
 * Tracks the current level's remaining goals as a list of LevelTargets and counts each goal down
 * as gameplay events report in. Each On... method lowers the count of targets in one matching
 * state, removes any target that reaches zero, and schedules CheckForLevelComplete a quarter
 * second later. When the list is empty during gameplay, the UI is told to show level completion.
 * Awake and Start publish the level timer and a dog-chase flag into StaticVariables, and that flag
 * suppresses completion checks. The static Instance is set in Awake and OnEnable and cleared in
 * OnDisable.
 */
using UnityEngine;
using System.Collections.Generic;

public class LevelData : MonoBehaviour
{
    public static LevelData Instance;

    /// <summary>
    /// Goals still open; entries are removed as they are met, so an empty list means every goal is
    /// done.
    /// </summary>
    public List<LevelTargets> _targetsList;

    /// <summary>
    /// Handed to MapHandler by SetMapData; an empty array hides the map instead.
    /// </summary>
    public GameObject[] _ObjectsForMap;

    public Transform _stPt;
	
	/// <summary>
	/// Base time copied into StaticVariables in Start, where levels past 3 get 25 added.
	/// </summary>
	public float _fTimerForLevels;
    public Transform _staticCameraPos;




    void Awake()
    {
        Instance = this;
        // Resets the shared flag so a value from an earlier level cannot carry over; Start sets it
        // again if needed.
        StaticVariables._bIsDogChaseLevel = false;
    }
	
	
	void Start()
	{
		StaticVariables._fTimerForLevels = _fTimerForLevels;	
		
		// Example: a base of 60 on level 4 becomes 85, while level 3 keeps 60.
		if(StaticVariables._iCurrentLevel>3)
		{
			StaticVariables._fTimerForLevels += 25;
		}
		
        // Only the first target decides whether this is a dog-chase level, so the list must hold
        // at least one entry here.
        if (_targetsList[0].mState == e_LEVELSTATE.EATFOOD_WITHOUTCAUGHTDOG)
        {
            StaticVariables._bIsDogChaseLevel = true;
        }
	}


    public void SetMapData()
    {
        if (MapHandler.Instance && _ObjectsForMap.Length > 0)
            MapHandler.Instance.InitializeMapDatas(_ObjectsForMap);
        else if (MapHandler.Instance)
            MapHandler.Instance.gameObject.SetActive(false);
    }


    void OnEnable()
    {
        if (Instance == null)
        {
            Instance = this;
        }
    }

    void OnDisable()
    {
        if (Instance != null)
        {
            Instance = null;
        }
    }	
	

	/// <summary>
	/// Counts down both eating goal kinds. The loop runs backwards so that Remove does not shift
	/// entries not yet visited.
	/// </summary>
	public void OnEatFinish()
	{
        if (_targetsList == null || _targetsList.Count <= 0)
            return;

        for (int i = _targetsList.Count - 1; i >= 0; i--)
        {
            LevelTargets _t = _targetsList[i];

            if (_t.mState == e_LEVELSTATE.Eat_Food || _t.mState == e_LEVELSTATE.EATFOOD_WITHOUTCAUGHTDOG)
            {
                _t._iCount -= 1;

                if (_t._iCount <= 0)
                {
                    _targetsList.Remove(_t);
                }
                // This sits outside the zero check, so every eat event on a dog-chase target
                // enables the gameplay UI and starts the dog following, not only the last one.
                if (_t.mState == e_LEVELSTATE.EATFOOD_WITHOUTCAUGHTDOG)
                {
                    UIHandler.Instance.OnEnableGamePlay();
                    DogFollowScript.Instance.EnableFollowing();
                }
            }
        }
	
       // Dog-chase levels schedule no check here; CheckForLevelComplete would return early for
       // them anyway.
       if (!StaticVariables._bIsDogChaseLevel)
		Invoke("CheckForLevelComplete", 0.25f);
	}
	
	
	
	/// <summary>
	/// Same countdown pattern as OnEatFinish, applied to FEED_CAT targets.
	/// </summary>
	public void OnFeedCatFinish()
	{
        if (_targetsList == null || _targetsList.Count <= 0)
            return;

        for (int i = _targetsList.Count - 1; i >= 0; i--)
        {
            LevelTargets _t = _targetsList[i];
            if (_t.mState == e_LEVELSTATE.FEED_CAT)
            {
                _t._iCount -= 1;

                if (_t._iCount <= 0)
                {
                    _targetsList.Remove(_t);
                }
            }
        }
        if (!StaticVariables._bIsDogChaseLevel)
            Invoke("CheckForLevelComplete", 0.25f);
	}


	/// <summary>
	/// These handlers schedule the check whatever the dog-chase flag is; the check itself returns
	/// early on dog-chase levels.
	/// </summary>
	public void OnScratchPoleFinish()
	{
        if (_targetsList == null || _targetsList.Count <= 0)
            return;

        for (int i = _targetsList.Count - 1; i >= 0; i--)
        {
            LevelTargets _t = _targetsList[i];

            if (_t.mState == e_LEVELSTATE.ScratchPole)
            {
                _t._iCount -= 1;

                if (_t._iCount <= 0)
                {
                    _targetsList.Remove(_t);
                }
            }
        }
        Invoke("CheckForLevelComplete", 0.25f);	
	}



	/// <summary>
	/// Counts down WashingMachine targets and schedules the completion check.
	/// </summary>
	public void OnWashingMachineFinish()
	{
        if (_targetsList == null || _targetsList.Count <= 0)
            return;

        for (int i = _targetsList.Count - 1; i >= 0; i--)
        {
            LevelTargets _t = _targetsList[i];
            if (_t.mState == e_LEVELSTATE.WashingMachine)
            {
                _t._iCount -= 1;

                if (_t._iCount <= 0)
                {
                    _targetsList.Remove(_t);
                }
            }
        }
        Invoke("CheckForLevelComplete", 0.25f);	
	}
	
	
	/// <summary>
	/// Counts down SwimmingPool targets and schedules the completion check.
	/// </summary>
	public void OnSwimmingFinish()
	{
        if (_targetsList == null || _targetsList.Count <= 0)
            return;

        for (int i = _targetsList.Count - 1; i >= 0; i--)
        {
            LevelTargets _t = _targetsList[i];

            if (_t.mState == e_LEVELSTATE.SwimmingPool)
            {
                _t._iCount -= 1;

                if (_t._iCount <= 0)
                {
                    _targetsList.Remove(_t);
                }
            }
        }
        Invoke("CheckForLevelComplete", 0.25f);	
	}
	
	/// <summary>
	/// Counts down RotatingWheel targets and schedules the completion check.
	/// </summary>
	public void OnRotatingWheel()
	{
        if (_targetsList == null || _targetsList.Count <= 0)
            return;

        for (int i = _targetsList.Count - 1; i >= 0; i--)
        {
            LevelTargets _t = _targetsList[i];

            if (_t.mState == e_LEVELSTATE.RotatingWheel)
            {
                _t._iCount -= 1;

                if (_t._iCount <= 0)
                {
                    _targetsList.Remove(_t);
                }
            }
        }
        Invoke("CheckForLevelComplete", 0.25f);
	}
	
	/// <summary>
	/// Counts down OPEN_FRIDGE targets and schedules the completion check.
	/// </summary>
	public void OnOpenFridge()
	{
        if (_targetsList == null || _targetsList.Count <= 0)
            return;

        for (int i = _targetsList.Count - 1; i >= 0; i--)
        {
            LevelTargets _t = _targetsList[i];

            if (_t.mState == e_LEVELSTATE.OPEN_FRIDGE)
            {
                _t._iCount -= 1;

                if (_t._iCount <= 0)
                {
                    _targetsList.Remove(_t);
                }
            }
        }
        Invoke("CheckForLevelComplete", 0.25f);
	}



    /// <summary>
    /// Counts down CollectCoins targets by one per call.
    /// </summary>
    public void OnCollectCoins()
    {
        if (_targetsList == null || _targetsList.Count <= 0)
            return;

        for (int i = _targetsList.Count - 1; i >= 0; i--)
        {
            LevelTargets _t = _targetsList[i];

            if (_t.mState == e_LEVELSTATE.CollectCoins)
            {
                _t._iCount -= 1;

                if (_t._iCount <= 0)
                {
                    _targetsList.Remove(_t);
                }
            }
        }
        Invoke("CheckForLevelComplete", 0.25f);
    }


    /// <summary>
    /// HitTarget goals hold per-object-type sub-counts. A hit lowers only the types matching the
    /// argument, and the goal is dropped once all its types are gone. Example: types {A:2, B:1}; a
    /// B hit removes B, and two A hits then empty the list and remove the goal.
    /// </summary>
    public void OnHitObjects(e_OBJECT_TYPE MHitObjectType)
    {
        if (_targetsList == null || _targetsList.Count <= 0)
            return;

        for (int i = _targetsList.Count - 1; i >= 0; i--)
        {
            LevelTargets _t = _targetsList[i];

            if (_t.mState == e_LEVELSTATE.HitTarget)
            {
                List<LevelTargetType> _types = _t._targetType;
                for (int k = _types.Count - 1; k >= 0; k--)
                {
                    LevelTargetType _type = _types[k];

                    if (_type.mState == MHitObjectType)
                    {
                        _type._iCount -= 1;

                        if (_type._iCount <= 0)
                        {
                            _types.Remove(_type);
                        }
                    }
                }

                if (_types.Count <= 0)
                {
                    _targetsList.Remove(_t);
                }
            }
        }
        Invoke("CheckForLevelComplete", 0.25f);
    }


    /// <summary>
    /// Subtracts the score value rather than one. Example: a count of 100 after increments of 60
    /// and 50 goes to 40, then to -10, and the target is removed.
    /// </summary>
    public void OnScoreIncrement(int scoreVal)
    {
        if (_targetsList == null || _targetsList.Count <= 0)
            return;

        for (int i = _targetsList.Count - 1; i >= 0; i--)
        {
            LevelTargets _t = _targetsList[i];

            if (_t.mState == e_LEVELSTATE.Score)
            {
                _t._iCount -= scoreVal;

                if (_t._iCount <= 0)
                {
                    _targetsList.Remove(_t);
                }
            }
        }
        Invoke("CheckForLevelComplete", 0.25f);
    }

	

	/// <summary>
	/// Runs through Invoke by name, 0.25 s after any handler, so the name string must match this
	/// method.
	/// </summary>
	void CheckForLevelComplete()
	{
        if (StaticVariables._bIsDogChaseLevel)
            return;

        // A null list shows completion regardless of game state; an empty list shows it only while
        // the state is GamePlay.
        if (_targetsList == null || (_targetsList.Count <= 0 && StaticVariables.mGameState == e_GAME_STATE.GamePlay))
		{
			UIHandler.Instance.ShowLevelComplete();
		}
	}

	
}


/// <summary>
/// Serializable so that goals can be edited as a list in the Unity Inspector.
/// </summary>
[System.Serializable]
public class LevelTargets
{
    public e_LEVELSTATE mState;
    public int _iCount;
    /// <summary>
    /// Only read for HitTarget goals, where this list replaces _iCount as the measure of
    /// completion.
    /// </summary>
    public List<LevelTargetType> _targetType = new List<LevelTargetType>();

}


[System.Serializable]
public class LevelTargetType
{
    public e_OBJECT_TYPE mState;
    public int _iCount;
}
