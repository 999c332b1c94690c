/*
 * Picks random values for two integer parameters on the Animator attached to this object,
 * "IdlePos" and "BChange", so the animation controller can choose a branch.
 */
using UnityEngine;

public class MenuAnimationController : MonoBehaviour
{
	private Animator _animator;

	[Header ("Cat Upgades:")]
	public GameObject[] _Hats;
	public GameObject[] _Ties;
	public GameObject[] _Glass;

	// Use this for initialization
	void Start ()
	{
		_animator = GetComponent<Animator> ();
	}

	public void SelectNextIdleEvent ()
	{
		// The integer overload of Random.Range excludes its upper bound, so the value is 0, 1 or
		// 2.
		int value = Random.Range (0, 3);
		Debug.Log ("AnimationVal : " + value);
		// When the object has no Animator, the random value is only logged.
		if (_animator != null) {	
			_animator.SetInteger ("IdlePos", value);
		}
	}

	public void SelectNextAnimationEvent ()
	{
		int value = Random.Range (0, 3);
		if (_animator != null) {	
			_animator.SetInteger ("BChange", value);
		}
	}
}
