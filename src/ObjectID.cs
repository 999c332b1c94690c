/*
 * Holds runtime data for one hittable object: its type, its particle object, a collision flag and
 * its child objects. The type sets how many points a hit is worth. A waiting timer starts one
 * second after it is requested and counts down in Update until it reaches zero.
 */
using UnityEngine;

public class ObjectID : MonoBehaviour
{
	//Contains Data of Object at Runtime
	public e_OBJECT_TYPE mObjectType;						
	public GameObject mg_Particle;							
	public bool mb_IsCollided;
	public GameObject[] _childrenObjects;					

	[HideInInspector] public bool _bWaitingTimerEnabled;

	[HideInInspector]
	public float _fWaitingTime = 75f;

	void DestroyRigidBodiesForAllChild ()
	{
		// Every entry must have a Collider, or reading .enabled on the null result throws. Only
		// colliders are switched off; rigid bodies are left alone.
		foreach (GameObject _obj in _childrenObjects) {
			_obj.GetComponent <Collider>().enabled = false;
		}
	}
	
	public float getMassBasedOnObjectType ()
	{
		// Every type, including BALL_OF_WOOL, comes out as 1.
		float _mass = 1f;			
		switch (mObjectType) {
		case e_OBJECT_TYPE.BALL_OF_WOOL:
			_mass = 1f;
			break;
		}
		return _mass;
	}

	public int getScoreForObjectType ()
	{
		// Types that are not listed, and the listed cases that only break, are worth 0 points.
		int _Score = 0;

		switch (mObjectType) {
		case e_OBJECT_TYPE.CARD_OF_LIFE:
			break;		
		
		case e_OBJECT_TYPE.LETICE:
			_Score = 10;
			break;
		case e_OBJECT_TYPE.DESERT_ROCK:
		case e_OBJECT_TYPE.GREEN_TRIANGLE:
			_Score = 15;
			break;
		case e_OBJECT_TYPE.DICE_BLOCK:
			_Score = 35;
			break;
		case e_OBJECT_TYPE.TV:
			// Reading the TV score has side effects. Each call adds one to the saved
			// "Cat_TVAchievements" count and notifies the achievement handler when it exists.
			int _achievementCount = PlayerPrefs.GetInt ("Cat_TVAchievements") + 1;
			PlayerPrefs.SetInt ("Cat_TVAchievements", _achievementCount);

			if (AchivementHandler.Instance) {
				AchivementHandler.Instance.TvSet ();
			}
			_Score = 50;
			break;
		// With no statements of its own, this case falls through to PENCIL and is worth 50.
		case e_OBJECT_TYPE.BALL_OF_WOOL:

		case e_OBJECT_TYPE.PENCIL:
			_Score = 50;
			break;
		case e_OBJECT_TYPE.MAHNG_JAR:
			break;
		case e_OBJECT_TYPE.SLIDING_PLATE:
			break;
		case e_OBJECT_TYPE.THOUGHT_BUBBLE:
			break;

		case e_OBJECT_TYPE.FOOD_BALL:
			_Score = 15;
			break;
		case e_OBJECT_TYPE.PAW_OBJECT:
		case e_OBJECT_TYPE.LADDU:
			_Score = 25;
			break;
		case e_OBJECT_TYPE.SPHERE:
			_Score = 15;
				break;
		case e_OBJECT_TYPE.WATER_CAN:
			_Score = 15;
				break;
		case e_OBJECT_TYPE.CLOUD:
			_Score = 15;
				break;
		case e_OBJECT_TYPE.CAULDRON_OBJ:
			_Score = 10;
		break;
		case e_OBJECT_TYPE.SHIELD:
				_Score = 25;
			break;
		case e_OBJECT_TYPE.STARS:
			_Score = 15;
			break;
		case e_OBJECT_TYPE.PLUNGER_FRONT_PAD:
			_Score = 20;
			break;
		case e_OBJECT_TYPE.FAN_OBJECT:
			_Score = 10;
		break;
		case e_OBJECT_TYPE.DRUM_OBJECT:
		case e_OBJECT_TYPE.WU2_MOVING_OBJECT:
		case e_OBJECT_TYPE.OBJCT_5_MOVING_OBJECT:				
			_Score = 10;
			break;
		case e_OBJECT_TYPE.SPIDER:					
			_Score = 75;
			break;
		case e_OBJECT_TYPE.DRAGON:
			_Score = 60;
			break;
		case e_OBJECT_TYPE.BALL_OF_WATER:
			_Score = 15;
			break;
		case e_OBJECT_TYPE.CANDLE_OBJ:
			_Score = 20;
			break;
		}
		return _Score;
	}

	//**************Weights TImer*************
	
	public void EnableWaitingTimer ()
	{
		// A timer that is already counting is not restarted. Otherwise the countdown starts one
		// second later.
		if (_bWaitingTimerEnabled) {
			return;
		}
		Invoke ("EnableAfterDelay", 1f);
	}

	void EnableAfterDelay ()
	{
		_bWaitingTimerEnabled = true;

		// Other types wait 75 seconds.
		switch (mObjectType) {
		case e_OBJECT_TYPE.RotatingWheel:
			_fWaitingTime=StaticVariables._fRotatingObjWaitingTime;
			break;
		case e_OBJECT_TYPE.ScratchPole:
			_fWaitingTime=StaticVariables._fSwipeWaitingTime;
			break;
		case e_OBJECT_TYPE.WAshingMachine:
			_fWaitingTime=StaticVariables._fWashingMachineWaitingTime;
			break;
		default:
			_fWaitingTime=75f;
			break;
		}
	}

	void Update ()
	{
		if (_bWaitingTimerEnabled) {
			// The countdown uses frame time, so 75 seconds at 60 frames per second takes about
			// 4500 frames. It is clamped to exactly 0 and the flag is cleared when it runs out.
			_fWaitingTime -= Time.deltaTime;
			if (_fWaitingTime <= 0.0f) {
				_fWaitingTime = 0.0f;
				_bWaitingTimerEnabled = false;			
			}
		}
	}
}
