/*
 * Moves the player cat each frame from TouchControlsKit joystick and button input, through a
 * CharacterController or by setting Rigidbody velocity depending on isRigidBodyBased. Update reads
 * input, lets the tutorial state in StaticVariables block parts of it, and picks an animation
 * through CatAnimationController. It then runs SmoothMovement, ApplyGravity, RotationHandler,
 * ApplyJump and ApplyAttack in order; these write shared fields that are summed into one movement
 * vector. Grounding combines the previous Move's collision flags with a short downward raycast.
 * Cosmetic items chosen in StaticVariables are shown on enable.
 */
using UnityEngine;
using TouchControlsKit;

public class CatController : MonoBehaviour
{

	/// <summary>
	/// Awake sets this, OnEnable restores it if cleared, and OnDisable clears it, so it is null
	/// while the cat is disabled.
	/// </summary>
	public static CatController Instance = null;

	// If this is enabled, the movement is rigidbody-based
	// Otherwise, it will be handled by CharacterController
	public bool isRigidBodyBased = false;
	CharacterController _controller;
	Rigidbody _rigidBody;

	/// <summary>
	/// Each array is indexed by the saved selection minus one; a selection of 0 means no item.
	/// </summary>
	[Header("Upgrades:")]
	public GameObject[] _Hat;
	public GameObject[] _Glass;
	public GameObject[] _Tie;

	private void Awake ()
	{
		
		Instance = this;
	}

	void OnEnable ()
	{

		if (Instance == null) {
			Instance = this;
		}

		SetUpgradesOnStart ();
	}

	void OnDisable ()
	{

		if (Instance) {
			Instance = null;
		}

	}

	void SetUpgradesOnStart ()
	{
		if (StaticVariables._iCurrentCatGlass != 0) {
			// A saved value of 3 activates element 2, so saved values must not exceed the array
			// length.
			_Glass [StaticVariables._iCurrentCatGlass - 1].SetActive (true);	
		}
		if (StaticVariables._iCurrentCatHat != 0) {
			_Hat [StaticVariables._iCurrentCatHat-1].SetActive (true);		
		}
		if (StaticVariables._iCurrentCatTie != 0) {
			_Tie [StaticVariables._iCurrentCatTie-1].SetActive (true);		
		}


	}

	// Use this for initialization
	void Start ()
	{

		if (!isRigidBodyBased) {
			_controller = GetComponent<CharacterController> ();
		} else {
			_rigidBody = GetComponent<Rigidbody> ();
		}
		// LevelData.Instance must exist before this Start runs; the cat begins at the level's
		// start point.
		transform.position = LevelData.Instance._stPt.position;
		transform.rotation = LevelData.Instance._stPt.rotation;
	}
	
	private float _fVertical;
	private float _fHorizontal;
	private float _fCatMoveVal;
	private float _fVerticalJumpSpeed;
	public bool mb_IsCharacterControlEnabled = true;
	private Vector3 moveDir = Vector3.zero;

	public float _fRotationSmoothing = 10.0f;
	public float _fSmoothingSpeed = 10.0f;
	public float _fRotationSpeed = 10.0f;
	public float _fRunSpeed = 3.0f;
	public float _fWalkSpeed = 1.0f;
	public float _fInAirAccelerationControl = 1.0f;
	public float _fJumpHeight = 3.0f;
	public float _fGravity = 20.0f;

	public float mf_CharacterCurrentMovementSpeed = 0.0f;

	private Vector3 mv_MoverDirection = Vector3.zero;
	private Vector3 mv_InAirVelocity = Vector3.zero;

	private bool mb_IsMovingBack = false;
	private bool mb_IsRunning = false;
	private bool _bIsJump = false;
	private bool _bIsAttack = false;
	private bool _bIsGrounded;

	private CollisionFlags _characterCollisionFlag;
	private RaycastHit _hit;
	private float distance = 0.02f;
	private Vector3 _directionForRayCheck = new Vector3 (0, -1, 0);

	private float _fIsAttackTimer = 0.0f;

