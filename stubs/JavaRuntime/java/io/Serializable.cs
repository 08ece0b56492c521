// Replacement for the Java runtime (IKVM + JDK): java.io.Serializable, the IKVM ghost marker interface (owned with java.lang).

namespace java.io
{
	// A ghost: a struct holding the object, so that strings, arrays and .NET serializable values are Serializable.
	public struct Serializable
	{
		// The object held (its name is the one the converted code sets).
		public object __n419d09ce27d40ccf8a2fb2a7;

		public interface __Interface
		{
		}

		public static Serializable Cast(object obj)
		{
			if (obj != null && !IsInstance(obj))
			{
				throw new java.lang.ClassCastException(obj.GetType().FullName + " cannot be cast to java.io.Serializable");
			}
			Serializable serializable;
			serializable.__n419d09ce27d40ccf8a2fb2a7 = obj;
			return serializable;
		}

		public static bool IsInstance(object obj)
		{
			return obj is __Interface || obj is string || obj is System.Array || obj is System.Exception
				|| (obj != null && obj.GetType().IsSerializable);
		}

		public override string ToString()
		{
			return __n419d09ce27d40ccf8a2fb2a7 == null ? "null" : java.lang.Object.instancehelper_toString(__n419d09ce27d40ccf8a2fb2a7);
		}
	}
}
