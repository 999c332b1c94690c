/*
 * Opens the native rate, share and unlock dialogs through MNUseExample and acts on the player's
 * yes: rating and sharing are remembered in PlayerPrefs and handed to ExternalInterfaceHandler.
 */
using UnityEngine;

public class NativePopUp : MonoBehaviour
{
	public static NativePopUp myScript;

	void Awake ()
	{
		// Each Awake overwrites the static, so the most recently awakened instance is the one
		// used.
		myScript = this;
	}

	/// <summary>
	/// The Show and UnLock methods only open a dialog, and the Click and Yes methods below act on
	/// the player's answer.
	/// </summary>
	public void Show_Rate1 ()
	{
		MNUseExample.myScript.ShowRatePopUp ("Rate Us", "Enjoying the cats? Please take a moment to rate the game.");
	}

	public void Show_Share ()
	{
		MNUseExample.myScript.ShowShare ("Share", "Share the game with your friends.");
	}

	public void Show_FBRewardShareOnLogin ()
	{
		MNUseExample.myScript.ShowFBRewardShareOnLogin ("Share on Facebook", "Share the game with your Facebook friends.");
	}

	public void UnLockAllLevels ()
	{
		MNUseExample.myScript.ShowUnLockLevelsPopUp ("Unlock All Levels", "Unlock every level now?");
	}

	public void UnLockAllCats ()
	{
		MNUseExample.myScript.ShowUnLockCatsPopUp ("Unlock All Cats", "Unlock every cat now?");
	}

	public void Yes_Show_Rate ()
	{
		// The rated flag is stored as 1 before Rateit is handed on.
		PlayerPrefs.SetInt (StaticVariables._IsCatRated, 1);
		ExternalInterfaceHandler.Instance.OnExternalCallFromGame (eBUTTON_CALL_STATE.Rateit);
	}

	public void Share_Click ()
	{
		PlayerPrefs.SetInt (StaticVariables._IsCatShared, 1);
		ExternalInterfaceHandler.Instance.OnExternalCallFromGame (eBUTTON_CALL_STATE.Share);
	}

	public void FBRewardShareOnLogin_Click ()
	{
		// Both share answers set the same _IsCatShared flag, but they pass different actions:
		// Share and FBShare.
		PlayerPrefs.SetInt (StaticVariables._IsCatShared, 1);
		ExternalInterfaceHandler.Instance.OnExternalCallFromGame (eBUTTON_CALL_STATE.FBShare);
	}
}
