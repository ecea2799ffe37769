/*
 * Runs the transition between screens as a coroutine in two phases. First the fold overlay grows
 * from zero to FOLD_SCALE over foldAnimationTime while the new screen stays hidden. Then the
 * previous screen is destroyed, the camera, particles and board background take the new screen's
 * colors, and the fold fades out over alphaAnimationTime. OnAnimationComplete marks the end, and
 * ScreenContainer waits for it before accepting the next screen.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.Events;
using UnityEngine.UI;

public class ScreenAnimator : MonoBehaviour
{
    [SerializeField]
    private CanvasGroup[] canvases;

    [SerializeField]
    private Particles particles;

    [SerializeField]
    private Background background;

    [SerializeField]
    private Fold fold;

    private Camera mainCamera;
    private readonly Vector3 FOLD_SCALE = new Vector3(6.6f, 6.6f, 6.6f);

    [SerializeField]
    private float foldAnimationTime = 0.6f;

    [SerializeField]
    private float alphaAnimationTime = 0.3f;

    public UnityAction OnAnimationComplete;

    private void Awake()
    {
        mainCamera = Camera.main;
        // Keeps the listed canvases invisible until the first transition reaches its swap.
        SetCanvasesAlpha(0.0f);
    }

    public void Animate(ScreenView screen, ScreenView prevScreen)
    {
        StartCoroutine(AnimateCor(screen, prevScreen));
    }

    private IEnumerator AnimateCor(ScreenView screen, ScreenView prevScreen)
    {
        // As the first sibling, the new screen draws beneath the other children of its parent.
        screen.rectTransform.SetSiblingIndex(0);
        screen.CanvasGroup.alpha = 0.0f;
        
        fold.gameObject.SetActive(true);

        // Set colors.
        SetFoldColors(screen, prevScreen);

        // Animate
        float startTime = Time.time;
        float t = 0f;
        while (t < 1.0)
        {
            fold.cachedTransform.localScale = Vector3.Lerp(Vector3.zero, FOLD_SCALE, Sine.easeIn(t));
            // t is elapsed time as a fraction of foldAnimationTime: with 0.6 seconds, 0.3 seconds
            // in gives t = 0.5, and the loop ends once t reaches 1.
            t = (Time.time - startTime) / foldAnimationTime;
            yield return null;
        }

        SwapScreens(screen, prevScreen);
        SetCanvasesAlpha(1.0f);

        startTime = Time.time;
        t = 0.0f;
        while (t < 1.0)
        {
            // Fades from opaque to clear: with alphaAnimationTime 0.3, 0.15 seconds in gives alpha
            // 0.5.
            float alpha = Mathf.Lerp(1.0f, 0.0f, t);
            fold.SetAlpha(alpha);
            t = (Time.time - startTime) / alphaAnimationTime;
            yield return null;
        }

        fold.gameObject.SetActive(false);
        if (OnAnimationComplete != null)
        {
            OnAnimationComplete();
        }
        yield return null;
    }

    private void SetFoldColors(ScreenView screen, ScreenView prevScreen)
    {
        // Both fold colors come from the incoming screen's config.
        fold.oldHalf.color = screen.colorConfig.screenAnimationColor;

        fold.newHalf.color = screen.colorConfig.backgroundColor;
    }

    private void SwapScreens(ScreenView screen, ScreenView prevScreen)
    {
        if (prevScreen != null)
        {
            prevScreen.DestroyScreen();
        }

        mainCamera.backgroundColor = screen.colorConfig.backgroundColor;
        particles.sharedMaterial.color = screen.colorConfig.backgroundColor;
        background.SetColor(screen.colorConfig.boardBackgroundColor);
        // Board size is read from the global Gameplay model, so the model must already hold the
        // level for the incoming screen.
        background.SetSize(Gameplay.model.map.size);
        screen.CanvasGroup.alpha = 1.0f;
    }

    private void SetCanvasesAlpha(float alpha)
    {
        for (int i = 0; i < canvases.Length; i++)
        {
            canvases[i].alpha = alpha;
        }
    }
}
