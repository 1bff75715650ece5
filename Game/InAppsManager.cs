/*
 * Handles in-app purchases through Prime31's IAP and GoogleIAB wrappers and turns completed
 * purchases into unlocked characters or the double-coin weapon. Awake initialises the store and
 * publishes the single instance, and Start asks for product data. PurchaseCharacter,
 * PurchaseDoubleCoin and RestorePurchases switch off input on every NGUI UICamera before calling
 * the store and switch it back on when an answer arrives. Completed purchases, direct or restored,
 * go through __PurchaseReciver. It maps the product ID to a character number or the weapon, writes
 * the progress data and raises PJPurchased or DoubleCoinPurchased.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

using UnityEngine.Analytics;

using Prime31;



using System;



public class InAppsManager : MonoBehaviour {

	public string[] iosProducts;
	public string[] androidProducts;
	public bool productsReady = false;
	/// <summary>
	/// Filled by RequestProductReciver only once the store returns at least ten products.
	/// </summary>
	public List<IAPProduct> mProducts; 
	/// <summary>
	/// Carries the 1-based character number.
	/// </summary>
	public event Action<int> PJPurchased;
	public event Action DoubleCoinPurchased;
	public event Action ProductsReady;
	
	/// <summary>
	/// Set in Awake, and the object is kept across scene loads.
	/// </summary>
	public static InAppsManager instance{
		get;
		private set;
	}

	// Use this for initialization
	void Awake () {
		DontDestroyOnLoad(this.gameObject);
		string key = "your public key from the Android developer portal here";

		key = "YOUR_GOOGLE_PLAY_PUBLIC_KEY";
		
		
		
		IAP.init(key);
		
		
		instance = this;
		
	}
	void OnEnable()
	{
		// Subscribed only while enabled, so restore results that arrive while the object is
		// disabled go unhandled.
		GoogleIABManager.queryInventorySucceededEvent += queryInventorySucceededEvent;
		GoogleIABManager.queryInventoryFailedEvent += queryInventoryFailedEvent;
	}
	
	void OnDisable()
	{
		GoogleIABManager.queryInventorySucceededEvent -= queryInventorySucceededEvent;
		GoogleIABManager.queryInventoryFailedEvent -= queryInventoryFailedEvent;
	}


	// Use this for initialization
	void Start () {
		
		IAP.requestProductData (iosProducts, androidProducts, RequestProductReciver);


		
	}

	/// <summary>
	/// Input flags saved by RestorePurchases and read back later by the query-inventory handlers.
	/// The purchase methods use locals of the same names instead.
	/// </summary>
	bool useTouch = false;
	bool useController = false;
	bool useKeyboard = false;
	bool useMouse = false;
	
	UICamera[] mCams;

	/// <summary>
	/// Example: numChar 7 gives a product ID ending in "pj07", and 12 gives one ending in "pj12".
	/// </summary>
	public void PurchaseCharacter(int numChar){


		string product = "com.melvifen.franticshooter.pj";
		if(numChar <10){
			product+="0";
		}
		product+=numChar;


		bool useTouch, useController, useKeyboard, useMouse;
		useTouch = useController = useKeyboard = useMouse = true;
		
		// If no UICamera exists, the loop is skipped and nothing is disabled.
		UICamera[] mCams = GameObject.FindObjectsOfType<UICamera>();
		
		// Each pass overwrites the saved flags, so the values restored later come from the last
		// camera in the array and are applied to every camera.
		foreach (UICamera a in mCams) {
			useTouch = a.useTouch;
			useController = a.useController;
			useKeyboard = a.useKeyboard;
			useMouse = a.useMouse;
			a.useTouch = false;
			a.useController = false;
			a.useKeyboard = false;
			a.useMouse = false;
		}
		
		// The callback restores input whatever the outcome. Only an error-free result reaches
		// __PurchaseReciver, which itself ignores completed == false.
		IAP.purchaseNonconsumableProduct(product, (completed,error) => {
			if (error == null )  {
				__PurchaseReciver(completed, product);
			}

			foreach (UICamera a in mCams) {
				
				a.useTouch = useTouch;
				a.useController = useController;
				a.useKeyboard = useKeyboard;
				a.useMouse = useMouse;
			}
		});
	}

	/// <summary>
	/// Same input handling as PurchaseCharacter, applied to the single double-coin product.
	/// </summary>
	public void PurchaseDoubleCoin(){
		string product = "com.melvifen.franticshooter.doublecoinweapon";
		
		bool useTouch, useController, useKeyboard, useMouse;
		useTouch = useController = useKeyboard = useMouse = true;
		
		UICamera[] mCams = GameObject.FindObjectsOfType<UICamera>();
		
		foreach (UICamera a in mCams) {
			useTouch = a.useTouch;
			useController = a.useController;
			useKeyboard = a.useKeyboard;
			useMouse = a.useMouse;
			a.useTouch = false;
			a.useController = false;
			a.useKeyboard = false;
			a.useMouse = false;
		}
		
		IAP.purchaseNonconsumableProduct(product, (completed,error) => {
			if (error == null )  {
				__PurchaseReciver(completed, product);
			}
			
			foreach (UICamera a in mCams) {
				
				a.useTouch = useTouch;
				a.useController = useController;
				a.useKeyboard = useKeyboard;
				a.useMouse = useMouse;
			}
		});
	}

	IEnumerator RestorePurchasesVoid(){
		
		yield return new WaitForSeconds(0.5f);
		
	}

	/// <summary>
	/// Input stays off until queryInventorySucceededEvent or queryInventoryFailedEvent fires. The
	/// query covers androidProducts only.
	/// </summary>
	public void RestorePurchases(){


		useTouch = useController = useKeyboard = useMouse = true;
		
		mCams = GameObject.FindObjectsOfType<UICamera>();
		
		foreach (UICamera a in mCams) {
			useTouch = a.useTouch;
			useController = a.useController;
			useKeyboard = a.useKeyboard;
			useMouse = a.useMouse;
			a.useTouch = false;
			a.useController = false;
			a.useKeyboard = false;
			a.useMouse = false;
		}
		
		StartCoroutine (RestorePurchasesVoid ());

		GoogleIAB.queryInventory(androidProducts);
	}


	/// <summary>
	/// A null list or fewer than ten products leaves productsReady false and raises nothing.
	/// </summary>
	void RequestProductReciver(List<IAPProduct> products){
		if(products!=null && products.Count > 9){
			mProducts = new List<IAPProduct>( products );
			productsReady = true;
			if (ProductsReady != null) {
				ProductsReady ();
			}
		}
	}

	void RestoreReciver(string productId)
	{
		__PurchaseReciver(true, productId);
	}
	void __PurchaseReciver(bool completed, string productId){
		
		Debug.Log ("purchase Reciver " + completed + " " + productId);
		if (completed == false) {
			return;
		}

		// numPJ starts at 1, so a completed ID that matches none of the checks unlocks character
		// 1.
		int numPJ = 1;
		int numWeapon  = 0 ;
		
		Debug.Log (" numPJ before " + numPJ);
		
		
		// Every completed product is reported to Unity Analytics as 0.99 USD.
		Analytics.Transaction(productId , 0.99M , "USD" );
		
		GameGlobal.Instance.gameProgress.myProgress.userMadeINAPP = true;
		
		if(productId.Equals("com.melvifen.franticshooter.pj01")){
			numPJ = 1;
		}
		if(productId.Equals("com.melvifen.franticshooter.pj02")){
			numPJ = 2;
		}
		
		if(productId.Equals("com.melvifen.franticshooter.pj03")){
			numPJ = 3;
		}
		
		if(productId.Equals("com.melvifen.franticshooter.pj04")){
			numPJ = 4;
		}
		
		if(productId.Equals("com.melvifen.franticshooter.pj05")){
			numPJ = 5;
		}
		if(productId.Equals("com.melvifen.franticshooter.pj06")){
			numPJ = 6;
		}
		
		if(productId.Equals("com.melvifen.franticshooter.pj07")){
			numPJ = 7;
		}
		
		if(productId.Equals("com.melvifen.franticshooter.pj08")){
			numPJ = 8;
		}
		
		
		if(productId.Equals("com.melvifen.franticshooter.pj09")){
			numPJ = 9;
		}
		if(productId.Equals("com.melvifen.franticshooter.pj10")){
			numPJ = 10;
		}
		
		
		if(productId.Equals("com.melvifen.franticshooter.pj11")){
			numPJ = 11;
		}
		
		if(productId.Equals("com.melvifen.franticshooter.pj12")){
			numPJ = 12;
		}
		if(productId.Equals("com.melvifen.franticshooter.pj13")){
			numPJ = 13;
		}
		
		if(productId.Equals("com.melvifen.franticshooter.pj14")){
			numPJ = 14;
		}
		
		if(productId.Equals("com.melvifen.franticshooter.pj15")){
			numPJ = 15;
		}

		// -1 skips the character unlock below. The "pj" substring checks do not match this ID, so
		// it stays -1.
		if(productId.Equals("com.melvifen.franticshooter.doublecoinweapon")){
			numPJ = -1;
			numWeapon = 1;
		}
		


		// These substring checks run after the exact ones and override them, and a later match
		// wins over an earlier one. Example: any ID containing "pj11" ends with numPJ 11.
		if(productId.Contains("pj01")){
			numPJ = 1;
		}
		if(productId.Contains("pj02")){
			numPJ = 2;
		}
		
		if(productId.Contains("pj03")){
			numPJ = 3;
		}
		
		if(productId.Contains("pj04")){
			numPJ = 4;
		}
		
		if(productId.Contains("pj05")){
			numPJ = 5;
		}
		if(productId.Contains("pj06")){
			numPJ = 6;
		}
		
		if(productId.Contains("pj07")){
			numPJ = 7;
		}
		
		if(productId.Contains("pj08")){
			numPJ = 8;
		}
		
		
		if(productId.Contains("pj09")){
			numPJ = 9;
		}
		if(productId.Contains("pj10")){
			numPJ = 10;
		}
		
		
		if(productId.Contains("pj11")){
			numPJ = 11;
		}
		
		if(productId.Contains("pj12")){
			numPJ = 12;
		}
		if(productId.Contains("pj13")){
			numPJ = 13;
		}
		
		if(productId.Contains("pj14")){
			numPJ = 14;
		}
		
		if(productId.Contains("pj15")){
			numPJ = 15;
		}
		
		
		
		Debug.Log (" numPJ after " + numPJ);
		
		if(numPJ >-1){
			MakeThePurchase (numPJ);
			if(PJPurchased!=null){
				PJPurchased(numPJ);
			}
		}


		if (numWeapon == 1) {
			MakeThePurchaseDoubleCoinWeapon();
			if(DoubleCoinPurchased!=null){
				DoubleCoinPurchased();
			}
		}
		
		
	}
	
	/// <summary>
	/// Characters are 1-based here: numPJ 1 writes charaters[0]. It makes the character current,
	/// stores 100000 in its slot and then calls SetData.
	/// </summary>
	void MakeThePurchase(int numPJ){
		GameGlobal.Instance.gameProgress.myProgress.currentPJ = numPJ;
		GameGlobal.Instance.gameProgress.myProgress.currentPJ = numPJ;
		GameGlobal.Instance.gameProgress.myProgress.charaters[numPJ-1] = 100000;
		GameGlobal.Instance.gameProgress.SetData();
	}

	/// <summary>
	/// Selects shotgun 6 and stores 100000 in shotgun06.
	/// </summary>
	void MakeThePurchaseDoubleCoinWeapon(){
		GameGlobal.Instance.gameProgress.myProgress.currentShotgun = 6;
		GameGlobal.Instance.gameProgress.myProgress.shotgun06 = 100000;
		GameGlobal.Instance.gameProgress.SetData();
	}
	
	/// <summary>
	/// Raises PJPurchased without touching progress, for callers that write the unlock themselves.
	/// </summary>
	public void FirePurchased(int _numPJ){
		if(PJPurchased!=null){
			PJPurchased(_numPJ);
		}
	}
	
	//wait for queryInventory response
	void queryInventorySucceededEvent( List<GooglePurchase> purchases, List<GoogleSkuInfo> skus )
	{
		Debug.Log( string.Format( "queryInventorySucceededEvent. total purchases: {0}, total skus: {1}", purchases.Count, skus.Count ) );
		Utils.logObject( purchases );
		Utils.logObject( skus );
		
		// Restores the flags saved by RestorePurchases before replaying purchases.
		foreach (UICamera a in mCams) {
			
			a.useTouch = useTouch;
			a.useController = useController;
			a.useKeyboard = useKeyboard;
			a.useMouse = useMouse;
		}
		

		// Each owned purchase is replayed as a completed one, so its unlock is written again and
		// its event raised again.
		foreach(GooglePurchase _purchase in purchases)
		{
			__PurchaseReciver(true,_purchase.productId);
		}

		
	}

	void queryInventoryFailedEvent( string error )
	{
		Debug.Log( "queryInventoryFailedEvent: " + error );
		
		// A failed query only restores input, and nothing is unlocked.
		foreach (UICamera a in mCams) {
			
			a.useTouch = useTouch;
			a.useController = useController;
			a.useKeyboard = useKeyboard;
			a.useMouse = useMouse;
		}
		
	}
}
