/*
 * Switches the cat's animation: records the asked type in StaticVariables.mCatAnimationType and,
 * when it changed, sets the cat Animator's trigger of the same name.
 */
using UnityEngine;

public class CatAnimationController : MonoBehaviour
{
	public static CatAnimationController Instance;
	private Animator _animator;

	void Awake ()
	{
		Instance = this;
		_animator = GetComponentInChildren<Animator> ();
		// A new cat's Animator starts in its default state, so the first asked animation is always set.
		StaticVariables.mCatAnimationType = e_CAT_ANIMATION_TYPE.None;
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

	public void ChangeAnimationForCat (e_CAT_ANIMATION_TYPE _type)
	{
		if (_type == StaticVariables.mCatAnimationType) {
			return;
		}
		StaticVariables.mCatAnimationType = _type;
		_animator.SetTrigger (_type.ToString ());
	}
}
