/*
 * Two-half image that ScreenAnimator uses as the scaling transition overlay; its colors are set
 * per screen and its opacity is then faded out.
 */
using UnityEngine;
using UnityEngine.UI;

public class Fold : MonoBehaviour
{
    public Image oldHalf;
    public Image newHalf;

    private RectTransform mTransform;
    public RectTransform cachedTransform
    {
        get
        {
            if (mTransform == null)
            {
                mTransform = GetComponent<RectTransform>();
            }
            return mTransform;
        }
    }

    /// <summary>
    /// Changes only alpha and keeps each half's RGB as last assigned, so colors must be set before
    /// fading.
    /// </summary>
    public void SetAlpha(float alpha)
    {
        Color oldColor = oldHalf.color;
        oldColor.a = alpha;
        oldHalf.color = oldColor;

        Color newColor = newHalf.color;
        newColor.a = alpha;
        newHalf.color = newColor;
    }
}
