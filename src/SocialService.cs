/*
 * Wraps Google Play Games through Unity's Social API. Awake configures and activates the platform
 * with saved games enabled, and the public methods authenticate, sign out, report a score and show
 * the leaderboard. Results come back through callbacks and are passed on as UnityAction events,
 * with failures reported through OnError.
 */
using UnityEngine;
using UnityEngine.Events;
using GooglePlayGames;
using GooglePlayGames.BasicApi;

public class SocialService : SingletonBehaviour<SocialService>
{
    private const string LEADERBOARD_ID = "YOUR_LEADERBOARD_ID";

    public UnityAction OnAuthenticateSuccess;
    public UnityAction OnSignOut;
    public UnityAction OnReportScoreSuccess;
    public UnityAction<SocialErrorReason> OnError;

    public bool authenticated
    {
        get { return Social.localUser.authenticated; }
    }

    private bool leaderboardAfterAuth = false;

    private void Awake()
    {
        PlayGamesClientConfiguration config = new PlayGamesClientConfiguration.Builder()
            .EnableSavedGames()
            .Build();
        PlayGamesPlatform.InitializeInstance(config);
        // Activate makes Play Games the Social.Active platform, which ReportScore and
        // ShowLeaderboardUI rely on.
        PlayGamesPlatform.Activate();
    }

    public void Authenticate()
    {
        Debug.Log("SocialService.Authenticate(), authenticated: " + authenticated);

        // A player who is already signed in triggers no request, and so no OnAuthenticate
        // callback.
        if (!authenticated)
        {
            Social.localUser.Authenticate(OnAuthenticate);
        }
    }

    public void SignOutPlayGames()
    {
        Debug.Log("SocialService.SignOutPlayGames()");

        if (PlayGamesPlatform.Instance != null)
        {
            if (authenticated)
            {
                PlayGamesPlatform.Instance.SignOut();

                if (OnSignOut != null)
                {
                    OnSignOut();
                }
            }
        }
    }

    public void ReportScore(long score)
    {
        Debug.Log("SocialService.ReportScore(), authenticated: " + authenticated);

        // Scores are dropped without an error when the player is not signed in.
        if (authenticated)
        {
            Social.Active.ReportScore(score, LEADERBOARD_ID, OnReportScore);
        }
    }

    public void ShowLeaderboardUI()
    {
        Debug.Log("SocialService.ShowLeaderboardUI(), authenticated: " + authenticated);

        if (authenticated)
        {
            Social.Active.ShowLeaderboardUI();
        }
        else
        {
            // Remembers the request so OnAuthenticate can reopen the leaderboard once sign-in
            // succeeds.
            leaderboardAfterAuth = true;
            Authenticate();
        }
    }

    private void OnAuthenticate(bool success)
    {
        Debug.Log("SocialService.OnAuthenticate(" + success + "), authenticated: " + authenticated);

        if (success)
        {
            if (OnAuthenticateSuccess != null)
            {
                OnAuthenticateSuccess();
            }

            if (leaderboardAfterAuth)
            {
                // With sign-in done, this call is expected to take the branch that shows the
                // leaderboard.
                ShowLeaderboardUI();
            }
        }
        else
        {
            DispatchOnError(SocialErrorReason.authenticationFailed);
        }

        // Cleared after both success and failure, so a failed sign-in does not open the
        // leaderboard after a later one.
        leaderboardAfterAuth = false;
    }

    private void OnReportScore(bool success)
    {
        Debug.Log("SocialService.OnReportScore(" + success + "), authenticated: " + authenticated);
        if (success)
        {
            if (OnReportScoreSuccess != null)
            {
                OnReportScoreSuccess();
            }
        }
        else
        {
            DispatchOnError(SocialErrorReason.reportScoreFailed);
        }
    }

    /// <summary>
    /// Both callbacks use this, so the missing-listener check sits in one place.
    /// </summary>
    private void DispatchOnError(SocialErrorReason reason)
    {
        if (OnError != null)
        {
            OnError(reason);
        }
    }
}
