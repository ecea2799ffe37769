/*
 * Drives the hints toggle button. A hidden hint is revealed only on an unlocked level, for ad-free
 * players, or after a rewarded video. Refresh mirrors HintsModel: the toggle follows isVisible and
 * the button is enabled only while the level has a solution. SetHintsVisible writes back to the
 * model, whose OnVisible event calls Refresh again. On a first press with a video ready, an info
 * dialog is shown before the video.
 */
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(Toggle))]
public class HintsButtonController : Mediator<Toggle>
{
    private Button mButton;
    private Image mImage;

    private MNPopup dialog;

    private void Awake()
    {
        mButton = GetComponent<Button>();
        mImage = GetComponent<Image>();
    }

    private void OnEnable()
    {
        Refresh();

        SingletonBehaviour<HintsModel>.Instance.OnVisible += OnVisible;
        SingletonBehaviour<AdController>.Instance.OnRewardedFinished += OnRewardedFinished;
    }

    private void OnDisable()
    {
        SingletonBehaviour<HintsModel>.Instance.OnVisible -= OnVisible;
        SingletonBehaviour<AdController>.Instance.OnRewardedFinished -= OnRewardedFinished;
    }

    private void OnVisible(bool isVisible)
    {
        Refresh();
    }

    private void Refresh()
    {
        // The toggle's state comes from the model, not from the user's press.
        Target.On = SingletonBehaviour<HintsModel>.Instance.isVisible;
        var isAvailable = SingletonBehaviour<HintsModel>.Instance.isAvailable;
        // Disabling both Button and Image hides the control and stops it taking clicks on levels
        // with no hints.
        mButton.enabled = mImage.enabled = isAvailable;
    }

    private void OnRewardedFinished()
    {
        // A finished rewarded video unlocks and shows hints for the current level.
        SingletonBehaviour<AnalyticsService>.Instance.ReportEvent("ads", "rewardedFinished", Gameplay.model.levelID);

        SetHintsVisible(true);
    }

    /// <summary>
    /// Checked in order: hide if shown; show without an ad if already unlocked or ads are off;
    /// explain once when a video is ready; otherwise try the video.
    /// </summary>
    public void ToggleHints()
    {
        if (Target.On)
        {
            SetHintsVisible(false);
        }
        else if (SingletonBehaviour<HintsModel>.Instance.isUnlocked || SingletonBehaviour<PlayerPrefsService>.Instance.noAds)
        {
            SetHintsVisible(true);
        }
        else if (!SingletonBehaviour<PlayerPrefsService>.Instance.hintsInfoDialogSeen &&
            SingletonBehaviour<AdController>.Instance.isRewardedVideoReady)
        {
            ShowHintsInfoDialog();
        }
        else
        {
            TryShowRewardedVideo();
        }
    }

    private void TryShowRewardedVideo()
    {
        bool success = SingletonBehaviour<AdController>.Instance.ShowRewarded();
        if (success)
        {
            SingletonBehaviour<AnalyticsService>.Instance.ReportEvent("ads", "rewardedShown", Gameplay.model.levelID);
        }
        else
        {
            // When no video can be shown, hints are revealed anyway and the failure is logged to
            // analytics.
            SetHintsVisible(true);
            SingletonBehaviour<AnalyticsService>.Instance.ReportEvent("ads", "rewardedFailed", Gameplay.model.levelID);
        }
    }

    private void SetHintsVisible(bool visible)
    {
        Target.On = visible;
        if(visible)
        {
            // Unlocking records the current level in the model, so later presses on this level
            // skip the ad.
            SingletonBehaviour<HintsModel>.Instance.Unlock();
        }
        // Setting the model's isVisible raises OnVisible, which calls Refresh here and updates the
        // hints view.
        SingletonBehaviour<HintsModel>.Instance.isVisible = Target.On;
    }

    private void ShowHintsInfoDialog()
    {
        if(dialog == null)
        {
            // The Ok action plays the video. The dismiss action does nothing, so the toggle stays
            // off.
            dialog = new MNPopup("Hints", "Please, watch a short video to unlock hints on current level.");
            dialog.AddAction("Ok", () => { TryShowRewardedVideo(); });
            dialog.AddAction("No, thanks.", () => { });
            dialog.Show();
            dialog = null;

            // Once the dialog has been seen, later presses with hints locked go straight to
            // TryShowRewardedVideo.
            SingletonBehaviour<PlayerPrefsService>.Instance.hintsInfoDialogSeen = true;
        }
        else
        {
            // something went wrong, just show the video
            TryShowRewardedVideo();
        }
    }
}
