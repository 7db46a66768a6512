// Stand-in for the engine's inspector and component attributes (no behaviour except RequireComponent and SerializeField).
using System;

namespace UnityEngine
{
	[AttributeUsage (AttributeTargets.Field, AllowMultiple = true)]
	public class PropertyAttribute : Attribute
	{
	}

	public class HeaderAttribute : PropertyAttribute
	{
		public HeaderAttribute (string header) { }
	}

	public class SpaceAttribute : PropertyAttribute
	{
		public SpaceAttribute (float height) { }
	}

	public class RangeAttribute : PropertyAttribute
	{
		public RangeAttribute (float min, float max) { }
	}

	[AttributeUsage (AttributeTargets.Field)]
	public sealed class HideInInspector : Attribute
	{
	}

	// A private field the engine serializes (Instantiate copies it).
	[AttributeUsage (AttributeTargets.Field)]
	public sealed class SerializeField : Attribute
	{
	}

	// AddComponent adds the required components first when missing.
	[AttributeUsage (AttributeTargets.Class, AllowMultiple = true, Inherited = true)]
	public sealed class RequireComponent : Attribute
	{
		public Type m_Type0;

		public RequireComponent (Type requiredComponent) { m_Type0 = requiredComponent; }
	}
}
