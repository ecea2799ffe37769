/*
 * Base for screens: caches its RectTransform and CanvasGroup in Awake, carries the color config
 * that transitions read, and tears itself down through DestroyScreen.
 */
using UnityEngine;

[RequireComponent(typeof(CanvasGroup))]
public class ScreenView : MonoBehaviour
{
	[SerializeField]
	private RectTransform contentTransform;
    public RectTransform ContentTransform { get { return contentTransform; } }

    private RectTransform mRectTransform;
    public RectTransform rectTransform { get { return mRectTransform; } }

    private CanvasGroup mCanvasGroup;
    public CanvasGroup CanvasGroup { get { return mCanvasGroup; } }

    public ColorConfig colorConfig;
    
    protected virtual void Awake()
    {
        mRectTransform = GetComponent<RectTransform>();
        mCanvasGroup = GetComponent<CanvasGroup>();
    }

    public void DestroyScreen()
    {
        // Lets any component on this object clean up first; no component has to handle the
        // message.
        SendMessage("OnPreDestroy", SendMessageOptions.DontRequireReceiver);
        Destroy(gameObject);
    }
}
