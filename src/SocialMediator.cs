/*
 * Reacts to SocialService events: records in the autoAuthenticate preference whether the player
 * last signed in or out, and shows a popup when authentication fails.
 */
using UnityEngine;

public class SocialMediator : SingletonBehaviour<SocialMediator>
{
    private void OnEnable()
    {
        // Subscribing in OnEnable needs SocialService.Instance to exist by then.
        SocialService.Instance.OnAuthenticateSuccess += OnAuthenticateSuccess;
        SocialService.Instance.OnSignOut += OnSignOut;
        SocialService.Instance.OnError += OnSocialError;
    }

    private void OnDisable()
    {
        SocialService.Instance.OnAuthenticateSuccess -= OnAuthenticateSuccess;
        SocialService.Instance.OnSignOut -= OnSignOut;
        SocialService.Instance.OnError -= OnSocialError;
    }

    private void OnAuthenticateSuccess()
    {
        PlayerPrefsService.Instance.autoAuthenticate = true;
    }

    private void OnSignOut()
    {
        PlayerPrefsService.Instance.autoAuthenticate = false;
    }

    private void OnSocialError(SocialErrorReason reason)
    {
        // Only authentication failures reach the user; a failed score report is ignored here.
        if (reason == SocialErrorReason.authenticationFailed)
        {
            MNPopup dialog = new MNPopup("Oops...", "There is a problem with authentication :(. Check internet connection and try again later.");
            dialog.AddAction("Ok", () => {}); 
            dialog.Show();
        }
    }
}
