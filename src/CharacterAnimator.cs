/*
 * Drives an Animator from mutually exclusive flags. When changeState is raised, the next Update
 * settles the flags, writes all six Animator bools and clears every flag, so the Animator keeps
 * the state until the next change.
 */
using UnityEngine;

public class CharacterAnimator : MonoBehaviour {

	public bool walk;
	public bool idle;
	public bool run;
	public bool sit;
	public bool drive;
	public bool talk;
	public bool changeState;
	private Animator _self;

	public static CharacterAnimator _characterAnim;

	/// <summary>
	/// The first enabled instance becomes _characterAnim, and disabling that instance clears it.
	/// </summary>
	void OnEnable() {
		if (_characterAnim == null) {
			_characterAnim = this;
		}
	}
	
	void OnDisable() {
		if (_characterAnim == this) {
			_characterAnim = null;
		}
	}

	// Update is called once per frame
	void Update () {
		if(changeState)
		{
			ChangeState();
		}
	}

	void Start () {
		_self = GetComponent<Animator>();
	}
	
	public void ChangeState()
	{
		// The flags are checked in the order walk, run, sit, drive, idle, talk, and each true flag
		// clears the rest, so the earliest one wins: walk plus idle gives Walk true and Idle
		// false.
		if(walk)
		{
			idle = false;
			run = false;
			sit = false;
			drive = false;
			talk = false;
		}

		if(run)
		{
			walk = false;
			idle = false;
			sit = false;
			drive = false;
			talk = false;
		}

		if(sit)
		{
			walk = false;
			idle = false;
			run = false;
			drive = false;
			talk = false;
		}

		if(drive)
		{
			walk = false;
			idle = false;
			run = false;
			sit = false;
			talk = false;
		}

		if(idle)
		{
			walk = false;
			run = false;
			sit = false;
			drive = false;
			talk = false;
		}

		if(talk)
		{
			walk = false;
			run = false;
			sit = false;
			drive = false;
			idle = false;
		}

		_self.SetBool("Idle",idle);
		_self.SetBool("Walk",walk);
		_self.SetBool("Run",run);
		_self.SetBool("Sitting",sit);
		_self.SetBool("Drive",drive);
		_self.SetBool("GirlTalking",talk);
		changeState = false;
		idle = false;
		run = false;
		sit = false;
		drive = false;
		walk = false;
		talk = false;
	}
}
