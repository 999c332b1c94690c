/*
 * Shared base for native popups, holding the title, the message and a completion callback that
 * does nothing by default.
 */
using UnityEngine;
using System;

public class MNPopup : MonoBehaviour {

	public string title;
	public string message;


	public Action<MNDialogResult> OnComplete = delegate (MNDialogResult a) {

	};
	
}
