/*
 * Pooled base for tiles drawn by a UI Image, exposing a cached RectTransform and Image; the
 * serialized fields let prefabs prefill them and skip the lookups.
 */
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(Image))]
public class ImageReusable : Reusable
{
    [SerializeField]
	private RectTransform mRectTransform;
    public RectTransform RectTransform
    {
        get
        {
            if (mRectTransform == null)
            {
                // Reuses the base Transform cache, and is null if the object has no RectTransform.
                mRectTransform = Transform as RectTransform;
            }
            return mRectTransform;
        }
    }

    [SerializeField]
    private Image mImage;
    public Image Image
    {
        get
        {
            if (mImage == null)
            {
                mImage = GetComponent<Image>();
            }
            return mImage;
        }
    }
}
