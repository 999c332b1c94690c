/*
 * Turns the gameplay camera to close views of the cat during its actions and back to the
 * camera's starting place afterwards; SetLevelCameraPos moves to the level's static camera.
 */
using UnityEngine;

public class CameraRotationHandler : MonoBehaviour
{
	public static CameraRotationHandler Instance;
	private Vector3 _startLocalPos;
	private Quaternion _startLocalRot;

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
		_startLocalPos = transform.localPosition;
		_startLocalRot = transform.localRotation;
	}

	// Places the camera at an offset given in the cat's own axes and looks at the cat.
	void LookAtCatFrom (Vector3 _offset)
	{
		Transform _cat = CatController.Instance.transform;
		transform.position = _cat.position + _cat.TransformDirection (_offset);
		transform.LookAt (_cat);
	}

	public void SetEatRotation ()
	{
		LookAtCatFrom (new Vector3 (0.0f, 1.0f, 1.5f));
	}

	public void SetScratchPoleRotation ()
	{
		LookAtCatFrom (new Vector3 (1.5f, 1.0f, 0.5f));
	}

	public void SetSwimmingRotation ()
	{
		LookAtCatFrom (new Vector3 (0.0f, 2.5f, -1.5f));
	}

	public void SetAttackPosition ()
	{
		LookAtCatFrom (new Vector3 (-1.0f, 1.0f, 1.5f));
	}

	public void SetWashingMachineRotation (Transform _target)
	{
		transform.LookAt (_target);
	}

	public void SetCatBathRotation (Transform _target)
	{
		transform.LookAt (_target);
	}

	public void ResetToOriginalPos ()
	{
		transform.localPosition = _startLocalPos;
		transform.localRotation = _startLocalRot;
	}

	public void SetLevelCameraPos ()
	{
		LevelManager.Instance.SetStaticCamera (LevelData.Instance._staticCameraPos);
	}
}
