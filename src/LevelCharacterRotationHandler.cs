/*
 * Makes a watcher turn away and back in a loop, failing the level if the cat is caught moving.
 * Checking runs from 1.25 s after each turn starts until 0.5 s after the return starts, which is
 * 4.25 s of every 10 s cycle.
 */
using UnityEngine;

public class LevelCharacterRotationHandler : MonoBehaviour {

	Vector3 _startingRotationAngles;
	bool isCheckForLF = false;

	void Awake()
	{
		_startingRotationAngles = transform.localEulerAngles;
		// With integer arguments Random.Range excludes its maximum, so this sum is 3 and the first
		// turn starts 3 s after Awake.
		float _RotDelay = Random.Range (0, 1) + 3;
		Invoke ("RotateToDirection", _RotDelay);
	} 
	void RotateToDirection()
	{
		iTween.RotateTo(gameObject , iTween.Hash( "y" , 180, "time", 3f , "easetype", iTween.EaseType.linear , "islocal" ,  true));
		float _waitDelay = Random.Range (0, 1) + 5;
		Invoke ("RotateBack", _waitDelay);
		Invoke ("CheckForLevelFailed",1.25f);
	}

	void RotateBack()
	{
		iTween.RotateTo(gameObject , iTween.Hash ("rotation" , _startingRotationAngles , "time" , 2f , "easetype" , iTween.EaseType.linear , "islocal" , true));
		float _waitDelay = Random.Range (0, 1) + 5;
		Invoke ("RotateToDirection", _waitDelay);
		Invoke ("StopCheckingLevelFailed", 0.5f);
	}
	void CheckForLevelFailed()
	{
		isCheckForLF = true;
	}

	void StopCheckingLevelFailed()
	{
		isCheckForLF = false;
	}
	void Update()
	{
		if (isCheckForLF) {
			if (StaticVariables.mGameState == e_GAME_STATE.GamePlay) {
				// Eating and wounded are the only animations allowed while a check is running.
				if (StaticVariables.mCatAnimationType != e_CAT_ANIMATION_TYPE.Eat && StaticVariables.mCatAnimationType != e_CAT_ANIMATION_TYPE.CAT_ANIM_WOUNDED) {
					UIHandler.Instance.ShowLevelFailed ();
				}
			}
		}
	}
}
