/*
 * Pulses a UI button when it is pressed: it scales up to 1.2 and then back to 1.0, each step over
 * 0.25 s, and plays a click sound. Disabling the object removes the tween and restores unit scale.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class ButtonClickAnimation : MonoBehaviour, IPointerDownHandler, IPointerUpHandler
{
	private Image _img;

	// Use this for initialization
	void Start ()
	{
		_img = GetComponent<Image> ();
	}
	
	public void OnPointerDown (PointerEventData eventData)
	{
		// Buttons that are not raycast targets or not interactable are skipped, so they neither
		// pulse nor play a sound.
		if (!GetComponent<Image> ().raycastTarget || !GetComponent<Button> ().IsInteractable ()) {
			return;
		}
		// Any running iTween components are destroyed first, so repeated taps don't stack scale
		// tweens.
		if (GetComponent<iTween> ()) {
			iTween[] _tweens = GetComponents<iTween> ();
			for (int t = _tweens.Length - 1; t >= 0; t--) {
				Destroy (_tweens [t]);
			}
		}
		if (SoundManager.Instance) {
			SoundManager.Instance.OnClickSound ();
		}
		iTween.ScaleTo (gameObject, iTween.Hash ("y",1.2f,"x",1.2f, "time", 0.25f, "delay", 0f, "easetype", iTween.EaseType.easeOutExpo));
		// The 0.25 s delay starts the shrink once the growth has finished.
		iTween.ScaleTo (gameObject, iTween.Hash ("y",1.0f,"x",1.0f, "time", 0.25f, "delay", 0.25f, "easetype", iTween.EaseType.easeOutBounce));
	}

	public void OnPointerUp (PointerEventData eventData)
	{

	}

	void OnDisable ()
	{
		if (gameObject.GetComponent<iTween> ()) {
			Destroy (gameObject.GetComponent<iTween> ());
		}

		// Resetting the scale means a button hidden mid-pulse reappears at normal size.
		gameObject.transform.localScale = Vector3.one;
	}
}
