/*
 * Animates one hint marker between hint states by changing its color, scale and sprite. Initialize
 * must run after Awake and before any Animate call, because GetColor derives every state except
 * Incorrect from the base color stored there. Animate stops any running animation and then either
 * applies the target at once or fades toward it over `duration` seconds in AnimateCor.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class HintView : MonoBehaviour
{
    [SerializeField]
    private Sprite normalSprite;
    [SerializeField]
    private Sprite incorrectSprite;
    [SerializeField]
    private float duration = 0.15f;
    [SerializeField]
    private Color incorrectColor = Color.red;

    private RectTransform mRectTransform;
    private Image mImage;
    private Color baseColor;
    private HintState currentState;

    private void Awake()
    {
        mRectTransform = GetComponent<RectTransform>();
        mImage = GetComponent<Image>();
    }

    public void Initialize(Color baseColor)
    {
        this.baseColor = baseColor;
        mImage.color = baseColor;
    }

    public void Animate(HintState toState, bool immediate = false)
    {
        var color = GetColor(toState);
        var scale = GetScale(toState);
        // A new state supersedes the animation still running toward the old one.
        StopAllCoroutines();

        // Values are applied at once when asked to, when the object is inactive (a coroutine
        // cannot start there), or when the state is unchanged.
        if (immediate || !isActiveAndEnabled || currentState == toState)
        {
            mImage.color = color;
            mRectTransform.localScale = scale;
        }
        else
        {
            StartCoroutine(AnimateCor(scale, color));
        }

        if (toState == HintState.Incorrect)
        {
            mImage.sprite = incorrectSprite;
            // Entering Incorrect also resets any rotation to identity.
            mRectTransform.rotation = Quaternion.identity;
        }
        else
        {
            mImage.sprite = normalSprite;
        }

        currentState = toState;
    }

    private IEnumerator AnimateCor(Vector3 toScale, Color toColor)
    {
        var startTime = Time.time;
        var t = 0f;
        var startScale = mRectTransform.localScale;
        var startColor = mImage.color;

        while(t < 1f)
        {
            mImage.color = Color.Lerp(startColor, toColor, t);
            mRectTransform.localScale = Vector3.Lerp(startScale, toScale, t);

            // t is updated after the lerp, so the first frame shows the start values. With a
            // duration of 0.15, t is 0.5 after 0.075 s of game time.
            t = (Time.time - startTime) / duration;
            yield return 0;
        }

        // t usually overshoots 1, so the loop's last lerp can stop short of the target; these
        // lines snap to it exactly.
        mImage.color = toColor;
        mRectTransform.localScale = toScale;
    }

    /// <summary>
    /// Active and Incorrect enlarge the marker to 1.3 times its size; Hidden and Inactive keep it
    /// at 1.
    /// </summary>
    private Vector3 GetScale(HintState state)
    {
        switch (state)
        {
            case HintState.Active:
            case HintState.Incorrect:
                return 1.3f * Vector3.one;
            default:
                return Vector3.one;
        }
    }

    /// <summary>
    /// Hidden, Inactive and Active keep the base color with alpha 0, 0.3 and 1. Incorrect uses
    /// incorrectColor in full, alpha included, and any other state keeps the base color unchanged.
    /// </summary>
    private Color GetColor(HintState state)
    {
        var color = baseColor;
        switch (state)
        {
            case HintState.Hidden:
                color.a = 0f;
                break;
            case HintState.Inactive:
                color.a = 0.3f;
                break;
            case HintState.Active:
                color.a = 1f;
                break;
            case HintState.Incorrect:
                color = incorrectColor;
                break;
        }

        return color;
    }
}
