/*
 * Creates a WP8Message host object that holds the message texts. onPopUpCallBack reports YES to
 * OnComplete, then destroys the host.
 */
using UnityEngine;

public class MNWP8Message : MNPopup {

    public static MNWP8Message Create(string title, string message) {
        GameObject obj = new GameObject("WP8Message");
        MNWP8Message dialog = obj.AddComponent<MNWP8Message>();
        dialog.title  = title;
        dialog.message = message;
        dialog.init();

        return dialog;
    }

    public void init() {

    }

    public void onPopUpCallBack() {
        OnComplete(MNDialogResult.YES);
        GameObject.Destroy(gameObject);
    }
}
