/*
 * Fills the mission panel for the current level. The level number and time limit are written from
 * StaticVariables, and the level's target list is read from LevelData. Each target becomes an icon
 * row labelled "X count", except score targets, which only set a line of text. Rows from an
 * earlier build are destroyed before new ones are made. The build runs from both OnEnable and
 * Start, and a static Instance points to this handler while it is enabled.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

public class MissionHandler : MonoBehaviour
{
	public GameObject _MissionObj;
	public Transform _parentObj;
	public Text _SetScoreText;

	public Text _txtLVLNo;
	public Text _txtTime;
	public Text _txtCollect;

	public static MissionHandler Instance;
	public Sprite[] _spriteObj;

	List<GameObject> _MissionList = new List<GameObject> ();

	void Awake ()
	{
		Instance = this;
	}

	void OnDisable ()
	{
		// This uses Unity's object-to-bool conversion, and it clears the static reference
		// whichever handler is being disabled.
		if (Instance) {
			Instance = null;
		}
	}

	void OnEnable ()
	{
		if (Instance == null) {
			Instance = this;
		}
		GetObjectFromLevelDataAndCreateObj ();
	}

	// Use this for initialization
	void Start ()
	{
		GetObjectFromLevelDataAndCreateObj ();
	}

	void GetObjectFromLevelDataAndCreateObj ()
	{
		if (_MissionList != null) {
			DestroyMissionObj ();
		}

		SetLevelNoAndTime ();
		// LevelData.Instance must already be set when this runs, or the read throws.
		List<LevelTargets> targets = LevelData.Instance._targetsList;
		// Both text lines are cleared first. Each one is filled again only if a matching target,
		// or a dog-chase level, is found below.
		_SetScoreText.text = string.Empty;
		_txtCollect.text = string.Empty;
		for (int i = 0; i < targets.Count; i++) {						
			// Each level state picks a fixed slot in _spriteObj. The highest slot used is 29, so
			// the array needs at least 30 sprites once a shield target appears. States that match
			// no branch add nothing.
			if (targets [i].mState == e_LEVELSTATE.FRAME_AND_PAINTING_COUNT) {
				InstantiateObj (_spriteObj [3], targets [i]._iCount);				
			} else if (targets [i].mState == e_LEVELSTATE.BOUNCING_COUNT) {
				InstantiateObj (_spriteObj [0], targets [i]._iCount);								
			} else if (targets [i].mState == e_LEVELSTATE.CAT_TOY_COUNT) {
				InstantiateObj (_spriteObj [13], targets [i]._iCount);								
			} else if (targets [i].mState == e_LEVELSTATE.HitTarget) {
				// A hit-type target has no row of its own and expands into one row per object type
				// it lists. Each row shows that type's own count.
				List<LevelTargetType> targetTypes = targets [i]._targetType;
				for (int j = 0; j < targetTypes.Count; j++) {
					switch (targetTypes [j].mState) {
					case e_OBJECT_TYPE.POPCORN_COUNT:					
						InstantiateObj (_spriteObj [5], targetTypes [j]._iCount);
						break;
					case e_OBJECT_TYPE.KNIFE_COUNT:
						InstantiateObj (_spriteObj [6], targetTypes [j]._iCount);
						break;
					case e_OBJECT_TYPE.CATNIP_COUNT:
						InstantiateObj (_spriteObj [7], targetTypes [j]._iCount);
						break;
					case e_OBJECT_TYPE.BALL_COUNT:
						// Plain balls and balls of wool share the same icon.
						case e_OBJECT_TYPE.BALL_WOOL_COUNT:
						InstantiateObj (_spriteObj [10], targetTypes [j]._iCount);
						break;
					case e_OBJECT_TYPE.TV:
						InstantiateObj (_spriteObj [11], targetTypes [j]._iCount);
						break;
					case e_OBJECT_TYPE.MAGIC_BOOK_COUNT:
						InstantiateObj (_spriteObj [12], targetTypes [j]._iCount);
						break;
					case e_OBJECT_TYPE.THROWABLE_COUNT:
						InstantiateObj (_spriteObj [15], targetTypes [j]._iCount);
						break;
					case e_OBJECT_TYPE.ROTATING_OBJECT_COUNT:
						InstantiateObj (_spriteObj [16], targetTypes [j]._iCount);
						break;
					case e_OBJECT_TYPE.DEVIL_COUNT:
						InstantiateObj (_spriteObj [17], targetTypes [j]._iCount);
						break;
					case e_OBJECT_TYPE.ANGEL_COUNT:
						InstantiateObj (_spriteObj [18], targetTypes [j]._iCount);
						break;
					case e_OBJECT_TYPE.FAN_COUNT:
						InstantiateObj (_spriteObj [19], targetTypes [j]._iCount);
						break;
						case e_OBJECT_TYPE.SHEILD_COUNT:
						InstantiateObj (_spriteObj [29], targetTypes [j]._iCount);
						break;
					case e_OBJECT_TYPE.CAULDRON_COUNT:
						InstantiateObj (_spriteObj [20], targetTypes [j]._iCount);
						break;

					case e_OBJECT_TYPE.VC_CAKE_COUNT:
						InstantiateObj (_spriteObj [21], targetTypes [j]._iCount);
						break;
					case e_OBJECT_TYPE.CACTUS_COUNT:
						InstantiateObj (_spriteObj [22], targetTypes [j]._iCount);
						break;
					case e_OBJECT_TYPE.TORNADO_COUNT:
						InstantiateObj (_spriteObj [23], targetTypes [j]._iCount);
						break;
					case e_OBJECT_TYPE.DRAGON_COUNT:
						InstantiateObj (_spriteObj [24], targetTypes [j]._iCount);
						break;
					case e_OBJECT_TYPE.BENGAL_CAT_COUNT:
						InstantiateObj (_spriteObj [25], targetTypes [j]._iCount);
						break;
					case e_OBJECT_TYPE.BALL_OF_WATER_COUNT:
						InstantiateObj (_spriteObj [26], targetTypes [j]._iCount);
						break;
					case e_OBJECT_TYPE.CANDLE_COUNT:
						InstantiateObj (_spriteObj [27], targetTypes [j]._iCount);
						break;
					case e_OBJECT_TYPE.WASHING_MACHINE_POPCORN_COUNT:
						InstantiateObj (_spriteObj [28], targetTypes [j]._iCount);
						break;
					}
				}
			}else if (targets [i].mState == e_LEVELSTATE.ACCURACY_COUNT) {
				InstantiateObj (_spriteObj [4], targets [i]._iCount);
			} else if (targets [i].mState == e_LEVELSTATE.COIN_LEFTOVER_COUNT) {
				InstantiateObj (_spriteObj [14], targets [i]._iCount);
			} else if (targets [i].mState == e_LEVELSTATE.Score) {
				// A score goal does not add a row. It only fills the score sentence.
				SetScore (targets [i]._iCount);
			} else if (targets [i].mState == e_LEVELSTATE.COLLIDE) {
				InstantiateObj (_spriteObj [2], targets [i]._iCount);
			} else if (targets [i].mState == e_LEVELSTATE.CollectCoins) {
				InstantiateObj (_spriteObj [8], targets [i]._iCount);
			} else if (targets [i].mState == e_LEVELSTATE.BOUNCING) {
				InstantiateObj (_spriteObj [1], targets [i]._iCount);
			}
		}
		// Dog-chase levels get one extra row with a fixed text in place of a count. It goes into
		// _MissionList so the next rebuild destroys it too.
		if (StaticVariables._bIsDogChaseLevel) {
			_txtCollect.text = "* Hit all following objects to complete level.";
			GameObject _obj = Instantiate (_MissionObj);
			_obj.GetComponent<Image> ().sprite = _spriteObj [9];
			_obj.transform.SetParent (_parentObj);
			_obj.SetActive (true);
			_obj.transform.GetChild (0).GetComponent<Text> ().text = "Escape from dog";
			_MissionList.Add (_obj);
		}		
	}

	void DestroyMissionObj ()
	{
		// Destroy only takes effect at the end of the frame, so the destroyed rows stay visible
		// until then.
		for (int i = _MissionList.Count - 1; i >= 0; i--) {
			Destroy (_MissionList [i]);
		}
		_MissionList.Clear ();
	}

	void InstantiateObj (Sprite _img, int Count)
	{
		// The instruction line is set whenever at least one row exists.
		_txtCollect.text = "* Hit all following objects to complete level.";
		GameObject _obj = Instantiate (_MissionObj);
		_obj.GetComponent<Image> ().sprite = _img;
		// The row's root Image takes the icon. The row's first child must carry a Text, which
		// shows the count, for example "X 3".
		_obj.transform.parent = _parentObj;
		_obj.SetActive (true);
		_obj.transform.GetChild (0).GetComponent<Text> ().text = "X " + Count;
		_MissionList.Add (_obj);
	}

	void SetScore (int score)
	{
		_SetScoreText.text = "* Score " + score + " points by hitting all objects.";
	}

	void SetLevelNoAndTime ()
	{
		_txtLVLNo.text = string.Empty + StaticVariables._iCurrentLevel;
		// The limit in seconds is split into minutes and seconds, each padded to two digits. For
		// 135 seconds, 135 / 60 = 2.25 gives "02" and 135 % 60 = 15 gives "15", so the text reads
		// "02 : 15".
		_txtTime.text = string.Empty + ((int)(StaticVariables._fTimerForLevels / 60f)).ToString ("00") + " : " + Mathf.FloorToInt (StaticVariables._fTimerForLevels % 60f).ToString ("00");
	}
}
