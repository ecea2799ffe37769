// Stand-in for Unity: the script attributes and SendMessageOptions.
using System;

namespace UnityEngine
{
	[AttributeUsage(AttributeTargets.Field)]
	public class SerializeField : Attribute { }

	[AttributeUsage(AttributeTargets.Field)]
	public class HideInInspector : Attribute { }

	[AttributeUsage(AttributeTargets.Class)]
	public class ExecuteInEditMode : Attribute { }

	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true, Inherited = true)]
	public class RequireComponent : Attribute
	{
		public readonly Type[] types;

		public RequireComponent(Type type0, Type type1 = null, Type type2 = null)
		{
			types = new[] { type0, type1, type2 };
		}
	}

	/// <summary>
	/// Unity's attribute also has an order property; this stub has only fileName and menuName.
	/// </summary>
	[AttributeUsage(AttributeTargets.Class)]
	public class CreateAssetMenuAttribute : Attribute
	{
		public string fileName { get; set; }
		public string menuName { get; set; }
	}

	public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }
}
