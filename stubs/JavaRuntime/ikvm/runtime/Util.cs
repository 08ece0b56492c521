// Replacement for the Java runtime (IKVM + JDK): ikvm.runtime.Util, between .NET types and java.lang.Class.

namespace ikvm.runtime
{
	/// <summary>
	/// Turns .NET types and objects into java.lang.Class values through the conversion from
	/// System.Type, and maps exceptions through ByteCodeHelper.
	/// </summary>
	public static class Util
	{
		public static java.lang.Class getClassFromTypeHandle(System.RuntimeTypeHandle handle)
		{
			return System.Type.GetTypeFromHandle(handle);
		}

		public static java.lang.Class getClassFromObject(object o)
		{
			return o == null ? null : java.lang.Object.instancehelper_getClass(o);
		}

		public static java.lang.Class getFriendlyClassFromType(System.Type type)
		{
			return type;
		}

		public static System.Exception mapException(System.Exception x)
		{
			return IKVM.Runtime.ByteCodeHelper.MapException<System.Exception>(x, IKVM.Runtime.ByteCodeHelper.MapFlags.None);
		}
	}
}
