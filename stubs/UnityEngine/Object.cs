// Stand-in for Unity: the base object with cloning, deferred destroy and lookup, and ScriptableObject.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
	public class Object
	{
		internal bool destroyed;
		private string mName;

		/// <summary>A component shares its GameObject's name.</summary>
		public string name
		{
			get { return this is Component c ? c.gameObject.name : mName; }
			set { if (this is Component c) c.gameObject.name = value; else mName = value; }
		}

		private static bool IsNull(Object o) { return ReferenceEquals(o, null) || o.destroyed; }

		public static bool operator ==(Object a, Object b) { return IsNull(a) ? IsNull(b) : ReferenceEquals(a, b); }
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public static implicit operator bool(Object o) { return !IsNull(o); }
		public override bool Equals(object other) { return other is Object o ? this == o : other == null && IsNull(this); }
		public override int GetHashCode() { return RuntimeHelpers.GetHashCode(this); }
		public override string ToString() { return name + " (" + GetType().FullName + ")"; }

		/// <summary>Destroys the GameObject or component at the end of the frame.</summary>
		public static void Destroy(Object obj)
		{
			if (obj) Engine.pendingDestroy.Add(obj);
		}

		/// <summary>First live component (or GameObject) of type T on an object active in the hierarchy.</summary>
		public static T FindObjectOfType<T>() where T : Object
		{
			foreach (GameObject go in Engine.objects) {
				if (!go.activeInHierarchy) continue;
				if (go is T found) return found;
				foreach (Component c in go.components) {
					if (c is T t) return t;
				}
			}
			return null;
		}

		/// <summary>Clones a GameObject hierarchy (or the one a component sits on, returning the matching component).</summary>
		public static T Instantiate<T>(T original) where T : Object
		{
			// Only GameObjects and components can be cloned: any other Object, such as a Material
			// or ScriptableObject, fails this cast, whereas Unity clones it.
			GameObject source = original as GameObject ?? ((Component)(object)original).gameObject;
			var map = new Dictionary<Object, Object>();
			GameObject clone = CloneTree(source, null, map);
			clone.name = source.name + "(Clone)";
			foreach (var pair in map) {
				if (pair.Key is Component c) CopyFields(c, pair.Value, map);
			}
			if (source.activeSelf) clone.SetActive(true);
			return (T)map[original];
		}

		private static GameObject CloneTree(GameObject source, Transform parent, Dictionary<Object, Object> map)
		{
			var go = new GameObject(source.name);
			go.activeSelf = parent != null && source.activeSelf;
			if (parent != null) go.transform.Attach(parent);
			map[source] = go;
			map[source.transform] = go.transform;
			foreach (Component c in source.components) {
				if (c is Transform) continue;
				var copy = (Component)Activator.CreateInstance(c.GetType(), true);
				copy.gameObject = go;
				go.components.Add(copy);
				Engine.Register(copy);
				map[c] = copy;
			}
			foreach (Transform child in source.transform.children) CloneTree(child.gameObject, go.transform, map);
			return go;
		}

		private static readonly Dictionary<Type, List<FieldInfo>> sFields = new Dictionary<Type, List<FieldInfo>>();

		/// <summary>The fields Unity serializes: public or [SerializeField], base classes included.</summary>
		private static List<FieldInfo> SerializedFields(Type type)
		{
			List<FieldInfo> list;
			if (sFields.TryGetValue(type, out list)) return list;
			list = new List<FieldInfo>();
			for (Type t = type; t != null && t != typeof(object); t = t.BaseType) {
				foreach (FieldInfo f in t.GetFields(BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)) {
					if (f.IsInitOnly || f.IsNotSerialized || !(f.IsPublic || f.IsDefined(typeof(SerializeField))) || !Copyable(f.FieldType)) continue;
					list.Add(f);
				}
			}
			return sFields[type] = list;
		}

		/// <summary>Delegates and events keep the clone's own value; other plain classes only when [Serializable].</summary>
		private static bool Copyable(Type t)
		{
			if (typeof(Delegate).IsAssignableFrom(t)) return false;
			for (Type b = t; b != null; b = b.BaseType) {
				if (b.Namespace == "UnityEngine.Events") return false;
			}
			if (t.IsArray) return Copyable(t.GetElementType());
			if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) return Copyable(t.GetGenericArguments()[0]);
			return t.IsValueType || t == typeof(string) || typeof(Object).IsAssignableFrom(t) || (t.IsSerializable && !t.IsAbstract && !t.IsInterface);
		}

		private static void CopyFields(object from, object to, Dictionary<Object, Object> map)
		{
			foreach (FieldInfo f in SerializedFields(from.GetType())) f.SetValue(to, CopyValue(f.GetValue(from), map));
		}

		private static object CopyValue(object value, Dictionary<Object, Object> map)
		{
			if (value == null || value is string || value.GetType().IsValueType) return value;
			if (value is Object o) {
				Object mapped;
				return map.TryGetValue(o, out mapped) ? mapped : o;
			}
			if (value is Array a) {
				var copy = Array.CreateInstance(a.GetType().GetElementType(), a.Length);
				for (int i = 0; i < a.Length; i++) copy.SetValue(CopyValue(a.GetValue(i), map), i);
				return copy;
			}
			if (value is IList list) {
				var copy = (IList)Activator.CreateInstance(value.GetType());
				foreach (object item in list) copy.Add(CopyValue(item, map));
				return copy;
			}
			Type type = value.GetType();
			object plain = type.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, Type.EmptyTypes) != null
				? Activator.CreateInstance(type, true) : RuntimeHelpers.GetUninitializedObject(type);
			CopyFields(value, plain, map);
			return plain;
		}
	}

	public class ScriptableObject : Object
	{
		public static T CreateInstance<T>() where T : ScriptableObject
		{
			// Only the constructor runs: Unity would also call the new instance's Awake and
			// OnEnable, which this stub never calls.
			return (T)Activator.CreateInstance(typeof(T), true);
		}
	}
}
