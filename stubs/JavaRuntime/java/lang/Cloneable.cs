// Replacement for the Java runtime (IKVM + JDK): java.lang.Cloneable, the IKVM ghost marker interface (arrays are cloneable too).

namespace java.lang
{
	public struct Cloneable
	{
		public object __ref;

		public interface __Interface
		{
		}

		public static Cloneable Cast(object obj)
		{
			if (obj != null && !IsInstance(obj))
			{
				throw new ClassCastException(obj.GetType().FullName + " cannot be cast to java.lang.Cloneable");
			}
			Cloneable cloneable;
			cloneable.__ref = obj;
			return cloneable;
		}

		public static bool IsInstance(object obj)
		{
			return obj is __Interface || obj is global::System.Array;
		}

		public object ToObject()
		{
			return __ref;
		}
	}
}
