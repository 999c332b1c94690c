/*
 * Follows the same flow on iOS: a new IOSPopUp host object shows the message through MNIOSNative,
 * and onPopUpCallBack reports YES whatever the index before destroying the host.
 */
using UnityEngine;

public class MNIOSMessage : MNPopup {
    public string ok;

    public static MNIOSMessage Create(string title, string message) {
        // The button label defaults to Ok.
        return  Create(title, message, "Ok");
    }

    public static MNIOSMessage Create(string title, string message, string ok) {
        GameObject obj = new GameObject("IOSPopUp");
        MNIOSMessage dialog = obj.AddComponent<MNIOSMessage>();
        dialog.title  = title;
        dialog.message = message;
        dialog.ok = ok;
        dialog.init();

        return dialog;
    }

    public void init() {
        MNIOSNative.showMessage(title, message, ok);
    }

    public void onPopUpCallBack(string buttonIndex) {
        OnComplete(MNDialogResult.YES);

        GameObject.Destroy(gameObject);
    }
}
