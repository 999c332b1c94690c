/*
 * Watches the mouse or primary touch and plays the ScratchPoleStand cat animation once a drag
 * moves more than 10 pixels from its start. The check runs every held frame and on release;
 * crossing the threshold ends the gesture, so one drag triggers only once.
 */
using UnityEngine;

public class CatTouchSwipeControl : MonoBehaviour
{

	private bool isTouch;
	private Vector3 _vStartTouchPos;
	private Vector3 _vEndTouchPos;

	// Use this for initialization
	void Start ()
	{
		_vStartTouchPos = Vector3.zero;
		_vEndTouchPos = Vector3.zero;

	}
	
	// Update is called once per frame
	void Update ()
	{

		if (Input.GetMouseButtonDown (0)) {
			_vStartTouchPos = Input.mousePosition;
			isTouch = true;
		} else if ((Input.GetMouseButtonUp (0)) && isTouch) {
			_vEndTouchPos = Input.mousePosition;
			checkForSwipeDetection ();
			isTouch = false;
		} else if (isTouch) {
			_vEndTouchPos = Input.mousePosition;
			checkForSwipeDetection ();
		}
	}

	void checkForSwipeDetection ()
	{
		// Distance in screen pixels between the press point and the current pointer position.
		float _dis = Vector3.Distance (_vStartTouchPos, _vEndTouchPos);
		if (_dis > 10.0f) {
			_vStartTouchPos = Vector3.zero;
			_vEndTouchPos = Vector3.zero;
			isTouch = false;
			CatAnimationController.Instance.ChangeAnimationForCat (e_CAT_ANIMATION_TYPE.ScratchPoleStand);
		}
	}
}
