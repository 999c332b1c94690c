/*
 * Activates the scene object for the current level, spawns the chosen cat, and offers particle and
 * static-camera helpers. Awake runs in order: it stores Instance, spawns the cat and schedules the
 * camera hookup, then activates _LevelObjects at an index derived from the level number. Levels 1
 * to 40 are split across three theme lists, and the index is the level's position inside its theme
 * list, not the level number itself.
 */
using UnityEngine;
using System.Collections.Generic;

public class LevelManager : MonoBehaviour
{
    public static LevelManager Instance;
    public GameObject[] _LevelObjects;
    public bool _bIsDummyLevelEnabled;
	
	[Header("Particles:")]
	public GameObject _CoinParticle;
	public GameObject _ScratchPoleParticle;
	
	
	[Header("CATS :")]
	public GameObject[] _Cats;
	
    [Header("Camera:")]
    public GameObject _OldCam;
    public GameObject _NewCam;
    public int _iDummyLevelNo = 1;

    List<int> _outdoorTheme = new List<int>();
    List<int> _indoorTheme = new List<int>();
    List<int> _cityTheme = new List<int>();
    
    void Awake()
    {
        Instance = this;
		
		OnStartSelectCat();
		
        // Example: level 5 is second in the outdoor list and level 6 is second in the city list,
        // so both give index 1. A level in no list gives 0.
        int LevelNo = getLevelNoFromList();

        _LevelObjects[LevelNo].SetActive(true);
    }

    /// <summary>
    /// The lists are filled on every call; Awake calls this once.
    /// </summary>
    private int getLevelNoFromList()
    {
        _cityTheme.Add(3);
        _cityTheme.Add(6);
        _cityTheme.Add(10);
        _cityTheme.Add(13);
        _cityTheme.Add(17);
        _cityTheme.Add(22);
        _cityTheme.Add(26);
        _cityTheme.Add(30);
        _cityTheme.Add(34);
        _cityTheme.Add(37);

        _indoorTheme.Add(2);
        _indoorTheme.Add(4);
        _indoorTheme.Add(7);
        _indoorTheme.Add(11);
        _indoorTheme.Add(12);
        _indoorTheme.Add(15);
        _indoorTheme.Add(18);
        _indoorTheme.Add(20);
        _indoorTheme.Add(23);
        _indoorTheme.Add(25);
        _indoorTheme.Add(28);
        _indoorTheme.Add(31);
        _indoorTheme.Add(33);
        _indoorTheme.Add(36);
        _indoorTheme.Add(39);

        _outdoorTheme.Add(1);
        _outdoorTheme.Add(5);
        _outdoorTheme.Add(8);
        _outdoorTheme.Add(9);
        _outdoorTheme.Add(14);
        _outdoorTheme.Add(16);
        _outdoorTheme.Add(19);
        _outdoorTheme.Add(21);
        _outdoorTheme.Add(24);
        _outdoorTheme.Add(27);
        _outdoorTheme.Add(29);
        _outdoorTheme.Add(32);
        _outdoorTheme.Add(35);
        _outdoorTheme.Add(38);
        _outdoorTheme.Add(40);

        int index = 0;
        // Each level from 1 to 40 appears in exactly one list, so the order of these checks does
        // not change the result for those levels.
        if (_outdoorTheme.Contains(StaticVariables._iCurrentLevel))
        {
            index = _outdoorTheme.IndexOf(StaticVariables._iCurrentLevel);
        }
        else if (_indoorTheme.Contains(StaticVariables._iCurrentLevel))
        {
            index = _indoorTheme.IndexOf(StaticVariables._iCurrentLevel);
             
        }
        else if (_cityTheme.Contains(StaticVariables._iCurrentLevel))
        {
            index = _cityTheme.IndexOf(StaticVariables._iCurrentLevel);
        }
        return index;
    }
	
	void Start()
	{
	
	}



    public void ShowCoinParticle(Vector3 pos)
	{
		GameObject.Instantiate(_CoinParticle, pos, Quaternion.identity);		
	}
	
	public void ShowScratchPoleParticle(Vector3 pos)
	{
		
		// Raised 0.25 units, tilted -90 degrees on X, and destroyed after 2 seconds.
		pos += new Vector3(0f,0.25f,0f);
		GameObject _temp = GameObject.Instantiate(_ScratchPoleParticle, pos, Quaternion.identity);
		
		_temp.transform.eulerAngles = new Vector3(-90f,0f,0f);
		Destroy(_temp, 2f);
	}
	
	void OnStartSelectCat()
	{
		// _iCurrentCat is 1-based, so cat 1 spawns _Cats[0].
		Instantiate(_Cats[StaticVariables._iCurrentCat - 1]); 		
		
		Invoke("setAutoCamTarget",0.1f);
	}




    /// <summary>
    /// Runs 0.1 s after the cat spawns. It aims AutoCam at the object named CatCameraFocusPoint and
    /// does nothing if AutoCam has no instance.
    /// </summary>
    void setAutoCamTarget()
    {
        if (AutoCam.Instance)
        {
            AutoCam.Instance.SetTarget(GameObject.Find("CatCameraFocusPoint").transform);
        }
    }

    /// <summary>
    /// Disables the old camera and moves the new one to the given transform's position and
    /// rotation.
    /// </summary>
    public void SetStaticCamera(Transform _Pos)
    {
        _OldCam.SetActive(false);
        _NewCam.SetActive(true);
        _NewCam.transform.position = _Pos.position;
        _NewCam.transform.rotation = _Pos.rotation;
    }

}
