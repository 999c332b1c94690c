/*
 * Pauses and resumes a car's movement according to its distance from the object named
 * CatCameraFocusPoint, and stops it for good once OnCarhit runs. Each movement method acts only on
 * the hoMove or iTween that is attached.
 */
using UnityEngine;

public class CarAIMovementController : MonoBehaviour {

	private Transform _lookAtTransform;
	bool _isAnimating = true;

	public bool _isCollision;

	private float dis;

	private bool _isPause = true;

	// Use this for initialization
	void Start () {
		_lookAtTransform = GameObject.Find("CatCameraFocusPoint").transform;
	}
	
	// Update is called once per frame
	void Update () {
		if(_isCollision)
		{
			return;
		}

		dis = Vector3.Distance(transform.position,_lookAtTransform.position);

		// While animating, the car resumes once it is beyond 10 and pauses beyond 50. When not
		// animating, it resumes within 25.
		if(_isAnimating)
		{
			if (dis > 10)
			{
				if(_isPause)
				{
					_isPause = false;
					resumeMovement();
				}
			}

			if (dis > 50)
			{
				PauseMovement();
				_isAnimating = false;
			}

			return;
		}else if(!_isAnimating){
			if (dis < 25)
			{
				_isPause = false;
				resumeMovement();
				_isAnimating = true;
			}
		}
	}

	public void EnableMovement()
	{
		if (this.GetComponent<hoMove>())
			this.GetComponent<hoMove>().StartMove();
	
		if (this.GetComponent<iTween>())
			this.GetComponent<iTween>().enabled = true;
	}
	
	public void DisableMovement()
	{
		if (this.GetComponent<hoMove>())
			this.GetComponent<hoMove>().Stop();
	
		if (this.GetComponent<iTween>())
		{
			this.GetComponent<iTween>().enabled = false;
			// After the iTween is removed, a later EnableMovement finds no iTween to re-enable.
			Destroy(this.GetComponent<iTween>());
		}
	}
	
	public void PauseMovement()
	{
		if (this.GetComponent<hoMove>())
			this.GetComponent<hoMove>().Pause();

		if (this.GetComponent<iTween>())
			this.GetComponent<iTween>().enabled = false;
	}
	
	public void resumeMovement()
	{
		if (this.GetComponent<hoMove>())
			this.GetComponent<hoMove>().Resume();

		if (this.GetComponent<iTween>())
			this.GetComponent<iTween>().enabled = true;
	}

	public void OnCarhit()
	{
		_isCollision = true;
		DisableMovement();
	}

	private void deleteHumoid()
	{
		Destroy(this.gameObject);
	}
}
