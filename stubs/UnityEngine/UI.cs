// Stand-in for Unity: the UI components (no rendering; the values are kept for the code that reads them).
using System.Collections;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine
{
	/// <summary>The alpha the canvas draws the object's graphic with.</summary>
	public class CanvasRenderer : Component
	{
		private float mAlpha = 1f;

		public float GetAlpha() { return mAlpha; }
		public void SetAlpha(float alpha) { mAlpha = alpha; }
	}

	public class CanvasGroup : Behaviour
	{
		public float alpha = 1f;
		public bool interactable = true;
		public bool blocksRaycasts = true;
	}
}

namespace UnityEngine.UI
{
	[RequireComponent(typeof(CanvasRenderer))]
	public class Graphic : MonoBehaviour
	{
		public Color color = Color.white;
		public bool raycastTarget = true;
		private Coroutine mFade;

		/// <summary>Fades the CanvasRenderer's alpha over duration seconds of game time (at once when inactive).</summary>
		public void CrossFadeAlpha(float alpha, float duration, bool ignoreTimeScale)
		{
			CanvasRenderer r = GetComponent<CanvasRenderer>();
			StopCoroutine(mFade);
			if (duration <= 0f || !gameObject.activeInHierarchy) {
				r.SetAlpha(alpha);
				return;
			}
			mFade = StartCoroutine(Fade(r, r.GetAlpha(), alpha, duration));
		}

		private IEnumerator Fade(CanvasRenderer r, float from, float to, float duration)
		{
			float start = Time.time;
			for (float t = 0f; t < 1f; ) {
				yield return null;
				t = Mathf.Clamp01((Time.time - start) / duration);
				r.SetAlpha(Mathf.Lerp(from, to, t));
			}
		}
	}

	public class Image : Graphic
	{
		public Sprite sprite;
		public float fillAmount = 1f;
	}

	public class Text : Graphic
	{
		public string text = "";
	}

	public class Button : MonoBehaviour, IPointerClickHandler, IPointerDownHandler
	{
		public class ButtonClickedEvent : UnityEvent { }

		public ButtonClickedEvent onClick = new ButtonClickedEvent();
		public bool interactable = true;

		public Image image { get { return GetComponent<Image>(); } }

		/// <summary>Invokes onClick when the button and every CanvasGroup on it and above are interactable.</summary>
		public void OnPointerClick(PointerEventData eventData)
		{
			if (!interactable) return;
			for (Transform t = transform; t != null; t = t.parent) {
				CanvasGroup group = t.GetComponent<CanvasGroup>();
				if (group != null && !group.interactable) return;
			}
			onClick.Invoke();
		}

		public void OnPointerDown(PointerEventData eventData) { }
	}
}
