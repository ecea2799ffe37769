/*
 * Keeps the ad-free flag in PlayerPrefsService in step with in-app purchases. On enable it merges
 * the purchase state into the stored flag and subscribes to the store's success and failure
 * events.
 */
using UnityEngine;

public class IAPMediator : MonoBehaviour
{
    private void OnEnable()
    {
        // Combined with OR, so once the stored flag is true this line never clears it.
        SingletonBehaviour<PlayerPrefsService>.Instance.noAds = SingletonBehaviour<PlayerPrefsService>.Instance.noAds || SingletonBehaviour<UnityIAPService>.Instance.NoAds;

        SingletonBehaviour<UnityIAPService>.Instance.OnNoAdsSuccess += OnNoAdsSuccess;
        SingletonBehaviour<UnityIAPService>.Instance.OnNoAdsFailed += OnNoAdsFailed;
    }

    private void OnDisable()
    {
        SingletonBehaviour<UnityIAPService>.Instance.OnNoAdsSuccess -= OnNoAdsSuccess;
        SingletonBehaviour<UnityIAPService>.Instance.OnNoAdsFailed -= OnNoAdsFailed;
    }

    private void OnNoAdsSuccess()
    {
        // The thank-you popup appears only when the flag was not already set, so a repeat success
        // adds no popup.
        if (!SingletonBehaviour<PlayerPrefsService>.Instance.noAds)
        {
            var popup = new MNPopup("No more ads!", "You will not see ads anymore :). Thank you for your support <3.");

            popup.AddAction("Ok", () => { });

            popup.Show();
        }

        SingletonBehaviour<PlayerPrefsService>.Instance.noAds = true;
    }

    private void OnNoAdsFailed(IAPErrorReason reason)
    {
        // Only purchaseFailed opens a popup; notInitialized and restoreFailed are ignored here.
        if (reason == IAPErrorReason.purchaseFailed)
        {
            var popup = new MNPopup("Oops...", "We have an unexpected problem :(. Please try again later.");

            popup.AddAction("Ok", () => { });

            popup.Show();
        }
    }
}
