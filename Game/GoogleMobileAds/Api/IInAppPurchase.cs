namespace GoogleMobileAds.Api
{

///  <summary>
///  The resolution for a developer purchase.  This affects the message that is sent by the Google
///  Mobile Ads SDK to the advertiser.  When mediating with an ad network other than AdWords, this
///  resolution is reported back to the ad network as the conversion value in the postback.
///  </summary>
    public enum PurchaseResolutionType
    {
        ///  <summary>
        /// Developer purchase was not fulfilled.
        /// </summary>
        Failure,
        ///  <summary>
        ///  Developer purchased item was successfully fulfilled to the user.
        ///  </summary>
        Success,
        ///  <summary>
        ///  User cancelled the purchase in the store.
        ///  </summary>
        Cancelled,
        ///  <summary>
        ///  The requested product was invalid.
        ///  </summary>
        InvalidProduct,
    }

    ///  <summary>
    ///  An interface representing a completed in-app purchase.
    ///  </summary>
    public interface IInAppPurchaseResult
    {
        ///  <summary>
        ///  Gets the productID(i.e., SKU) of the in-app purchase item.
        ///  </summary>
        string ProductId { get; }

        ///  <summary>
        ///  This flags that the game has completed processing the item that was purchased and is
        ///  calling for an active event to terminate the purchase intent. In the case of Google Wallet
        ///  with Google IAP v2, this will finish the in app purchase internally allowing new purchase
        ///  events to be processed.
        ///  </summary>
        void FinishPurchase();
    }

    ///  <summary>
    ///  An interface representing a custom in-app purchase.
    ///  </summary>
    public interface ICustomInAppPurchase
    {
        ///  <summary>
        ///  Gets the productID (i.e., SKU) of the in-app purchase item.
        ///  </summary>
        string ProductId { get; }

        ///  <summary>
        ///  Records your app's resolution of the purchase event. Reports your app's resolution to
        ///  the Google Mobile Ads SDK for attribution back to the advertiser.
        ///  </summary>
        void RecordResolution(PurchaseResolutionType resolution);
    }

    ///  <summary>
    ///  Class for giving complete control and customization to purchase process.
    ///
    ///  <para>
    ///  ICustomInAppPurchaseProcessor gives you complete control and customization to the purchase:
    ///  ProcessInAppPurchase() is called after the user has successfully selected a purchase offer but
    ///  before the user is prompted to enter the payment information.
    ///  </para><para>
    ///  After the purchase is complete, the developer must notify GoogleMobileAds SDK with the
    ///  result of the purchase via ICustomInAppPurchase.RecordResolution. Based on the resolution,
    ///  either the product or the user can be attributed to the Ad campaign.
    ///  </para><para>
    ///  To protect games from fraudulent purchases, Google Play returns a receipt from a product
    ///  purchase. Please see the in-app purchase
    ///  <a href="http://developer.android.com/google/play/billing/billing_overview.html">guides</a>
    ///  for more details.
    ///  </para>
    ///  <seealso cref="GoogleMobileAds.Api.ICustomInAppPurchase"/>
    ///  </summary>
    public interface ICustomInAppPurchaseProcessor
    {
        ///  <summary>
        ///  This method will be called when the user wants to purchase.
        ///
        ///  <para>
        ///  Implementer of this method is expected to take over the In App Purchase flow and
        ///  terminated the purchase action through ICustomInAppPurchase.RecordResolution.
        ///  </para>
        ///  </summary>
        void ProcessInAppPurchase(ICustomInAppPurchase purchase);
    }

    ///  <summary>
    ///  Class that allows in-app purchase product attribution back to Google AdMob provided
    ///  in-app purchase ads.
    ///
    ///  <para>
    ///  Once an IDefaultInAppPurchaseProcessor is registered with the AdLoader, subsequent
    ///  IInAppPurchaseAds items will have an purchase button or HTML call to action button
    ///  that invokes the registered IDefaultInAppPurchaseProcessor.ProcessCompletedInAppPurchase.
    ///  The application will be able to handle any purchase flows.
    ///  </para><para>
    ///  After the purchase is complete, the developer can call
    ///  IInAppPurchaseResult.FinishPurchase() method to terminate the purchase event.
    ///  </para><para>
    ///  To protect games from fraudulent purchases, Google Play returns a receipt from a product
    ///  purchase. Please see the in-app purchase
    ///  <a href="http://developer.android.com/google/play/billing/billing_overview.html">guides</a>
    ///  for more detail.
    ///  </para>
    ///  <seealso cref="GoogleMobileAds.Api.IInAppPurchaseResult"/>
    ///  </summary>
    public interface IDefaultInAppPurchaseProcessor
    {
        ///  <summary>
        ///  This method will be called after the in-app purchase is completed. It allows the
        ///  registered event processor to handle the item delivery, and expects the processor to
        ///  terminate the purchase event.
        ///
        ///  <para>
        ///  <strong>Note:</strong> If an application accessed this purchase event
        ///  outside the context of the <c>InAppPurchaseAdLoader</c>, the
        ///  <c>InAppPurchaseValidationException</c> can be thrown if the purchase token is tampered
        ///  or invalid, the purchase is canceled, or a problem is detected with user Google Store
        ///  account.
        ///  </para>
        ///  <seealso cref="GoogleMobileAds.Api.IInAppPurchaseResult"/>
        ///  </summary>
        void ProcessCompletedInAppPurchase(IInAppPurchaseResult result);

        ///  <summary>
        ///  This method will be called if the ad and product is valid, and the processor
        ///  should validate the purchase request with the application is able to handle the purchase.
        ///
        ///  <para>
        ///  This method is more of a performance of optimization step so that the application
        ///  will only call Google Mobile Ads SDK native in app purchase handler if the processor
        ///  intends to complete the purchase. Therefore, if IInAppPurchaseAd.IsValidPurchase
        ///  returns true, the application must make sure call ProcessCompletedInAppPurchase. Otherwise,
        ///  a un-processed result will be returned by Google Mobile Ads SDK.
        ///  </para>
        ///  </summary>
        bool IsValidPurchase(string sku);

        /// <summary>
        /// This will be set to your Base64-encoded RSA public key that should be associated with your
        /// Google Wallet merchant account.  It can be obtained from your Google Play publisher console.
        ///
        /// <para>
        /// If this key is not set correctly, the purchase verification will fail.
        /// </para>
        /// </summary>
        string AndroidPublicKey { get; }
    }
}
