/*
 * Wraps Unity IAP for one non-consumable product, the ad-free upgrade. Initialize registers the
 * product and starts initialization, and OnInitialized stores the controller and extensions that
 * BuyNoAds and IOSRestorePurchases need. Both methods report notInitialized, restart
 * initialization and return when called too early. Completed purchases, restored ones included,
 * arrive through ProcessPurchase, which sets the in-memory noAds flag and raises OnNoAdsSuccess.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.Purchasing;

public class UnityIAP : IStoreListener
{
    public const string NO_ADS_ID = "com.bralavia.squareit.no_ads";

    private IStoreController controller;
    private IExtensionProvider extensions;
    private bool initialized;
    private bool noAds;

    public UnityAction OnNoAdsSuccess;
    public UnityAction<IAPErrorReason> OnNoAdsFailed;

    public void Initialize()
    {
        var builder = ConfigurationBuilder.Instance(
            StandardPurchasingModule.Instance());

        // NonConsumable means the store keeps the purchase, so it can be restored.
        builder.AddProduct(NO_ADS_ID, ProductType.NonConsumable);

        UnityPurchasing.Initialize(this, builder);
    }

    public void BuyNoAds()
    {
        if (!initialized)
        {
            Debug.LogError("UnityIAP not initialized. Initializing...");
            // The purchase is not retried after initializing; the caller has to ask again.
            OnError(IAPErrorReason.notInitialized);
            Initialize();
            return;
        }

        Debug.Log("Buying: " + NO_ADS_ID);
        controller.InitiatePurchase(NO_ADS_ID);
    }

    public void IOSRestorePurchases()
    {
        if (!initialized)
        {
            Debug.LogError("UnityIAP not initialized. Initializing...");
            OnError(IAPErrorReason.notInitialized);
            Initialize();
            return;
        }

        Debug.Log("Restoring purchases...");
        // RestoreTransactions uses the Apple extension. Restored purchases come back through
        // ProcessPurchase, and this callback only gets the overall status.
        extensions.GetExtension<IAppleExtensions>().RestoreTransactions(OnRestore);
    }

    private void OnRestore(bool status)
    {
        Debug.Log("Restore purchase status: " + status);
        if(!status)
        {
            OnNoAdsFailed(IAPErrorReason.restoreFailed);
        }
    }

    public void OnInitialized(IStoreController controller, IExtensionProvider extensions)
    {
        Debug.Log("Billing initialized.");
        this.controller = controller;
        this.extensions = extensions;
        // Set only here. A failed initialization only logs, so initialized stays false.
        initialized = true;
    }

    public void OnInitializeFailed(InitializationFailureReason error)
    {
        Debug.Log(error);
    }

    public void OnPurchaseFailed(Product i, PurchaseFailureReason p)
    {
        Debug.Log("Error purchasing: " + i + ". Reason: " + p);
        OnError(IAPErrorReason.purchaseFailed);
    }

    public PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs e)
    {
        var p = e.purchasedProduct;
        Debug.Log("Purchase completed: " + p.definition.id);
        if (p.definition.id == NO_ADS_ID)
        {
            // Only the ad-free product sets the flag; every other ID is still marked Complete.
            noAds = true;
            OnSuccess();
        }

        // Complete tells the store the purchase was handled, so it is not delivered again as
        // pending.
        return PurchaseProcessingResult.Complete;
    }

    private void OnSuccess()
    {
        if (OnNoAdsSuccess != null)
        {
            OnNoAdsSuccess();
        }
    }

    private void OnError(IAPErrorReason reason)
    {
        if (OnNoAdsFailed != null)
        {
            OnNoAdsFailed(reason);
        }
    }

    public bool Initialized
    {
        get { return initialized; }
    }

    public bool NoAds
    {
        get { return noAds; }
    }
}
