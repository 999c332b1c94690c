/*
 * Drives the upgrade panel in the menu: a request to show hats, ties or glasses swaps the title
 * graphic for the upgrade base and then pops the chosen category's items in one after another.
 * EnableUpgrades records the requested category, and CheckForUpgradeToEnable runs at once if the
 * panel is already up, or 0.5 seconds later if the panel is still animating in. _EnabledStr
 * remembers which category is showing, so asking for it again does nothing. DisableUpgrades
 * reverses the panel animation and hides all three parents after a short delay.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class UpgradesHandler : MonoBehaviour
{
	public GameObject _HatParent;
	public GameObject _TieParent;
	public GameObject _GlassParent;

	public GameObject[] _Hats;
	public GameObject[] _Ties;
	public GameObject[] _Glasses;

	private bool isVisible;
	private string _SelectedStr = string.Empty;
	private string _EnabledStr = string.Empty;

	public GameObject _UpgradeBase;
	public GameObject _titleBase;

	/// <summary>
	/// Every tie is first activated at zero scale so none flashes at full size, then each one grows
	/// to full scale over 0.25 seconds, 0.1 seconds apart. With three ties they start at about
	/// 0.05, 0.15 and 0.25 seconds, and the last one settles near 0.5 seconds.
	/// </summary>
	IEnumerator OnTieEnable ()
	{
		_TieParent.SetActive (true);
		for (int i = 0; i < _Ties.Length; i++) {
			_Ties [i].SetActive (true);			
			_Ties [i].transform.localScale = Vector3.zero;
			
		}
		yield return new WaitForSeconds (0.05f);
		for (int i = 0; i < _Ties.Length; i++) {
			iTween.ScaleTo (_Ties [i], iTween.Hash ("scale", Vector3.one, "time", 0.25f, "easetype", iTween.EaseType.easeOutBack));
			yield return new WaitForSeconds (0.1f);
		}
	}
	
	IEnumerator OnGlassEnable ()
	{
		_GlassParent.SetActive (true);
		for (int i = 0; i < _Glasses.Length; i++) {
			_Glasses [i].SetActive (true);
			_Glasses [i].transform.localScale = Vector3.zero;
			
		}
		yield return new WaitForSeconds (0.05f);
		// Each glasses item is reset to zero scale again just before its tween, so it always grows
		// from nothing.
		for (int i = 0; i < _Glasses.Length; i++) {
			
			_Glasses [i].SetActive (true);
			_Glasses [i].transform.localScale = Vector3.zero;
			
			iTween.ScaleTo (_Glasses [i], iTween.Hash ("scale", Vector3.one, "time", 0.25f, "easetype", iTween.EaseType.easeOutBack));
			yield return new WaitForSeconds (0.1f);
		}
	}
	/// <summary>
	/// Works the same way as the tie and glasses versions, using the hat array and the hat parent.
	/// </summary>
	IEnumerator OnHatEnable ()
	{
		_HatParent.SetActive (true);
		for (int i = 0; i < _Hats.Length; i++) {
			_Hats [i].SetActive (true);
			_Hats [i].transform.localScale = Vector3.zero;
			
		}
		yield return new WaitForSeconds (0.05f);
		for (int i = 0; i < _Hats.Length; i++) {
			_Hats [i].SetActive (true);
			_Hats [i].transform.localScale = Vector3.zero;
			
			iTween.ScaleTo (_Hats [i], iTween.Hash ("scale", Vector3.one, "time", 0.25f, "easetype", iTween.EaseType.easeOutBack));
			
			yield return new WaitForSeconds (0.1f);
		}
	}

	// Object selection Code 
	public void EnableUpgrades (string _selectedObj)
	{
		_SelectedStr = _selectedObj;
		if (isVisible) {
			
			CheckForUpgradeToEnable ();

		} else {
			// On the first call the check waits 0.5 seconds, which matches the length of the
			// panel's scale-in tweens.
			Invoke ("CheckForUpgradeToEnable", 0.5f);
			
			isVisible = true;
			iTween.ScaleTo (_titleBase, iTween.Hash ("scale", Vector3.zero, "time", 0.5f, "easetype", iTween.EaseType.easeInBack));
			iTween.ScaleTo (_UpgradeBase, iTween.Hash ("scale", Vector3.one, "time", 0.5f, "easetype", iTween.EaseType.easeOutBack, "delay", 0.25f));

		}
	}
	void CheckForUpgradeToEnable ()
	{
		// Selecting the category that is already shown returns early, so its items are not hidden
		// and replayed.
		if (_SelectedStr == _EnabledStr) {

			return;
		}
		DisableAllObjects ();
		_EnabledStr = _SelectedStr;
		// Only the exact strings "Tie", "Glass" and "Hat" start an animation. Any other string
		// still hides all parents and is stored as the enabled category.
		if (_SelectedStr == "Tie") {
			StartCoroutine (OnTieEnable ());
		} else if (_SelectedStr == "Glass") {
			StartCoroutine (OnGlassEnable ());
		} else if (_SelectedStr == "Hat") {
			StartCoroutine (OnHatEnable ());
		}
	}

	// Disbale object selection Code 
	public void DisableUpgrades ()
	{
			// A delayed check that has not run yet is dropped, so the category is not shown.
			if (!isVisible) {
				return;
			}
			CancelInvoke ("CheckForUpgradeToEnable");
			_EnabledStr = string.Empty;
			
			isVisible = false;
			// The parents are hidden 0.25 seconds into the 0.5-second scale-down of the upgrade
			// base.
			Invoke ("DisableAllObjects", 0.25f);
			
			iTween.ScaleTo (_UpgradeBase, iTween.Hash ("scale", Vector3.zero, "time", 0.5f, "easetype", iTween.EaseType.easeInBack));
			iTween.ScaleTo (_titleBase, iTween.Hash ("scale", Vector3.one, "time", 0.5f, "easetype", iTween.EaseType.easeOutBack, "delay", 0.25f));
		
			
			

	}

	void DisableAllObjects ()
	{
		_HatParent.SetActive (false);
		_GlassParent.SetActive (false);
		_TieParent.SetActive (false);
	}

}
