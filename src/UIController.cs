/// <summary>
/// Mediates between the settings view and the game services. Button handlers call into sharing,
/// sign-in, leaderboards, sound, restart and purchases, and service events update the view.
/// OnEnable pushes the current no-ads, sign-in and sound state into the view and subscribes to the
/// purchase and social events, which OnDisable removes.
/// </summary>
public class UIController : Mediator<UIView>
{
    private void Start()
    {
        // Signs in at launch only when the saved setting asks for it.
        if (SingletonBehaviour<PlayerPrefsService>.Instance.autoAuthenticate)
        {
            SingletonBehaviour<SocialService>.Instance.Authenticate();
        }
    }

	private void OnEnable () 
	{
        // The no-ads button stays usable only until the purchase is owned.
        Target.SetNoAdsEnabled(!SingletonBehaviour<PlayerPrefsService>.Instance.noAds);
        Target.SetPlayGamesToggle(SingletonBehaviour<SocialService>.Instance.authenticated);
        Target.SetSoundToggle(SingletonBehaviour<PlayerPrefsService>.Instance.soundEnabled);

        SingletonBehaviour<UnityIAPService>.Instance.OnNoAdsSuccess += OnNoAdsSuccess;
        SingletonBehaviour<SocialService>.Instance.OnAuthenticateSuccess += OnAuthenticateSuccess;
        SingletonBehaviour<SocialService>.Instance.OnError += OnSocialError;
	}

	private void OnDisable() 
	{
        SingletonBehaviour<UnityIAPService>.Instance.OnNoAdsSuccess -= OnNoAdsSuccess;
        SingletonBehaviour<SocialService>.Instance.OnAuthenticateSuccess -= OnAuthenticateSuccess;
        SingletonBehaviour<SocialService>.Instance.OnError -= OnSocialError;
	}

	// UI methods

	public void Share()
	{
        SingletonBehaviour<AnalyticsService>.Instance.ReportEvent("ui", "shareClick");
        SingletonBehaviour<ShareService>.Instance.Share();
	}

    public void PlayGames()
    {
        if (SingletonBehaviour<SocialService>.Instance.authenticated)
        {
            // Sign-out updates the toggle at once, while sign-in waits for OnAuthenticateSuccess
            // or OnSocialError to set it.
            SingletonBehaviour<SocialService>.Instance.SignOutPlayGames();
            Target.SetPlayGamesToggle(false);
        } 
        else
        {
            SingletonBehaviour<SocialService>.Instance.Authenticate();
        }
    }

	public void Leaderboards()
	{
        SingletonBehaviour<SocialService>.Instance.ShowLeaderboardUI();
	}

	public void Sound(Toggle toggle)
	{
        SingletonBehaviour<SoundController>.Instance.SoundEnabled = toggle.On;
	}

	public void Restart()
	{
        SingletonBehaviour<GameflowController>.Instance.Restart();
    }

    public void NoAds()
    {
        // If the purchase is already owned, this only disables the button; otherwise the result
        // arrives later through OnNoAdsSuccess.
        if (SingletonBehaviour<PlayerPrefsService>.Instance.noAds)
        {
            Target.SetNoAdsEnabled(false);
        } 
        else
        {
            SingletonBehaviour<AnalyticsService>.Instance.ReportEvent("ui", "noAdsClick");
            SingletonBehaviour<UnityIAPService>.Instance.BuyNoAds();
        }
    }

    public void Restore()
    {
        SingletonBehaviour<UnityIAPService>.Instance.IOSRestorePurchases();
    }

    // Private methods

    private void OnNoAdsSuccess()
    {
        Target.SetNoAdsEnabled(false);
    }

    private void OnAuthenticateSuccess()
    {
        Target.SetPlayGamesToggle(true);    
    }

    private void OnSocialError(SocialErrorReason reason)
    {
        // Any other social error leaves the toggle as it is.
        if (reason == SocialErrorReason.authenticationFailed)
        {
            Target.SetPlayGamesToggle(false); 
        }
    }
}
