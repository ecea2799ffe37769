/*
 * Drives the game overlay: a fading menu, the level buttons, the toggles and the win sequence.
 * menuVisible sets a target alpha that Update eases toward, and it switches input on or off at
 * once. Win plays a coroutine that fades restart and hints out, fills the check mark, then
 * crossfades the mark into the share button; ResetWin restores the earlier state. The Set methods
 * expose single controls to the mediators.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

public class UIView : MonoBehaviour
{
    /// <summary>
    /// Length in seconds of each of the three win fades.
    /// </summary>
    private const float WIN_ANIMATION_TIME = 0.2f;

    [SerializeField] private Platform platform;

	[SerializeField] private CanvasGroup uiGroup;
	[SerializeField] private Graphic[] graphicsToColor;

    [SerializeField] private LevelButtons levelButtons;
    [SerializeField] private CanvasGroup levelBtnsGroup;

    [SerializeField] private Toggle soundToggle;
    [SerializeField] private Image winIcon;
	[SerializeField] private Button shareBtn;
	[SerializeField] private Button noAdsBtn;
	[SerializeField] private Toggle playGamesToggle;
    [SerializeField] private Button restartBtn;
	[SerializeField] private Button hintsBtn;

    private bool mVisible;
	private float mAlpha;
    private bool mIsInWinState;

    private CanvasRenderer restartBtnCanvasRenderer;
    private CanvasRenderer hintsBtnCanvasRenderer;
    private CanvasRenderer shareBtnCanvasRenderer;

    public UnityAction OnWinAnimationComplete;

	private void Awake()
	{
        // Destroy takes effect only at the end of the frame, so the rest of Awake still runs.
        if (platform == Platform.ios)
        {
            Destroy(this);
        }

        restartBtnCanvasRenderer = restartBtn.GetComponent<CanvasRenderer>();
        hintsBtnCanvasRenderer = hintsBtn.GetComponent<CanvasRenderer>();
        shareBtnCanvasRenderer = shareBtn.GetComponent<CanvasRenderer>();

        levelButtons.OnSwitchStart += OnLevelSwitchStart;
	}

    /// <summary>
    /// A level switch blocks taps on the whole menu and locks restart and hints; menuVisible and
    /// ResetWin unlock them again.
    /// </summary>
    private void OnLevelSwitchStart(int levelID)
    {
        uiGroup.interactable = false;
        uiGroup.blocksRaycasts = false;

        SetRestartEnabled(false, false);
        SetHintsEnabled(false, false);
    }

	private void Update()
	{
        float alpha = uiGroup.alpha;
        // Each frame closes 10 × deltaTime of the gap. At 60 fps that is about 17%, so a fade from
        // 0 to 1 goes 0.17, 0.31 and onward, and stops once it is within 0.01 of the target. The
        // level buttons group copies the same alpha.
        if (Mathf.Abs(alpha - mAlpha) > 0.01f)
        {
            float a = Mathf.Lerp(alpha, mAlpha, Time.deltaTime*10);
            uiGroup.alpha = a;
            levelBtnsGroup.alpha = a;
        }
	}

    public void Win()
    {
        mIsInWinState = true;
        StartCoroutine(AnimateWinCor());
    }

    public void ResetWin() 
    {
        // Restores the look from before the win: share hidden and not tappable, check mark empty
        // and opaque, restart and hints visible and usable.
        shareBtnAlpha = 0;
        winIcon.fillAmount = 0;
        winIconAlpha = 1;

        restartBtnAlpha = 1;
        hintsBtnAlpha = 1;

        SetRestartEnabled(true, true);
        SetHintsEnabled(true, true);
        SetShareEnabled(false);

        mIsInWinState = false;
    }

    private IEnumerator AnimateWinCor()
    {
        // Disappear hint and restart buttons

        float startTime = Time.time;
        float t = 0;

        // The first pass writes alpha 1 because t starts at 0. Each phase lasts about
        // WIN_ANIMATION_TIME of scaled time.
        while (t < 1f)
        {
            float a = 1 - t;

            hintsBtnAlpha = a;
            restartBtnAlpha = a;

            // t is updated after the values are written, so the last frame inside the loop can
            // stop short of 1. The lines below set the exact end values.
            t = (Time.time - startTime) / WIN_ANIMATION_TIME;
            yield return null;
        }

        hintsBtnAlpha = 0;
        restartBtnAlpha = 0;

        // Show check mark

        yield return new WaitForSeconds(0.1f);

        startTime = Time.time;
        t = 0;

        while (t < 1f)
        {
            // The fill follows Sine.easeOut of the linear progress t.
            winIcon.fillAmount = Sine.easeOut(t);

            t = (Time.time - startTime) / WIN_ANIMATION_TIME;
            yield return null;
        }

        winIcon.fillAmount = 1;

        // Show share button
        yield return new WaitForSeconds(0.3f);

        // Share becomes tappable as soon as its fade-in begins.
        SetShareEnabled(true);

        startTime = Time.time;
        t = 0;

        while (t < 1f)
        {
            // Crossfade: at t = 0.25 the icon is at 0.75 alpha and share is at 0.25.
            winIconAlpha = 1 - t;
            shareBtnAlpha = t;

            t = (Time.time - startTime) / WIN_ANIMATION_TIME;
            yield return null;
        }

        winIconAlpha = 0;
        shareBtnAlpha = 1;

        // The whole sequence takes about 1 s: a 0.2 s fade, a 0.1 s wait, a 0.2 s fill, a 0.3 s
        // wait and a 0.2 s crossfade.
        if (OnWinAnimationComplete != null)
        {
            OnWinAnimationComplete();
        }
    }

    /// <summary>
    /// Set through the CanvasRenderer, which scales the drawn alpha without changing the button's
    /// own colors.
    /// </summary>
    private float restartBtnAlpha
    {
        get { return restartBtnCanvasRenderer.GetAlpha(); }
        set { restartBtnCanvasRenderer.SetAlpha(value); }
    }

    private float hintsBtnAlpha
    {
        get { return hintsBtnCanvasRenderer.GetAlpha(); }
        set { hintsBtnCanvasRenderer.SetAlpha(value); }
    }

    private float shareBtnAlpha
    {
        get { return shareBtnCanvasRenderer.GetAlpha(); }
        set { shareBtnCanvasRenderer.SetAlpha(value); }
    }

    private float winIconAlpha
    {
        get { return winIcon.color.a; }
        set 
        { 
            // Color is a struct, so it is copied, changed and assigned back.
            Color c = winIcon.color;
            c.a = value;
            winIcon.color = c;
        }
    }

	public bool menuVisible
	{
        get { return mVisible; }
		set 
        {
            mVisible = value;
            // Only the target alpha changes here and Update does the fade, while input switches at
            // once.
            mAlpha = mVisible ? 1 : 0;
            uiGroup.interactable = value;
            uiGroup.blocksRaycasts = value;

            levelBtnsGroup.interactable = value;
            levelBtnsGroup.blocksRaycasts = value;
        }
	}

    public bool isInWinState
    {
        get { return mIsInWinState; }
    }

	public void SetColor(Color color)
	{
        for (int i = 0; i < graphicsToColor.Length; i++)
        {
            graphicsToColor[i].color = color;
        }
	}

	public void SetLevelID(int levelID)
	{
		levelButtons.SetLevelID(levelID);
	}

	public void SetSoundToggle(bool on)
	{
		soundToggle.On = on;
	}

	public void SetNoAdsEnabled(bool enabled)
	{
        noAdsBtn.interactable = enabled;
	}

    public void SetRestartEnabled(bool raycast, bool interactable)
    {
        // raycastTarget decides whether the button receives taps, and interactable controls its
        // Button state and look.
        restartBtn.image.raycastTarget = raycast;
        restartBtn.interactable = interactable;
    }

    public void SetHintsEnabled(bool raycast, bool interactable)
    {
        hintsBtn.image.raycastTarget = raycast; 
        hintsBtn.interactable = interactable;
    }

    public void SetShareEnabled(bool enabled)
    {
        // Only changes tap handling; visibility comes from shareBtnAlpha.
        shareBtn.image.raycastTarget = enabled;
    }

	public void SetPlayGamesToggle(bool on)
	{
        // Skips when no toggle is assigned.
        if (playGamesToggle != null)
        {
            playGamesToggle.On = on;
        }
	}
}
