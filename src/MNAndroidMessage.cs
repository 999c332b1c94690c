/*
 * Shows an Android native message from a new host GameObject named AndroidPopUp that keeps the
 * texts. onPopUpCallBack then reports YES and destroys the host.
 */
using UnityEngine;

public class MNAndroidMessage : MNPopup {
    public string ok;

    public static MNAndroidMessage Create(string title, string message) {
       return  Create(title, message, "Ok");
    }

    public static MNAndroidMessage Create(string title, string message, string ok) {
        GameObject obj = new GameObject("AndroidPopUp");
        MNAndroidMessage dialog = obj.AddComponent<MNAndroidMessage>();
        dialog.title  = title;
        dialog.message = message;
        dialog.ok = ok;
        dialog.init();

        return dialog;
    }

    public void init() {
        MNAndroidNative.showMessage(title, message, ok);
    }

    /// <summary>
    /// Any button index counts as YES.
    /// </summary>
    public void onPopUpCallBack(string buttonIndex) {
        OnComplete(MNDialogResult.YES);
        GameObject.Destroy(gameObject);
    }
}
