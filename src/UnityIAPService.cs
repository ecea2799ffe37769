/*
 * Holds the single UnityIAP instance as a scene component and forwards its events and calls. The
 * wrapper and its relays are created in Awake, and store initialization starts in Start.
 */
using UnityEngine;
using UnityEngine.Events;

public class UnityIAPService : SingletonBehaviour<UnityIAPService>
{
    public UnityAction OnNoAdsSuccess;
    public UnityAction<IAPErrorReason> OnNoAdsFailed;

    private UnityIAP iap;

    private void Awake()
    {
        iap = new UnityIAP();
        // The relays read this component's fields when they fire, so handlers attached after Awake
        // still get the events.
        iap.OnNoAdsSuccess += () => { if (OnNoAdsSuccess != null) { OnNoAdsSuccess(); } };
        iap.OnNoAdsFailed += (IAPErrorReason reason) => { if (OnNoAdsFailed != null) { OnNoAdsFailed(reason); } };
    }

    private void Start()
    {
        // Start runs after every Awake, so initialization begins once the relays exist.
        iap.Initialize();
    }

    public void BuyNoAds()
    {
        iap.BuyNoAds();
    }

    public void IOSRestorePurchases()
    {
        iap.IOSRestorePurchases();
    }

    public bool NoAds
    {
        get { return iap.NoAds; }
    }
}
