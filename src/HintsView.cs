/*
 * Shows the level's hint markers in a strip. The marker for the current step is centered by
 * sliding the container, and markers farther than `range` from it are hidden. Initialize returns
 * the previous markers to HintPool and adopts a new list. Show, Hide and AnimateMove change state
 * and call Refresh. Refresh moves and fades the container, then sets each marker's state.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class HintsView : MonoBehaviour
{
    [SerializeField]
    private RectTransform container;
    [SerializeField]
    private CanvasGroup containerCanvasGroup;
    [SerializeField]
    private float duration = 0.15f;
    [SerializeField]
    private int range = 2;

    private List<HintReusable> hints = new List<HintReusable>();
    private int currentHint;
    private bool isCorrect = true;
    private bool isVisible;

    public void Initialize(List<HintReusable> hints)
    {
        // The old markers go back to the pool before the new list replaces them, so they are not
        // left parented to the container.
        ReleaseView();

        this.hints = hints;
        currentHint = 0;
        isCorrect = true;
        isVisible = false;
        container.anchoredPosition = Vector2.zero;

        for (int i = 0; i < hints.Count; i++)
        {
            var hint = hints[i];
            // false keeps each marker's local layout instead of its world position.
            hint.RectTransform.SetParent(container, false);
        }

        // The first layout is applied without animation.
        Refresh(true);
    }

    public void Show()
    {
        isVisible = true;
        Refresh();
    }

    public void Hide()
    {
        isVisible = false;
        Refresh();
    }

    public void AnimateMove(bool isCorrect)
    {
        this.isCorrect = isCorrect;
        // A wrong move does not advance; Refresh then shows the current marker as Incorrect.
        if(isCorrect)
        {
            currentHint++;
        }
        Refresh();
    }

    private void Refresh(bool immediate = false)
    {
        var toPosition = GetPosition();
        var toAlpha = isVisible ? 1f : 0f;
        // Without an active object a coroutine cannot start, so the values are applied directly.
        if (immediate || !isActiveAndEnabled)
        {
            container.anchoredPosition = toPosition;
            containerCanvasGroup.alpha = toAlpha;
        }
        else
        {
            StartCoroutine(RefreshCor(toPosition, toAlpha));
        }

        for(int i = 0; i < hints.Count; i++)
        {
            var hint = hints[i].HintView;

            if (i == currentHint)
            {
                if (isCorrect)
                {
                    hint.Animate(HintState.Active, immediate);
                }
                else
                {
                    hint.Animate(HintState.Incorrect, immediate);
                }
            }
            else if (i <= currentHint + range && i >= currentHint - range)
            {
                hint.Animate(HintState.Inactive, immediate);
            }
            else
            {
                hint.Animate(HintState.Hidden, immediate);
            }
        }
    }

    private IEnumerator RefreshCor(Vector2 toPosition, float toAlpha)
    {
        // Real time is used, so this animation keeps running when Time.timeScale is 0, unlike
        // HintView's, which uses Time.time.
        var startTime = Time.realtimeSinceStartup;
        var t = 0f;
        var startPosition = container.anchoredPosition;
        var startAlpha = containerCanvasGroup.alpha;

        while(t < 1f)
        {
            // Position is eased with Sine.easeOut, while alpha changes linearly.
            container.anchoredPosition = Vector2.Lerp(startPosition, toPosition, Sine.easeOut(t));
            containerCanvasGroup.alpha = Mathf.Lerp(startAlpha, toAlpha, t);

            t = (Time.realtimeSinceStartup - startTime) / duration;
            yield return 0;
        }

        container.anchoredPosition = toPosition;
        containerCanvasGroup.alpha = toAlpha;
    }

    private void ReleaseView()
    {
        foreach (var hint in hints)
        {
            SingletonBehaviour<HintPool>.Instance.ReleaseInstance(hint);
        }
        hints.Clear();
    }

    private Vector2 GetPosition()
    {
        if (hints != null && hints.Count > 0)
        {
            // The container moves left by one marker width per step, using the first marker's
            // width for all. With a width of 100 and currentHint 3, x is -300.
            return new Vector2(-hints[0].RectTransform.rect.width * currentHint, 0f);
        }

        // With no markers the container stays at the origin.
        return Vector2.zero;
    }
}
