using UnityEngine;
using System;

public class NativeRate1 : MonoBehaviour {
    public Action<MNDialogResult> OnComplete = delegate (MNDialogResult a) {

    };

    public NativeRate1(string title, string message) {
        init(title, message, "Rate", "Cancel");

    }

    public NativeRate1(string title, string message, string yes, string no) {
        init(title, message, yes, no);
    }

    private void init(string title, string message, string yes, string no) {
        	Debug.Log("SHOW ___ RATE ___ 2");
		#if UNITY_EDITOR
			OnComplete(MNDialogResult.YES);
		#elif UNITY_IPHONE
			   IOSDialog dialog =	IOSDialog.Create(title, message, yes, no);
			   dialog.OnComplete +=  (_a) => {
				OnComplete(_a);
			   };
		#elif UNITY_ANDROID
			MNAndroidDialog dialog =	MNAndroidDialog.Create(title, message, yes, no);
			dialog.OnComplete += OnCompleteListener;
		#elif UNITY_WP8
			WP8Dialog dialog =	WP8Dialog.Create(title, message);
			dialog.OnComplete +=  (_a) => {
				OnComplete(_a);
			};
		#endif

    }

    private void OnCompleteListener(MNDialogResult res) {
        OnComplete(res);
    }
}
