// Replacement for the Java runtime (IKVM + JDK): java.lang.Object, handing on to the .NET Framework.

using System.Runtime.CompilerServices;

namespace java.lang
{
	[global::System.Serializable]
	public class Object
	{
		public Object()
		{
		}

		public virtual string toString()
		{
			return getClass().getName() + "@" + Integer.toHexString(hashCode());
		}

		public virtual bool equals(object obj)
		{
			return ReferenceEquals(this, obj);
		}

		public virtual int hashCode()
		{
			return RuntimeHelpers.GetHashCode(this);
		}

		public Class getClass()
		{
			return Class.of(GetType());
		}

		protected virtual object clone()
		{
			if (!(this is Cloneable.__Interface))
			{
				throw new CloneNotSupportedException(getClass().getName());
			}
			return MemberwiseClone();
		}

		public override string ToString()
		{
			return toString();
		}

		public override bool Equals(object obj)
		{
			return equals(obj);
		}

		public override int GetHashCode()
		{
			return hashCode();
		}

		// The Java view of any object, whether a converted Java class, a string or a .NET object.
		public static string instancehelper_toString(object obj)
		{
			if (obj is string s)
			{
				return s;
			}
			if (obj is Object o)
			{
				return o.toString();
			}
			if (obj is Throwable t)
			{
				return t.toString();
			}
			switch (obj)
			{
				case global::System.Exception e:
					return Throwable.instancehelper_toString(e);
				case bool b:
					return b ? "true" : "false";
				case double d:
					return Double.toString(d);
				case float f:
					return Float.toString(f);
			}
			return obj.ToString();
		}

		public static bool instancehelper_equals(object obj, object other)
		{
			if (obj is Object o)
			{
				return o.equals(other);
			}
			return obj.Equals(other);
		}

		public static int instancehelper_hashCode(object obj)
		{
			if (obj is string s)
			{
				return String.instancehelper_hashCode(s);
			}
			if (obj is Object o)
			{
				return o.hashCode();
			}
			if (obj is global::System.Exception)
			{
				return RuntimeHelpers.GetHashCode(obj);
			}
			return obj.GetHashCode();
		}

		public static Class instancehelper_getClass(object obj)
		{
			return Class.of(obj.GetType());
		}
	}
}