	// Update is called once per frame
	void Update ()
	{
		// The frame is skipped when the component for the chosen mode is missing, control is
		// disabled, or the game is not in the GamePlay state.
		if ((_controller == null && !isRigidBodyBased) || (isRigidBodyBased && _rigidBody == null) ||
			!mb_IsCharacterControlEnabled || StaticVariables.mGameState != e_GAME_STATE.GamePlay) {
			return;
		}

		_bIsGrounded = isGrounded ();

		// TCKJoystick
		_fVertical = TCKJoystick.Instance.mf_VerticalVal;
		_fHorizontal = TCKJoystick.Instance.mf_HorizontalVal;

		// TCKInput
		_bIsJump = TCKInput.GetButtonDown ("jumpBtn");

		// Attack is latched: once true it stays true until ApplyAttack's timer clears it, and no
		// new presses are read meanwhile.
		if (!_bIsAttack) {
			_bIsAttack = TCKInput.GetButtonDown ("attackBtn");
		}

		// During the tutorial, jump is allowed only on instruction 2 and movement only on
		// instruction 1. On instruction 1, either axis passing 0.25 advances it; a jump on
		// instruction 2 sets instruction 101.
		if (StaticVariables._IsInstructionAvailable) {

			if (StaticVariables._iInstructionID != 2) {
				_bIsJump = false;	
			}
			if (StaticVariables._iInstructionID == 1) {

				if (Mathf.Abs (_fVertical) > 0.25f || Mathf.Abs (_fHorizontal) > 0.25f) {
					UIHandler.Instance.OnPressUpForJoystick ();
				}
			} else if (_bIsJump && StaticVariables._iInstructionID == 2) {
				InstructionHandler.Instance.SetInstruction (101);
			}

			if (StaticVariables._iInstructionID != 1) {
				_fVertical = 0.0f;
				_fHorizontal = 0.0f;
			}
		}

		// Setting Animations for respective conditions
		if (_fVertical > 0.75f) {
			mb_IsMovingBack = false;
			mb_IsRunning = true;
			CatAnimationController.Instance.ChangeAnimationForCat (e_CAT_ANIMATION_TYPE.Run);
		} else if (_fVertical < -0.1f) {
			mb_IsMovingBack = true;
			mb_IsRunning = false;
			CatAnimationController.Instance.ChangeAnimationForCat (e_CAT_ANIMATION_TYPE.Walk_Back);
		} else if (_fVertical > 0.1f || _fHorizontal != 0.0f) {
			mb_IsMovingBack = false;
			mb_IsRunning = false;
			CatAnimationController.Instance.ChangeAnimationForCat (e_CAT_ANIMATION_TYPE.Walk_Front);
		} else if (_bIsAttack) {
			CatAnimationController.Instance.ChangeAnimationForCat (e_CAT_ANIMATION_TYPE.Attack);
		} else if (_bIsGrounded) {
			CatAnimationController.Instance.ChangeAnimationForCat (e_CAT_ANIMATION_TYPE.Idle);
		}

		SmoothMovement ();
		ApplyGravity ();
		RotationHandler ();
		ApplyJump ();
		ApplyAttack ();

		// Horizontal speed along mv_MoverDirection, plus vertical jump or gravity speed, plus
		// in-air drift.
		Vector3 _movement = mv_MoverDirection * mf_CharacterCurrentMovementSpeed + new Vector3 (0.0f, _fVerticalJumpSpeed, 0.0f) + mv_InAirVelocity;

		if (isRigidBodyBased) {
			// Rigidbody velocity is per second, so it is not scaled. The CharacterController path
			// scales to a per-frame step and stores collision flags for the next frame's ground
			// check.
			_rigidBody.velocity = _movement;

		} else {
			_movement *= Time.deltaTime;
			_characterCollisionFlag = _controller.Move (_movement);
		}
	}

	public void CatControllerResetPosition (Transform _pos)
	{
		transform.position = _pos.position;
		transform.rotation = _pos.rotation;
	}

	void SmoothMovement ()
	{
		Vector3 _catForward = transform.TransformDirection (Vector3.forward);
		_catForward.y = 0;
		_catForward = _catForward.normalized;

		// Only the vertical axis moves the cat; the horizontal axis turns it in RotationHandler.
		Vector3 _MovementVector = _fVertical * _catForward;

		if (_bIsGrounded) {
			mv_InAirVelocity = Vector3.zero;
			if (_MovementVector != Vector3.zero) {
				// The max turn is deltaTime × Rad2Deg × smoothing radians. At 60 fps with
				// smoothing 10 that is about 9.5 radians, more than π, so the direction
				// effectively snaps to the input.
				mv_MoverDirection = Vector3.RotateTowards (mv_MoverDirection, _MovementVector, Time.deltaTime * Mathf.Rad2Deg * _fRotationSmoothing, 1000);
				mv_MoverDirection = mv_MoverDirection.normalized;
			}

			//Calculating Smoothing
			float amountToLerp = _fSmoothingSpeed * Time.deltaTime;
			// The target is stick magnitude clamped to 1, then scaled. With the defaults, running
			// gives ×3, walking ×1 and walking back ×0.5 on the ground. Example: vertical 0.9
			// while running gives 2.7.
			float _targetMovementSpeed = Mathf.Min (_MovementVector.magnitude, 1.0f);
			if (mb_IsRunning) {
				_targetMovementSpeed *= _fRunSpeed;
			} else if (!mb_IsMovingBack) {
				_targetMovementSpeed *= _fWalkSpeed;
			} else if (mb_IsMovingBack) {
				_targetMovementSpeed *= _fWalkSpeed / 2.0f;
			}


			// Mathf.Lerp clamps its factor to 1, so when 10 × deltaTime reaches 1, speed jumps
			// straight to the target.
			mf_CharacterCurrentMovementSpeed = Mathf.Lerp (mf_CharacterCurrentMovementSpeed, _targetMovementSpeed, amountToLerp);

		} else {
			mv_MoverDirection = Vector3.RotateTowards (mv_MoverDirection, _MovementVector, Time.deltaTime * Mathf.Rad2Deg * _fRotationSmoothing, 1000);
			mv_MoverDirection = mv_MoverDirection.normalized;


			//Calculating Smoothing
			float amountToLerp = _fSmoothingSpeed * Time.deltaTime;
			float _targetMovementSpeed = Mathf.Min (_MovementVector.magnitude, 1.0f);
			if (mb_IsRunning) {
				_targetMovementSpeed *= _fRunSpeed;
			} else if (!mb_IsMovingBack) {
				_targetMovementSpeed *= _fWalkSpeed;
			} else if (mb_IsMovingBack) {
				_targetMovementSpeed *= _fWalkSpeed / 4.0f;
			}
			mf_CharacterCurrentMovementSpeed = Mathf.Lerp (mf_CharacterCurrentMovementSpeed, _targetMovementSpeed, amountToLerp);

			//Calculating InAirAcceleration
			Vector3 accelerationVector = _MovementVector.normalized;
			// In the air, input adds acceleration to mv_InAirVelocity, which is zeroed once
			// grounded again.
			mv_InAirVelocity += accelerationVector * Time.deltaTime * _fInAirAccelerationControl;
		}
	}

