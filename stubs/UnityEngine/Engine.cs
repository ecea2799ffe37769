// Stand-in for Unity: the player loop the host drives (frames, life cycle messages, destroys).
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.EventSystems;

namespace UnityEngine
{
	/// <summary>Host-only: runs frames and clears the scene.</summary>
	public static class Engine
	{
		internal struct Call
		{
			public MonoBehaviour target;
			public string method;
			public float time;
		}

		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<Behaviour> behaviours = new List<Behaviour>();
		internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
		internal static readonly List<Call> invokes = new List<Call>();
		internal static readonly List<Object> pendingDestroy = new List<Object>();
		internal static int frame;

		private static readonly Dictionary<(Type, string), MethodInfo> sMethods = new Dictionary<(Type, string), MethodInfo>();

		/// <summary>Advances time by 1/60 s, then runs Start, Update, coroutines, due Invokes and the deferred destroys.</summary>
		public static void RunFrame()
		{
			frame++;
			Time.time = Time.realtimeSinceStartup = frame / 60f;
			Input.up.UnionWith(Input.pending);
			Input.pending.Clear();

			behaviours.RemoveAll(b => b.destroyed);
			Behaviour[] live = behaviours.ToArray();
			foreach (Behaviour b in live) {
				if (!b.started && b.enableCalled) {
					b.started = true;
					Send(b, "Start");
				}
			}
			foreach (Behaviour b in live) {
				if (b.started && b.enableCalled) Send(b, "Update");
			}

			foreach (Coroutine co in coroutines.ToArray()) {
				if (co.done) continue;
				if (co.owner.destroyed || !co.owner.gameObject.activeInHierarchy) co.done = true;
				else if (co.ready) co.Step();
			}
			coroutines.RemoveAll(co => co.done);

			List<Call> due = invokes.FindAll(c => c.time <= Time.time + 1e-5f);
			invokes.RemoveAll(c => c.time <= Time.time + 1e-5f);
			foreach (Call c in due.OrderBy(c => c.time)) {
				if (c.target && c.target.gameObject.activeInHierarchy) Send(c.target, c.method);
			}

			while (pendingDestroy.Count > 0) {
				Object[] batch = pendingDestroy.ToArray();
				pendingDestroy.Clear();
				DestroyNow(batch);
			}
			Input.up.Clear();
		}

		/// <summary>Destroys every live object at once and sets the engine back to its start.</summary>
		public static void Reset()
		{
			pendingDestroy.Clear();
			invokes.Clear();
			DestroyNow(objects.FindAll(go => go.transform.parent == null));
			objects.Clear();
			behaviours.Clear();
			coroutines.Clear();
			pendingDestroy.Clear();
			invokes.Clear();
			frame = 0;
			Time.time = Time.realtimeSinceStartup = 0f;
			Input.pending.Clear();
			Input.up.Clear();
			Screen.Reset();
			Application.quitRequested = false;
			AudioListener.volume = 1f;
			EventSystem.current = null;
			PlayerPrefs.Drop();
			Social.Active = null;
		}

		internal static void Register(Component c)
		{
			if (c is Behaviour b) behaviours.Add(b);
		}

		/// <summary>Calls the message method of the most derived type that declares it, private or public; false if none.</summary>
		internal static bool Send(Component target, string name)
		{
			MethodInfo m;
			Type type = target.GetType();
			if (!sMethods.TryGetValue((type, name), out m)) {
				for (Type t = type; t != null && m == null; t = t.BaseType) {
					m = t.GetMethod(name, BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null);
				}
				sMethods[(type, name)] = m;
			}
			if (m == null) return false;
			Guard(() => m.Invoke(target, BindingFlags.DoNotWrapExceptions, null, null, null));
			return true;
		}

		/// <summary>As in Unity, an exception in a script is logged and the frame goes on.</summary>
		internal static void Guard(Action action)
		{
			try {
				action();
			} catch (Exception e) {
				Debug.LogError(e);
			}
		}

		internal static void ActivationChanged(GameObject go, bool was)
		{
			bool now = go.activeInHierarchy;
			if (now && !was) Activate(go);
			else if (was && !now) Deactivate(go);
		}

		/// <summary>Awake (once) then OnEnable, component by component.</summary>
		internal static void Wake(Behaviour b)
		{
			if (!b.awoken) {
				b.awoken = true;
				Send(b, "Awake");
			}
			if (b.enabled && !b.enableCalled && !b.destroyed && b.gameObject.activeInHierarchy) {
				b.enableCalled = true;
				Send(b, "OnEnable");
			}
		}

		internal static void Disable(Behaviour b)
		{
			if (!b.enableCalled) return;
			b.enableCalled = false;
			Send(b, "OnDisable");
		}

		/// <summary>The object became active in the hierarchy: wakes it, then its active children, depth first.</summary>
		private static void Activate(GameObject go)
		{
			foreach (Component c in go.components.ToArray()) {
				if (!go.activeInHierarchy) return;
				if (c is Behaviour b && !b.destroyed) Wake(b);
			}
			foreach (Transform child in go.transform.children.ToArray()) {
				if (child.parent == go.transform && child.gameObject.activeSelf && go.activeInHierarchy) Activate(child.gameObject);
			}
		}

		/// <summary>The object left the hierarchy's active part: OnDisable and its coroutines end, children too.</summary>
		private static void Deactivate(GameObject go)
		{
			foreach (Component c in go.components.ToArray()) {
				if (c is Behaviour b) Disable(b);
				if (c is MonoBehaviour m) m.StopAllCoroutines();
			}
			foreach (Transform child in go.transform.children.ToArray()) {
				if (child.gameObject.activeSelf) Deactivate(child.gameObject);
			}
		}

		/// <summary>OnDisable for all first, then OnDestroy for all, then the objects are gone.</summary>
		private static void DestroyNow(IEnumerable<Object> batch)
		{
			var gos = new List<GameObject>();
			foreach (Object o in batch) {
				if (o.destroyed) continue;
				if (o is GameObject go) gos.Add(go);
				else if (o is Component c && !(c is Transform)) {
					if (c is Behaviour b) Stop(b);
					Finish(c);
					c.gameObject.components.Remove(c);
				}
			}
			foreach (GameObject go in gos) {
				if (!go.destroyed && go.activeInHierarchy) Deactivate(go);
			}
			foreach (GameObject go in gos) Finish(go);
			foreach (GameObject go in gos) go.transform.Attach(null);
			objects.RemoveAll(go => go.destroyed);
		}

		private static void Stop(Behaviour b)
		{
			Disable(b);
			if (b is MonoBehaviour m) m.StopAllCoroutines();
		}

		private static void Finish(Component c)
		{
			if (c.destroyed) return;
			if (c is Behaviour b && b.awoken) Send(b, "OnDestroy");
			c.destroyed = true;
		}

		private static void Finish(GameObject go)
		{
			if (go.destroyed) return;
			foreach (Component c in go.components.ToArray()) Finish(c);
			foreach (Transform child in go.transform.children.ToArray()) Finish(child.gameObject);
			go.destroyed = true;
		}
	}
}
