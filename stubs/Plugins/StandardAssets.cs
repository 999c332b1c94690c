/*
 * Stands in for two standard-asset scripts: AutoCam, the camera rig that follows the target given
 * by SetTarget (position and heading, eased), and BlurOptimized, the blur image effect, which has
 * nothing to draw without a screen.
 */
using UnityEngine;

public class AutoCam : MonoBehaviour {
	public static AutoCam Instance;
	public Transform target;
	public float moveSpeed = 3f;
	public float turnSpeed = 1f;

	void Awake() { Instance = this; }

	public void SetTarget(Transform newTransform) { target = newTransform; }

	void Update() {
		if (target == null)
			return;
		transform.position = Vector3.Lerp(transform.position, target.position, Time.deltaTime * moveSpeed);
		transform.rotation = Quaternion.Slerp(transform.rotation, Quaternion.Euler(0f, target.eulerAngles.y, 0f), Time.deltaTime * turnSpeed);
	}
}

namespace UnityStandardAssets.ImageEffects {
	public class BlurOptimized : MonoBehaviour {
	}
}
