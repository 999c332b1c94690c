/*
 * Chases the cat once EnableFollowing is called. Each GamePlay frame, the dog lerps toward a point
 * behind the cat, faces it and slowly speeds up. It switches a screen fade through UIHandler
 * around a 2-unit distance. Touching a collider tagged Player fails the level.
 */
using UnityEngine;

public class DogFollowScript : MonoBehaviour
{

	public static DogFollowScript Instance;
	public bool _bIsStartFollowingCat = false;
	GameObject _CatObj;
	Vector3 _movepos;
	public float _fMoveDogSpeed = 1.0f;
	private Animator _animator;
	float _fTimer = 0.0f;
	private bool isFade = false;

	// Use this for initialization

	void Awake ()
	{
		Instance = this;
	}

	void OnEnable ()
	{
		if (Instance == null) {
			Instance = this;
		}

	}

	void OnDisable ()
	{
		if (Instance) {
			Instance = null;
		}
	}

	void Start ()
	{
		// CatController.Instance must exist when this Start runs.
		_CatObj = CatController.Instance.gameObject; 
		_movepos = _CatObj.transform.position;
		_animator = GetComponent<Animator> ();
	}
	
	// Update is called once per frame
	void Update ()
	{
		if (_bIsStartFollowingCat && _CatObj && StaticVariables.mGameState == e_GAME_STATE.GamePlay) {

			// The target is refreshed only while the cat's y is below 0; otherwise the dog keeps
			// heading for the last stored position.
			if (_CatObj.transform.position.y < 0) {
				_movepos = _CatObj.transform.position;
			
			}
			// The target sits behind the cat by half its x scale. Lerp closes deltaTime × speed of
			// the gap per frame, about 1.7% at 60 fps and speed 1.
			Vector3 _pos = Vector3.Lerp (transform.position, _movepos - (_CatObj.transform.forward * _CatObj.transform.localScale.x / 2.0f), Time.deltaTime * _fMoveDogSpeed);

			transform.position = _pos;
			transform.LookAt (_CatObj.transform);



			//increase the speed over time

			_fTimer += Time.deltaTime;
			// Every 3 s, speed rises by 0.05 until it reaches 3; starting from 1, that takes 40
			// steps, about 120 s.
			if (_fTimer > 3.0f) {
				if (_fMoveDogSpeed < 3.0f) {
					_fMoveDogSpeed += 0.05f;
					_fTimer = 0.0f;
				}
			}


			CalculateDistanceBetweenPlayerAndDog ();

		}
	}

	public void EnableFollowing ()
	{
		_bIsStartFollowingCat = true;
		ChangeDogAnimation (1);
	}

	void OnTriggerEnter (Collider other)
	{
		if (StaticVariables.mGameState != e_GAME_STATE.GamePlay) {
			return;
		}

		if (other.transform.tag == "Player") {
			// The state changes first, so later trigger events return early.
			StaticVariables.mGameState = e_GAME_STATE.LevelFailed;
			ChangeDogAnimation (2);
			UIHandler.Instance.ShowLevelFailed ();
		}
	}

	void ChangeDogAnimation (int tag)
	{
		switch (tag) {
		case 1:		
			_animator.SetTrigger ("Walk");
			break;
		case 2:
			_animator.SetTrigger ("Attack");
			break;
		}
	}

	void CalculateDistanceBetweenPlayerAndDog ()
	{

		float _dis = Vector3.Distance (transform.position, _CatObj.transform.position);


		// isFade makes the sound and fade change fire once per crossing, not every frame; a
		// distance of exactly 2.0 changes nothing.
		if (_dis < 2.0f && !isFade) {
			if (SoundManager.Instance) {
				SoundManager.Instance.OnDogSound ();
			}

			isFade = true;
			UIHandler.Instance.ChangeFadeState (isFade);

		} else if (isFade && _dis > 2.0f) {
			isFade = false;
			UIHandler.Instance.ChangeFadeState (isFade);

		}
	}
}
