/*
 * Drives the dog's Animator and fires the Walk trigger in Start. Instance is set in Awake,
 * restored in OnEnable and cleared in OnDisable.
 */
using UnityEngine;

public class DogAnimationHandler : MonoBehaviour
{

	private Animator _animator;

	public static DogAnimationHandler Instance;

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

	// Use this for initialization
	void Start ()
	{
		
		_animator = GetComponent<Animator> ();
		ChangeDogAnimation (1);
	}

	void ChangeDogAnimation (int tag)
	{
		// Tag 1 fires Walk, 2 fires Attack, and other values do nothing.
		switch (tag) {
		case 1:		
			_animator.SetTrigger ("Walk");
			break;
		case 2:
			_animator.SetTrigger ("Attack");
			break;
		}
	}
}
