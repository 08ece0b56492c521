// Replacement for the Java runtime (IKVM + JDK): java.lang.Enum, the base of the converted Java enums.

using System.Reflection;
using System.Runtime.Serialization;

namespace java.lang
{
	/// <summary>
	/// Base of the converted enums; unlike Java's Enum it has no getDeclaringClass, and valueOf
	/// searches the class's static fields for the name.
	/// </summary>
	[global::System.Serializable]
	public abstract class Enum : Object, Comparable, java.io.Serializable.__Interface
	{
		private readonly string enumName;
		private readonly int enumOrdinal;

		protected Enum(string name, int ordinal)
		{
			this.enumName = name;
			this.enumOrdinal = ordinal;
		}

		public string name()
		{
			return enumName;
		}

		public int ordinal()
		{
			return enumOrdinal;
		}

		public override string toString()
		{
			return enumName;
		}

		public sealed override bool equals(object other)
		{
			return ReferenceEquals(this, other);
		}

		public sealed override int hashCode()
		{
			return base.hashCode();
		}

		public int compareTo(object o)
		{
			Enum other = (Enum)o;
			if (GetType() != other.GetType() && GetType().BaseType != other.GetType().BaseType)
			{
				throw new ClassCastException();
			}
			return enumOrdinal - other.enumOrdinal;
		}

		int global::System.IComparable.CompareTo(object o)
		{
			return compareTo(o);
		}

		// The constant of an enum class by name: a public static field of the class holding it.
		public static Enum valueOf(Class enumType, string name)
		{
			if (name == null)
			{
				throw new NullPointerException("Name is null");
			}
			global::System.Type type = enumType;
			foreach (FieldInfo field in type.GetFields(BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Static))
			{
				if (type.IsAssignableFrom(field.FieldType) && field.GetValue(null) is Enum constant && constant.enumName == name)
				{
					return constant;
				}
			}
			throw new IllegalArgumentException("No enum constant " + enumType.getName().Replace('$', '.') + "." + name);
		}
	}
}
