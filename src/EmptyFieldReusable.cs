/*
 * Pooled empty board field that lazily caches its RectTransform and EmptyFieldView, unless the
 * Inspector has already assigned them.
 */
using UnityEngine;

[RequireComponent(typeof(EmptyFieldView))]
public class EmptyFieldReusable : Reusable
{
    [SerializeField]
    private RectTransform mRectTransform;
    public RectTransform RectTransform
    {
        get
        {
            if (mRectTransform == null)
            {
                // The cast yields null if the transform is not a RectTransform, and the lookup
                // then repeats on every access.
                mRectTransform = Transform as RectTransform;
            }
            return mRectTransform;
        }
    }

    [SerializeField]
    private EmptyFieldView emptyFieldView;
    public EmptyFieldView EmptyFieldView
    {
        get
        {
            if (emptyFieldView == null)
            {
                emptyFieldView = GetComponent<EmptyFieldView>();
            }
            return emptyFieldView;
        }
    }
}
