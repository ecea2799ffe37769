// Stand-in for Unity: the event system, with host calls that aim a click, pointer-down or drag at an object.
using System;
using System.Collections.Generic;
using UnityEngine.Events;
using UnityEngine.UI;

namespace UnityEngine.EventSystems
{
	public class PointerEventData
	{
		public Vector2 position;

		public PointerEventData(EventSystem eventSystem) { }
	}

	public interface IPointerClickHandler { void OnPointerClick(PointerEventData eventData); }
	public interface IPointerDownHandler { void OnPointerDown(PointerEventData eventData); }
	public interface IBeginDragHandler { void OnBeginDrag(PointerEventData eventData); }
	public interface IDragHandler { void OnDrag(PointerEventData eventData); }
	public interface IEndDragHandler { void OnEndDrag(PointerEventData eventData); }

	public class EventSystem : MonoBehaviour
	{
		public static EventSystem current { get; set; }

		private void OnEnable()
		{
			current = this;
		}

		/// <summary>Host call: a tap on target. Returns whether a handler got it.</summary>
		public bool Click(GameObject target)
		{
			return Reachable(target) && Deliver<IPointerClickHandler>(target, Vector2.zero, (h, e) => h.OnPointerClick(e));
		}

		/// <summary>Host call: a press on target.</summary>
		public bool PointerDown(GameObject target)
		{
			return Reachable(target) && Deliver<IPointerDownHandler>(target, Vector2.zero, (h, e) => h.OnPointerDown(e));
		}

		/// <summary>Host call: a drag that starts on target at from and ends at to (begin, drag, end).</summary>
		public bool Drag(GameObject target, Vector2 from, Vector2 to)
		{
			if (!Reachable(target)) return false;
			bool delivered = Deliver<IBeginDragHandler>(target, from, (h, e) => h.OnBeginDrag(e));
			delivered |= Deliver<IDragHandler>(target, to, (h, e) => h.OnDrag(e));
			return Deliver<IEndDragHandler>(target, to, (h, e) => h.OnEndDrag(e)) || delivered;
		}

		/// <summary>A raycast reaches an active target whose Graphic takes raycasts and no CanvasGroup above blocks them.</summary>
		private bool Reachable(GameObject target)
		{
			if (!isActiveAndEnabled || !target || !target.activeInHierarchy) return false;
			Graphic graphic = target.GetComponent<Graphic>();
			if (graphic != null && !graphic.raycastTarget) return false;
			for (Transform t = target.transform; t != null; t = t.parent) {
				CanvasGroup group = t.GetComponent<CanvasGroup>();
				if (group != null && !group.blocksRaycasts) return false;
			}
			return true;
		}

		/// <summary>The nearest object from target up with an active handler gets the event on each such handler.</summary>
		private bool Deliver<T>(GameObject target, Vector2 position, Action<T, PointerEventData> send)
		{
			if (!isActiveAndEnabled) return false;
			for (Transform t = target.transform; t != null; t = t.parent) {
				var handlers = new List<T>();
				foreach (Component c in t.gameObject.components) {
					if (c is T h && c is Behaviour b && b.isActiveAndEnabled) handlers.Add(h);
				}
				if (handlers.Count == 0) continue;
				var data = new PointerEventData(this) { position = position };
				foreach (T h in handlers) Engine.Guard(() => send(h, data));
				return true;
			}
			return false;
		}
	}

	/// <summary>Invokes onPointerDown on a press, as an event trigger bound to that event.</summary>
	public class PointerDownTrigger : MonoBehaviour, IPointerDownHandler
	{
		public UnityEvent onPointerDown = new UnityEvent();

		public void OnPointerDown(PointerEventData eventData)
		{
			onPointerDown.Invoke();
		}
	}
}
