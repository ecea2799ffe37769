// Stand-in for Unity: GameObject, Component and the (Rect)Transform hierarchy.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();

		public Transform transform { get; }
		public bool activeSelf { get; internal set; }

		/// <summary>A new object is an active root: live at once.</summary>
		public GameObject(string name)
		{
			this.name = name;
			activeSelf = true;
			// Every object gets a RectTransform here, while in Unity a plain GameObject gets a
			// Transform and only UI objects a RectTransform.
			transform = new RectTransform { gameObject = this };
			components.Add(transform);
			Engine.objects.Add(this);
		}

		public bool activeInHierarchy
		{
			get { return activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
		}

		public void SetActive(bool value)
		{
			if (value == activeSelf) return;
			bool was = activeInHierarchy;
			activeSelf = value;
			Engine.ActivationChanged(this, was);
		}

		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

		/// <summary>Adds the components [RequireComponent] names first; wakes the new one if the object is active.</summary>
		public Component AddComponent(Type type)
		{
			foreach (RequireComponent r in type.GetCustomAttributes(typeof(RequireComponent), true)) {
				foreach (Type t in r.types) {
					if (t != null && GetComponent(t) == null) AddComponent(t);
				}
			}
			var c = (Component)Activator.CreateInstance(type, true);
			c.gameObject = this;
			components.Add(c);
			Engine.Register(c);
			if (activeInHierarchy && c is Behaviour b) Engine.Wake(b);
			return c;
		}

		public T GetComponent<T>()
		{
			foreach (Component c in components) {
				if (c is T t) return t;
			}
			return default(T);
		}

		public Component GetComponent(Type type)
		{
			return components.Find(type.IsInstanceOfType);
		}

		/// <summary>Calls the named method on every MonoBehaviour of this object.</summary>
		public void SendMessage(string methodName, SendMessageOptions options = SendMessageOptions.RequireReceiver)
		{
			bool received = false;
			if (activeInHierarchy) {
				foreach (Component c in components.ToArray()) {
					if (c is MonoBehaviour && !c.destroyed) received |= Engine.Send(c, methodName);
				}
			}
			if (!received && options == SendMessageOptions.RequireReceiver) Debug.LogError("SendMessage " + methodName + " has no receiver!");
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }

		public T GetComponent<T>() { return gameObject.GetComponent<T>(); }

		public void SendMessage(string methodName, SendMessageOptions options = SendMessageOptions.RequireReceiver)
		{
			gameObject.SendMessage(methodName, options);
		}
	}

	/// <summary>Local values only: there is no world space, so rotation is the local rotation.</summary>
	public class Transform : Component
	{
		private Transform mParent;
		internal readonly List<Transform> children = new List<Transform>();

		[SerializeField] private Vector3 mLocalPosition;
		[SerializeField] private Vector3 mLocalScale = Vector3.one;
		[SerializeField] private Quaternion mLocalRotation = Quaternion.identity;

		public Transform parent { get { return mParent; } }
		public int childCount { get { return children.Count; } }
		public Transform GetChild(int index) { return children[index]; }

		public Vector3 localPosition { get { return mLocalPosition; } set { mLocalPosition = value; } }
		public Vector3 localScale { get { return mLocalScale; } set { mLocalScale = value; } }
		public Quaternion localRotation { get { return mLocalRotation; } set { mLocalRotation = value; } }
		public Quaternion rotation { get { return mLocalRotation; } set { mLocalRotation = value; } }

		public void SetParent(Transform parent) { SetParent(parent, true); }

		/// <summary>Moves this object to the end of parent's children; (de)activates it when that changes activeInHierarchy.</summary>
		public void SetParent(Transform parent, bool worldPositionStays)
		{
			// worldPositionStays is ignored and local values are kept, unlike Unity, which with
			// true recomputes them to keep the world pose.
			bool was = gameObject.activeInHierarchy;
			Attach(parent);
			Engine.ActivationChanged(gameObject, was);
		}

		internal void Attach(Transform parent)
		{
			if (mParent != null) mParent.children.Remove(this);
			mParent = parent;
			if (parent != null) parent.children.Add(this);
		}

		/// <summary>
		/// A root always gives 0 here, while in Unity root objects have their own order in the
		/// scene.
		/// </summary>
		public int GetSiblingIndex() { return mParent == null ? 0 : mParent.children.IndexOf(this); }

		public void SetSiblingIndex(int index)
		{
			if (mParent == null) return;
			mParent.children.Remove(this);
			mParent.children.Insert(Math.Clamp(index, 0, mParent.children.Count), this);
		}
	}

	/// <summary>Every GameObject's transform. The size is set through SetSizeWithCurrentAnchors (100x100 at first).</summary>
	public class RectTransform : Transform
	{
		public enum Axis { Horizontal, Vertical }

		[SerializeField] private Vector2 mSize = new Vector2(100f, 100f);

		public Vector2 anchoredPosition
		{
			get { return new Vector2(localPosition.x, localPosition.y); }
			set { localPosition = new Vector3(value.x, value.y, localPosition.z); }
		}

		/// <summary>
		/// Always centred as if the pivot were (0.5, 0.5); Unity's rect follows the actual pivot.
		/// </summary>
		public Rect rect { get { return new Rect(-mSize.x / 2, -mSize.y / 2, mSize.x, mSize.y); } }

		public void SetSizeWithCurrentAnchors(Axis axis, float size)
		{
			if (axis == Axis.Horizontal) mSize.x = size; else mSize.y = size;
		}
	}
}
