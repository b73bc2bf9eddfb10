// Stands in for the Unity engine: the script attributes.
using System;

namespace UnityEngine
{
	[AttributeUsage(AttributeTargets.Field, Inherited = true, AllowMultiple = false)]
	public sealed class HideInInspector : Attribute
	{
	}

	[AttributeUsage(AttributeTargets.Field, Inherited = true, AllowMultiple = false)]
	public sealed class SerializeField : Attribute
	{
	}

	[AttributeUsage(AttributeTargets.Class, AllowMultiple = false)]
	public sealed class AddComponentMenu : Attribute
	{
		/// <summary>
		/// Both constructors ignore their arguments, which Unity uses to place the script in the
		/// Add Component menu.
		/// </summary>
		public AddComponentMenu(string menuName) { }
		public AddComponentMenu(string menuName, int order) { }
	}

	[AttributeUsage(AttributeTargets.Class, AllowMultiple = false)]
	public sealed class ExecuteInEditMode : Attribute
	{
	}

	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	public sealed class RequireComponent : Attribute
	{
		internal Type m_Type0;
		internal Type m_Type1;
		internal Type m_Type2;

		public RequireComponent(Type requiredComponent) { m_Type0 = requiredComponent; }
		public RequireComponent(Type requiredComponent, Type requiredComponent2) { m_Type0 = requiredComponent; m_Type1 = requiredComponent2; }
		public RequireComponent(Type requiredComponent, Type requiredComponent2, Type requiredComponent3) { m_Type0 = requiredComponent; m_Type1 = requiredComponent2; m_Type2 = requiredComponent3; }
	}

	[AttributeUsage(AttributeTargets.Field, Inherited = true, AllowMultiple = true)]
	public sealed class SpaceAttribute : Attribute
	{
		public readonly float height;
		public SpaceAttribute() { height = 8f; }
		public SpaceAttribute(float height) { this.height = height; }
	}
}
