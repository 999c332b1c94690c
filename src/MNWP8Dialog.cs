/*
 * Creates a WP8Dialog host object that holds the dialog texts. OnOkDel reports YES and OnCancelDel
 * reports NO, and each destroys the host after notifying OnComplete.
 */
using UnityEngine;

public class MNWP8Dialog : MNPopup {

    public static MNWP8Dialog Create(string title, string message) {
        GameObject obj = new GameObject("WP8Dialog");
        MNWP8Dialog dialog = obj.AddComponent<MNWP8Dialog>();
        dialog.title  = title;
        dialog.message = message;
        dialog.init();

        return dialog;
    }

    public void init() {

    }

    public void OnOkDel() {
        OnComplete(MNDialogResult.YES);

        GameObject.Destroy(gameObject);
    }

    public void OnCancelDel() {
        OnComplete(MNDialogResult.NO);
        GameObject.Destroy(gameObject);
    }
}
