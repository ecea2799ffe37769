/*
 * Single entry point for switching screens: it parents the new screen under the container, hands
 * it to ScreenAnimator, and refuses further switches until the animation reports completion. Needs
 * a ScreenAnimator on the same GameObject.
 */
using UnityEngine;
using UnityEngine.Events;

public class ScreenContainer : SingletonBehaviour<ScreenContainer>
{
    [SerializeField]
    private RectTransform containerTransform;
    
    private ScreenAnimator mScreenAnimator;
    
    private ScreenView currentScreen;

    private bool mIsAnimating;
    public bool isAnimating
    {
        get { return mIsAnimating; }
    }

    public UnityAction<ScreenView> OnShowScreen;
    public UnityAction OnShowAnimationComplete;

    private void Awake()
    {
        mScreenAnimator = GetComponent<ScreenAnimator>();
        mScreenAnimator.OnAnimationComplete += OnAnimationComplete;
    }

    public void ShowScreen(ScreenView screen)
    {
        if (mIsAnimating)
        {
            Debug.LogWarning("Unable to switch screens during animation. Destroying screen.");
            // A rejected screen is destroyed so it is not left in the scene.
            screen.DestroyScreen();
            return;
        }
        mIsAnimating = true;
        
        var prevScreen = currentScreen;
        currentScreen = screen;

        var rectTransform = screen.GetComponent<RectTransform>();
        rectTransform.SetParent(containerTransform, false);

        mScreenAnimator.Animate(screen, prevScreen);
        // Fires as soon as the animation has started, not when it finishes;
        // OnShowAnimationComplete marks the end.
        if (OnShowScreen != null) OnShowScreen(screen);
    }

    private void OnAnimationComplete()
    {
        mIsAnimating = false;
        if (OnShowAnimationComplete != null)
        {
            OnShowAnimationComplete();
        }
    }
}
