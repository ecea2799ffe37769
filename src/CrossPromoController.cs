/*
 * Shows the cross promo popup once per promoted bundle. On start it either destroys its root
 * object or shows the cached sprite with a delayed scale-and-fade-in and reports the view. A click
 * records the bundle as clicked and opens its store page, which keeps the popup hidden for that
 * bundle from then on.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class CrossPromoController : MonoBehaviour
{
	public const float ANIMATION_DURATION = 0.25f;

	[SerializeField]
	private GameObject toDestroy;
	[SerializeField]
	private Image image;

	private RectTransform mRectTransform;
	private CanvasGroup mCanvasGroup;

	#region Unity methods

	private void Awake()
	{
		mRectTransform = GetComponent<RectTransform>();
		mCanvasGroup = GetComponent<CanvasGroup> ();
	}

	private void Start()
	{
		
		// The || short-circuits, so currentData.bundleID is read only when isDataReady is true.
		if (!CrossPromo<CrossPromoData>.isDataReady || SingletonBehaviour<PlayerPrefsService>.Instance.GetCrossPromoLinkClicked(CrossPromo<CrossPromoData>.currentData.bundleID)) {
			Destroy(toDestroy);
		} else {
			image.sprite = CrossPromo<CrossPromoData>.currentData.sprite;
			StartCoroutine (OpenCor (0.5f));
			SingletonBehaviour<AnalyticsService>.Instance.ReportEvent ("ads", "crossPromoShown");
		}
	}
	#endregion

	/// <summary>
	/// Callback on promo image clicked.
	/// </summary>
	public void Link()
	{
		SingletonBehaviour<PlayerPrefsService>.Instance.SetCrossPromoLinkClicked (CrossPromo<CrossPromoData>.currentData.bundleID);
		SingletonBehaviour<AnalyticsService>.Instance.ReportEvent ("ads", "crossPromoClicked");
		Application.OpenURL (StoreURL.GetStoreURL (CrossPromo<CrossPromoData>.currentData.bundleID));
	}

	/// <summary>
	/// Callback on skip button clicked.
	/// </summary>
	public void Close()
	{
		StartCoroutine (CloseCor ());
	}

	/// <summary>
	/// Open the promo window.
	/// </summary>
	/// <returns>Empty enumerator.</returns>
	private IEnumerator OpenCor(float delay)
	{
		yield return new WaitForSeconds (delay);
		// t is elapsed time over ANIMATION_DURATION, so with 0.25 s a frame 0.125 s in gives t =
		// 0.5; t is updated after the values are applied, so the loop exits without applying t >=
		// 1.
		float startTime = Time.time;
		float t = 0f;
		while (t < 1f) {
			mRectTransform.localScale = Vector3.Lerp (Vector3.zero, Vector3.one, Sine.easeIn (t));
			mCanvasGroup.alpha = Mathf.Lerp (0f, 1f, Exp.easeOut (t));
			t = (Time.time - startTime) / ANIMATION_DURATION;
			yield return 0;
		}
		// Snap to the exact end state, since the last frame inside the loop used a t below 1.
		mRectTransform.localScale = Vector3.one;
		mCanvasGroup.alpha = 1f;
	}

	/// <summary>
	/// Close the promo window.
	/// </summary>
	/// <returns>Empty enumerator.</returns>
	private IEnumerator CloseCor()
	{
		float startTime = Time.time;
		float t = 0f;
		while (t < 1f) {
			mRectTransform.localScale = Vector3.Lerp (Vector3.one, Vector3.zero, Sine.easeOut (t));
			mCanvasGroup.alpha = Mathf.Lerp (1f, 0f, Exp.easeOut (t));
			t = (Time.time - startTime) / ANIMATION_DURATION;
			yield return 0;
		}
		// Destroys the whole configured root rather than only this component's object, once the
		// closing animation has run.
		Destroy(toDestroy);
	}
}
