/*
 * Stands in for the Mobile Native pop-up plug-in: the dialog and message front ends, the Android
 * two-button dialog, the preloader, the example base class and the device bridges. A bridge prints
 * the pop-up ("[Native] ...") and records it; the player's answer comes back as
 * onPopUpCallBack("<button index>") sent to the pop-up's object (AndroidDialogPopUp for a dialog,
 * AndroidPopUp for a message).
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public enum MNDialogResult { YES, NO, RATED, REMIND, DECLINED }

// Base of the feature examples: UpdateToStartPos has no on-screen layout to put back here.
public class MNFeaturePreview : MonoBehaviour {
	protected void UpdateToStartPos() { }
}

public static class MNP {
	public static void HidePreloader() {
		Debug.Log("[Native] preloader hidden");
	}
}

// A Yes/No question; OnComplete gets the player's answer.
public class MobileNativeDialog {
	public Action<MNDialogResult> OnComplete = delegate (MNDialogResult a) { };

	public MobileNativeDialog(string title, string message) : this(title, message, "Yes", "No") {
	}

	public MobileNativeDialog(string title, string message, string yes, string no) {
#if UNITY_ANDROID
		MNAndroidDialog dialog = MNAndroidDialog.Create(title, message, yes, no);
		dialog.OnComplete += OnCompleteListener;
#endif
	}

	void OnCompleteListener(MNDialogResult res) { OnComplete(res); }
}

// A message with one button; OnComplete runs when it is closed.
public class MobileNativeMessage {
	public Action OnComplete = delegate () { };

	public MobileNativeMessage(string title, string message) {
#if UNITY_ANDROID
		MNAndroidMessage msg = MNAndroidMessage.Create(title, message);
		msg.OnComplete += OnCompleteListener;
#endif
	}

	void OnCompleteListener(MNDialogResult res) { OnComplete(); }
}

// As MNAndroidMessage, with two buttons: index 0 answers YES, any other NO.
public class MNAndroidDialog : MNPopup {
	public string yes;
	public string no;

	public static MNAndroidDialog Create(string title, string message, string yes, string no) {
		GameObject obj = new GameObject("AndroidDialogPopUp");
		MNAndroidDialog dialog = obj.AddComponent<MNAndroidDialog>();
		dialog.title = title;
		dialog.message = message;
		dialog.yes = yes;
		dialog.no = no;
		dialog.init();
		return dialog;
	}

	public void init() {
		MNAndroidNative.showDialog(title, message, yes, no);
	}

	public void onPopUpCallBack(string buttonIndex) {
		OnComplete(int.Parse(buttonIndex) == 0 ? MNDialogResult.YES : MNDialogResult.NO);
		GameObject.Destroy(gameObject);
	}
}

public static class MNAndroidNative {
	public static List<string> shown = new List<string>();	// "title: message [buttons]"

	public static void showDialog(string title, string message, string yes, string no) {
		Show(title, message, yes + "/" + no);
	}

	public static void showMessage(string title, string message, string ok) {
		Show(title, message, ok);
	}

	static void Show(string title, string message, string buttons) {
		string popUp = title + ": " + message + " [" + buttons + "]";
		shown.Add(popUp);
		Debug.Log("[Native] " + popUp);
	}
}

public static class MNIOSNative {
	public static void showMessage(string title, string message, string ok) {
		Debug.Log("[Native] " + title + ": " + message + " [" + ok + "]");
	}
}
