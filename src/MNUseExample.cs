/*
 * Shows native dialogs and acts on the button the player picks. Each Show method builds a dialog
 * or rate popup and subscribes its matching _Close handler to OnComplete. That handler calls the
 * _Yes method on YES and otherwise only logs or does nothing. The _Yes methods start an in-app
 * purchase through GoogleIAB by SKU index or hand off to NativePopUp.myScript.
 */
using UnityEngine;

public class MNUseExample : MNFeaturePreview {
    public static MNUseExample myScript;

    void Awake()
    {
        // The shared instance is exposed through myScript, and an instance that wakes later
        // replaces an earlier one.
        myScript = this;
    }

    void OnGUI() {
        // Runs on every GUI event, which can happen several times per frame.
        UpdateToStartPos();
    }
    void OnPreloaderTimeOut() {
        MNP.HidePreloader();
    }

    private void OnRatePopUpClose(MNDialogResult result) {
        // Each listed result only logs; after that, every result, including unlisted ones, is
        // echoed in a message popup.
        switch (result) {
            case MNDialogResult.RATED:
                Debug.Log("Rate Option pickied");
                break;
            case MNDialogResult.REMIND:
                Debug.Log("Remind Option pickied");
                break;
            case MNDialogResult.DECLINED:
                Debug.Log("Declined Option pickied");
                break;
        }

        new MobileNativeMessage("Result", result.ToString() + " button pressed");
    }

    private void OnDialogClose(MNDialogResult result) {
        switch (result) {
            case MNDialogResult.YES:
                Debug.Log("Yes button pressed");
                break;
            case MNDialogResult.NO:
                Debug.Log("No button pressed");
                break;
        }

        new MobileNativeMessage("Result", result.ToString() + " button pressed");
    }

    private void OnMessageClose() {
        new MobileNativeMessage("Result", "Message Closed");
    }

    #region unlock all levels
    public void ShowUnLockLevelsPopUp(string Caption, string Content)
    {
        MobileNativeDialog dialog = new MobileNativeDialog(Caption, Content);
        // Subscribing sends the chosen button to UnLockAllLevels_Close, and nothing else happens
        // here.
        dialog.OnComplete += UnLockAllLevels_Close;
    }

    void UnLockAllLevels_Close(MNDialogResult result)
    {
        switch (result)
        {
            case MNDialogResult.YES:
                UnLockLevels_Yes();
                break;
            case MNDialogResult.NO:
                Debug.Log("No button pressed");
                break;
        }
    }

    public void UnLockLevels_Yes()
    {
        // Levels buy allSkus[1], while cats and arrow buy allSkus[0], so the order of allSkus
        // decides which product each button sells.
        GoogleIAB.purchaseProduct(InAppPurchaseManager.allSkus[1]);
    }
    #endregion

    #region unlock all cats
    public void ShowUnLockCatsPopUp(string Caption, string Content)
    {
        MobileNativeDialog dialog = new MobileNativeDialog(Caption, Content);
        dialog.OnComplete += UnLockAllCats_Close;
    }

    void UnLockAllCats_Close(MNDialogResult result)
    {
        switch (result)
        {
            case MNDialogResult.YES:
                UnLockCats_Yes();
                break;
            case MNDialogResult.NO:
                break;
        }
    }

    public void UnLockCats_Yes()
    {
        GoogleIAB.purchaseProduct(InAppPurchaseManager.allSkus[0]);
    }
    #endregion

    #region unlock arrow
    void UnLockAllArrow_Close(MNDialogResult result)
    {
        switch (result)
        {
            case MNDialogResult.YES:
                UnLockArrow_Yes();
                break;
            case MNDialogResult.NO:
                break;
        }
    }
    public void UnLockArrow_Yes()
    {
        GoogleIAB.purchaseProduct(InAppPurchaseManager.allSkus[0]);
    }
    #endregion

    #region Rate
    public void ShowRatePopUp(string Caption, string Content)
    {
        Debug.Log("SHOW ___ RATE ___ 1");
        // NativeRate1 labels its buttons Rate and Cancel.
        NativeRate1 nativeRate = new NativeRate1(Caption, Content);
		nativeRate.OnComplete += Rate_Close;
    }

    void Rate_Close(MNDialogResult result)
    {
        // Only YES acts, and any result other than YES or NO falls through the switch with nothing
        // done.
        switch (result)
        {
            case MNDialogResult.YES:
                Rate_Yes();
                break;
            case MNDialogResult.NO:
                Debug.Log("No button pressed");
                break;
        }
    }

    public void Rate_Yes()
    {
        // NativePopUp.myScript must already be set when the player presses Rate.
        NativePopUp.myScript.Yes_Show_Rate();
    }
    #endregion

    #region Share
    public void ShowShare(string Caption, string Content)
    {
        // The explicit labels make YES the Share button and NO the Cancel button.
        MobileNativeDialog dialog = new MobileNativeDialog(Caption, Content, "Share", "Cancel");
        dialog.OnComplete += Share_Close;
    }

    void Share_Close(MNDialogResult result)
    {
        switch (result)
        {
            case MNDialogResult.YES:
                Share_YES();
                break;
            case MNDialogResult.NO:
                Debug.Log("No button pressed");
                break;
        }
    }

    public void Share_YES()
    {
        NativePopUp.myScript.Share_Click();
    }

    #endregion

    #region Share
    public void ShowFBRewardShareOnLogin(string Caption, string Content)
    {
        // This is the same flow as ShowShare, but YES goes to FBRewardShareOnLogin_Click.
        MobileNativeDialog dialog = new MobileNativeDialog(Caption, Content, "Share", "Cancel");
        dialog.OnComplete += FBRewardShareOnLogin_Close;
    }

    void FBRewardShareOnLogin_Close(MNDialogResult result)
    {
        switch (result)
        {
            case MNDialogResult.YES:
                FBRewardShareOnLogin_YES();
                break;
            case MNDialogResult.NO:
                Debug.Log("No button pressed");
                break;
        }
    }

    public void FBRewardShareOnLogin_YES()
    {
        NativePopUp.myScript.FBRewardShareOnLogin_Click();
    }

    #endregion
}
