/*
 * Runs the character selection screen: a centering scroll list whose children each carry a
 * PJSelect, plus title, buy, video, invite and timer widgets. Centering a child by swipe,
 * NextItem, PreviousItem or ForceCenter fires the onCenter callback, which tweens the items and
 * calls UpdatePJInfo to pick the button state for that character. Ownership comes from the saved
 * progress array charaters, indexed numPJ - 1: 0 means not owned, 100000 or more means bought, and
 * other values are a count of seconds that a once-per-second coroutine shows. Buttons lead to a
 * store purchase, a rewarded video or selection, and grants go through MakeThePurchase, which
 * saves progress and raises SelectedPJ.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class PJGUIManager : MonoBehaviour {

    /// <summary>
    /// Set in Awake, so with more than one instance the last one to wake is the one PJVideoReward's
    /// result handlers reach.
    /// </summary>
    public static PJGUIManager instance { get; private set;}

    /// <summary>
    /// Invoked at the end of every UpdatePJInfo, after all widgets are set.
    /// </summary>
    public Action UpdateInfo;
    public UIGetCenterElement mCenterChild;
    /// <summary>
    /// Null until the first centering; NextItem and PreviousItem return early while it is null.
    /// </summary>
    public PJSelect currentPJScroll;

    private PJSelect	currentPJInapp;

    public UILabel title;
    public UILabel buyButtonText;
    public GameObject videoButton;
    public UILabel videoButtonText;
    public UILabel timeLabel;
    /// <summary>
    /// Generation number for the timer coroutine: each new _ToHHMMSS bumps it, and any older loop
    /// sees the mismatch and exits.
    /// </summary>
    int stopHHMMSS=0;

    /// <summary>
    /// Raised with the character number whenever a character is made the current one.
    /// </summary>
    public event Action<int> SelectedPJ;

    /// <summary>
    /// Snapshot of the saved charaters array, rebuilt by ReadGlobalCharacters before each ownership
    /// check.
    /// </summary>
    public int[] globalCharacters;

    object SelectedWeapon;

    public Transform mCamera;

    public GameObject buyButton;
    public GameObject inviteButton;

    private void Awake () {
        instance = this;
    }



    // Use this for initialization
    private void OnEnable() {
        // The snapshot and the onCenter hook are set on every enable; UpdatePurchaseInfo runs at
        // once so prices show if the store was ready before the screen opened.
        ReadGlobalCharacters();
        mCenterChild.onCenter = CenteredGameOOnCenterCallback_reciver;
        if(InAppsManager.instance)
        {
            InAppsManager.instance.PJPurchased+=PurchaseCallback;
            InAppsManager.instance.ProductsReady+=UpdatePurchaseInfo;
        }
        UpdatePurchaseInfo();
    }

    private void OnDisable()
    {
        // Removes the same two handlers added in OnEnable, so a disabled screen does not react to
        // purchases.
        if(InAppsManager.instance)
        {
            InAppsManager.instance.PJPurchased-=PurchaseCallback;
            InAppsManager.instance.ProductsReady-=UpdatePurchaseInfo;
        }
    }

    public void BackButton () {
        ViewPresenterManageScreens mViewPresenter = ViewPresenterManageScreens.instance;
        mViewPresenter.ShowScreen(ScreenMainType.MAIN_MENU,true);
    }
    
    /// <summary>
    /// Finds the current child's position by walking the children, then moves one forward with
    /// wrap-around: with 5 children, index 4 becomes 5, which wraps to 0. If the current item is
    /// not found the index ends at childCount and also wraps to 0.
    /// </summary>
    public void NextItem(){
        Debug.Log("NextItem");
        if(currentPJScroll==null)
            return;
        int index = 0;
        foreach(Transform child in mCenterChild.transform){
            if (currentPJScroll.transform == child){
                break;
            }else{
                index++;    
            }
        }

        index++;
        if(index >= mCenterChild.transform.childCount)
            index = 0;

        // Moves by simulating a click on the target's center-on-click component, which comes back
        // through the onCenter callback rather than calling UpdatePJInfo directly.
        mCenterChild.transform.GetChild(index).GetComponent<UIGetCenterElementCenterOnClick>().OnClick();
    }

    public void PreviousItem(){
        if(currentPJScroll==null)
            return;
        int index = 0;
        foreach(Transform child in mCenterChild.transform){
            if (currentPJScroll.transform == child){
                break;
            }else{
                index++;    
            }
        }

        // Steps back with wrap-around: index 0 becomes -1, which wraps to childCount - 1.
        index--;
        if(index < 0)
            index = mCenterChild.transform.childCount - 1;

        mCenterChild.transform.GetChild(index).GetComponent<UIGetCenterElementCenterOnClick>().OnClick();
    }
    
    /// <summary>
    /// The centered child plays its tween forward and every other child plays it in reverse;
    /// UpdatePJInfo runs only when the centered character differs from the current one, so
    /// re-centering the same item does not restart the timer.
    /// </summary>
    void CenteredGameOOnCenterCallback_reciver(GameObject centeredObject){
        foreach(Transform child in mCenterChild.transform){
            if (child.gameObject == centeredObject){
                centeredObject.GetComponent<UITweener>().enabled = true;                
                centeredObject.GetComponent<UITweener>().PlayForward();
                if(currentPJScroll != centeredObject.GetComponent<PJSelect>()) {
                    UpdatePJInfo(centeredObject.GetComponent<PJSelect>());
                }
            }else{
                child.GetComponent<UITweener>().enabled = true;
                child.GetComponent<UITweener>().PlayReverse();
            }
        }
    }

    // Update the buy button when products are ready
    private void UpdatePurchaseInfo() {
        // Returns silently when there is no store manager or products are not loaded; it is also
        // subscribed to ProductsReady, so it runs again once loading ends.
        if(InAppsManager.instance == null)
            return;
        if(!InAppsManager.instance.productsReady)
            return;
        if(currentPJScroll)
            UpdatePJInfo(currentPJScroll);
    }

    /// <summary>
    /// Picks one of five button states: not owned and number 9 shows only invite; not owned with
    /// products ready shows the store price plus video; not owned before products load shows "----"
    /// plus video; owned and current shows "selected"; owned otherwise shows "select". Both owned
    /// states start the timer coroutine.
    /// </summary>
    void UpdatePJInfo(PJSelect mPJ){        
        ReadGlobalCharacters();
        currentPJScroll = mPJ;
        title.text = mPJ.pjName;

        int pjCurrentTime = 0;
        pjCurrentTime = globalCharacters[mPJ.numPJ-1];
        // The label is hidden and cleared up front; only _ToHHMMSS turns it back on, so not-owned
        // states show no time.
        timeLabel.enabled = false;
        timeLabel.text = string.Empty;
        if(pjCurrentTime==0){ // NOT OWNED

            if(mPJ.numPJ==9){ // INVITE ONE
                buyButton.SetActive(false);
                videoButton.SetActive(false);                
                inviteButton.SetActive(true);                
            } else if(InAppsManager.instance && InAppsManager.instance.productsReady){ // INAPP

                    // Builds the store product id from a fixed prefix and the number padded to two
                    // digits: 7 gives the prefix plus "07", 12 gives the prefix plus "12".
                    string __PJInapp =string.Empty;
                    __PJInapp = "com.melvifen.franticshooter.pj";
                    if(mPJ.numPJ < 10)
                        __PJInapp += "0";
                    __PJInapp += string.Empty + mPJ.numPJ;
                                    
                    Debug.Log("trying to retrieve inapp info for : " + __PJInapp);
                    // If no loaded product matches, the buy text keeps whatever it showed before.
                    foreach(var product in InAppsManager.instance.mProducts) {
                        if(__PJInapp.Equals(product.productId)) {
                            buyButtonText.text = string.Empty + product.price + " " + product.currencyCode;
                        }
                    }

                    buyButton.SetActive(true);
                    inviteButton.SetActive(false);                
                    
                    videoButton.SetActive(true);
                    videoButtonText.text = GameGlobal.Instance.mTranslate.Localize("try_with_video");
                    timeLabel.text = string.Empty;
            }else{ // NOT READY YES
                buyButton.SetActive(true);
                buyButtonText.text = "----";
                inviteButton.SetActive(false);
                videoButton.SetActive(true);
                videoButtonText.text = GameGlobal.Instance.mTranslate.Localize("try_with_video");
                timeLabel.text = string.Empty;
            }
        } else {

            if(GameGlobal.Instance.gameProgress.myProgress.currentPJ == mPJ.numPJ) {// SELECTED
                inviteButton.SetActive(false);                
                buyButton.SetActive(true);
                buyButtonText.text = GameGlobal.Instance.mTranslate.Localize("selected");
                videoButton.SetActive(false);
                videoButtonText.text = GameGlobal.Instance.mTranslate.Localize("selected");
                timeLabel.text = string.Empty;
                
                // Starting a new timer ends any earlier one through the stopHHMMSS counter.
                StartCoroutine(_ToHHMMSS(mPJ.numPJ));
            } else { // OWNED            
                inviteButton.SetActive(false);
                buyButton.SetActive(true);
                buyButtonText.text = GameGlobal.Instance.mTranslate.Localize("select");
                videoButton.SetActive(false);
                videoButtonText.text = GameGlobal.Instance.mTranslate.Localize("select");
                timeLabel.text = string.Empty;
                StartCoroutine(_ToHHMMSS(mPJ.numPJ));
            }           
        }
        if(UpdateInfo!=null)
            UpdateInfo();
    }



    /// <summary>
    /// Each second it reads the character's entry straight from saved progress, not the snapshot,
    /// so changes made elsewhere show within a second. The counter wraps from 101 to 0; a loop
    /// started at 100 still sees a mismatch because its copy differs from 0.
    /// </summary>
    IEnumerator _ToHHMMSS(int pj){
        stopHHMMSS++;
        if(stopHHMMSS>100)
            stopHHMMSS=0;
        int __stopHHMMSS = stopHHMMSS;
        int __currentPJTime = 0;
        timeLabel.enabled=true;    
        while(stopHHMMSS==__stopHHMMSS){
                __currentPJTime = GameGlobal.Instance.gameProgress.myProgress.charaters[pj - 1];
                // 100000 is the value PurchasePJ writes for a bought character, so any entry at or
                // above it shows "owned" instead of a time.
                if(__currentPJTime >= 100000)
                    timeLabel.text = GameGlobal.Instance.mTranslate.Localize("owned");
                else
                    timeLabel.text = ToHHMMSS(__currentPJTime);
                yield return new WaitForSeconds(1);
            }
    }

    /// <summary>
    /// Splits a count of seconds: 3725 gives 1H 2M 5S, and the 7200 written for a rental gives 2H
    /// 0M 0S.
    /// </summary>
    private string ToHHMMSS(int counter){
        int HH = counter/3600;
        int MM = (counter%3600)/60;
        int SS = (counter%3600)%60;
        
        string __text = string.Empty + HH + "H " + MM + "M " + SS + "S";
        return GameGlobal.Instance.mTranslate.Localize("available_during") + " " + __text;
    }
    
    /// <summary>
    /// Shared ending for store purchases, coin wins and finished videos: sets the current
    /// character, writes ownership, saves, refreshes the screen, then raises SelectedPJ. The
    /// refresh uses currentPJScroll, which may be a different character from numPJ.
    /// </summary>
    void MakeThePurchase(int numPJ, bool isRent){
        GameGlobal.Instance.gameProgress.myProgress.currentPJ = numPJ;
        PurchasePJ(numPJ, isRent);
        GameGlobal.Instance.gameProgress.SetData();
        UpdatePJInfo(currentPJScroll);

        if(SelectedPJ!=null)
            SelectedPJ(numPJ);
    }

    /// <summary>
    /// Not owned starts a store purchase only when products are ready; the grant arrives later
    /// through PJPurchased and PurchaseCallback. Owned characters become current and the screen
    /// closes: back to the main menu normally, or a reload of the active scene when the game is in
    /// EndGame.
    /// </summary>
    public void BuyPJButton(){
        ReadGlobalCharacters();
        int pjCurrentTime = 0;
        pjCurrentTime = globalCharacters[currentPJScroll.numPJ-1];
        if(pjCurrentTime==0){ // NOT OWNED
            if(InAppsManager.instance && InAppsManager.instance.productsReady) {
                InAppsManager.instance.PurchaseCharacter(currentPJScroll.numPJ);
            }
        } else {
            if(GameGlobal.Instance.gameProgress.myProgress.currentPJ==currentPJScroll.numPJ){ // SELECTED
                if(GameManager.instance.gameState != GameManager.GameState.EndGame)
                    BackButton();
                else
                    SceneManager.LoadScene(SceneManager.GetActiveScene().name);
            }else{ // OWNED
                GameGlobal.Instance.gameProgress.myProgress.currentPJ = currentPJScroll.numPJ;
                GameGlobal.Instance.gameProgress.SetData();

                if(SelectedPJ!=null)
                    SelectedPJ(currentPJScroll.numPJ);

                if(GameManager.instance.gameState != GameManager.GameState.EndGame)
                    BackButton();
                else
                    SceneManager.LoadScene(SceneManager.GetActiveScene().name);
            }
        }
        // Runs after every branch, including right after a purchase request, when ownership has
        // not changed yet.
        UpdatePJInfo(currentPJScroll);
    }
    
    
    
    
    /// <summary>
    /// Same branches as BuyPJButton, but the not-owned case asks the PJVideoReward on this
    /// GameObject for an ad, and owned cases always go back to the main menu without checking the
    /// game state.
    /// </summary>
    public void VideoBuyPJButton(){
        ReadGlobalCharacters();
        int pjCurrentTime = 0;
        pjCurrentTime = globalCharacters[currentPJScroll.numPJ-1];
        if(pjCurrentTime==0){ // NOT OWNED
            GetComponent<PJVideoReward>().ShowRewardedAd(currentPJScroll.numPJ);
        } else {
            if(GameGlobal.Instance.gameProgress.myProgress.currentPJ==currentPJScroll.numPJ){ // SELECTED
                BackButton();
            }else{ // OWNED
                GameGlobal.Instance.gameProgress.myProgress.currentPJ = currentPJScroll.numPJ;
                GameGlobal.Instance.gameProgress.SetData();

                if(SelectedPJ!=null)
                    SelectedPJ(currentPJScroll.numPJ);

                BackButton();
            }
        }
        UpdatePJInfo(currentPJScroll);
    }

    /// <summary>
    /// Store success path: records the purchase statistic, then grants permanent ownership through
    /// MakeThePurchase with isRent false.
    /// </summary>
    private void PurchaseCallback(int numPj) {
        // Update endgame statistics
        EndGameStatistics.instance.InAPP("inapp"+numPj);
        UpdatePJInfo(currentPJScroll);
        MakeThePurchase(numPj,false);
    }

    public void BuyPJButtonFAKE(){
    }
    void ReadGlobalCharacters()
    {
        // Copies the first totalCharacters entries; the array is rebuilt on each call so its
        // length follows totalCharacters.
        globalCharacters = new int[GameGlobal.Instance.gameProgress.totalCharacters];
        for(int i=0;i<globalCharacters.Length;i++) {
            globalCharacters[i] = GameGlobal.Instance.gameProgress.myProgress.charaters[i];
        }
    }

    /// <summary>
    /// Both branches make the character current and save; a purchase writes 100000 and a rental
    /// writes 3600 * 2 = 7200 seconds. The entry is replaced, not added to.
    /// </summary>
    void PurchasePJ(int purchasedPJ, bool isRent){
        if(!isRent){
            GameGlobal.Instance.gameProgress.myProgress.currentPJ = purchasedPJ;
            GameGlobal.Instance.gameProgress.myProgress.charaters[purchasedPJ - 1] = 100000;
            GameGlobal.Instance.gameProgress.SetData();
        }
        
        if(isRent){
            GameGlobal.Instance.gameProgress.myProgress.currentPJ = purchasedPJ;
            GameGlobal.Instance.gameProgress.myProgress.charaters[purchasedPJ - 1] = 3600 * 2;
            GameGlobal.Instance.gameProgress.SetData();
        }
    }
    
    /// <summary>
    /// Entry point for PJVideoReward when a video finished; grants the two-hour rental.
    /// </summary>
    public void FinisVideoReward(int purchasedPJ){
        MakeThePurchase(purchasedPJ,true);
    }

    // Code for center a specific character and optionally buy it
    public void ForceCenter(int pjNumber, float waitTime, bool isAWinAChar) {
        // Runs as a coroutine so centering can be delayed by waitTime seconds.
        StartCoroutine(_ForceCenter(pjNumber, waitTime, isAWinAChar));
    }

    /// <summary>
    /// After the wait, centers the first child whose numPJ matches. When isAWinAChar is set and
    /// coins cover charPrice, the price is deducted and the character is bought outright; this step
    /// runs even if no child matched.
    /// </summary>
    IEnumerator _ForceCenter(int pjNumber, float waitTime, bool isAWinAChar) {
        yield return new WaitForSeconds(waitTime);
        foreach(Transform mTransform in mCenterChild.transform) {
            PJSelect mPJ = mTransform.GetComponent<PJSelect>();
            if(mPJ.numPJ==pjNumber) {
                mCenterChild.CenterOn(mTransform);
                break;
            }
        }

        // charPrice is cast to int for both the check and the deduction, so a fractional price is
        // truncated, e.g. 49.9 costs 49.
        if(isAWinAChar && GameGlobal.Instance.gameProgress.myProgress.totalCoins >= (int)GameGlobal.Instance.@global.charPrice) {
            GameGlobal.Instance.gameProgress.myProgress.totalCoins -= (int)GameGlobal.Instance.@global.charPrice;
            MakeThePurchase(pjNumber, false);
        }
    }

}