	void RotationHandler ()
	{
		// There is a 0.1 dead zone; turning runs at _fRotationSpeed degrees per second.
		if (Mathf.Abs (_fHorizontal) < 0.1f) {
			return;
		}

		if (_fHorizontal < -0.1f) {
			transform.Rotate (0.0f, -_fRotationSpeed * Time.deltaTime, 0.0f);
		} else {
			transform.Rotate (0.0f, _fRotationSpeed * Time.deltaTime, 0.0f);
		}
	}

	bool isGrounded ()
	{
		return isGroundedByChacracterController () || isGroundedByRaycast ();
	}

	bool isGroundedByChacracterController ()
	{
		// These flags come from the previous Move call; on the Rigidbody path they keep their
		// default, so the raycast alone decides.
		return ((_characterCollisionFlag & CollisionFlags.CollidedBelow) != 0);
	}

	bool isGroundedByRaycast ()
	{
		// The ray starts 0.01 above the pivot and reaches 0.02 down, so it detects ground up to
		// 0.01 below the pivot.
		Vector3 _rayPos = transform.position + new Vector3 (0, distance / 2.0f, 0);

		if (Physics.Raycast (_rayPos, _directionForRayCheck, out _hit, distance)) {
			return true;
		}
		return false;
	}

	void ApplyGravity ()
	{
		if (_bIsGrounded) {
			// While grounded, vertical speed is zeroed each frame; otherwise it falls by 20
			// units/s² with the defaults.
			_fVerticalJumpSpeed = 0;
		} else {
			_fVerticalJumpSpeed -= _fGravity * Time.deltaTime;
		}
	}

	void ApplyJump ()
	{
		if (_bIsJump && _bIsGrounded) {
			CatAnimationController.Instance.ChangeAnimationForCat (e_CAT_ANIMATION_TYPE.Jump);
			// v = sqrt(2gh): height 3 and gravity 20 give sqrt(120) ≈ 10.95 units/s. ApplyGravity
			// runs first, so the launch speed is not reduced on the jump frame.
			_fVerticalJumpSpeed = Mathf.Sqrt (_fJumpHeight * _fGravity * 2.0f);
		}

	}

	void ApplyAttack ()
	{
		// An attack lasts 0.25 s; _bIsAttack stays true until the timer expires.
		if (_fIsAttackTimer > 0.0f) { 
			_fIsAttackTimer -= Time.deltaTime;
			if (_fIsAttackTimer <= 0.0f) {
				_bIsAttack = false;
			}
			return;
		}

		if (_bIsAttack) {
			_fIsAttackTimer = 0.25f;
			CatAnimationController.Instance.ChangeAnimationForCat (e_CAT_ANIMATION_TYPE.Attack);
		}
	}

	public void MoveToCatFoodAndEat(){
		// This needs an object named "FoodBowl". After a 4 s delay, the cat moves there linearly
		// over 3 s, and the Invoke switches to the walk animation just as the move starts.
		GameObject catFoodBowl = GameObject.Find ("FoodBowl");	
		iTween.MoveTo(gameObject,iTween.Hash("position",catFoodBowl.transform.position,"time",3.0f,"easetype",iTween.EaseType.linear,"islocal",false,"delay",4.0f));
		Invoke ("InvokeCatWalk", 4f);
	}

	void InvokeCatWalk(){
		CatAnimationController.Instance.ChangeAnimationForCat (e_CAT_ANIMATION_TYPE.Walk_Front);
	}
}
