// Replacement for the Java runtime (IKVM + JDK): java.lang.reflect.Constructor, handing on to System.Reflection.ConstructorInfo.

using System.Reflection;
using ikvm.@internal;

namespace java.lang.reflect
{
	public sealed class Constructor : AccessibleObject
	{
		private readonly ConstructorInfo constructor;

		internal Constructor(ConstructorInfo constructor)
		{
			this.constructor = constructor;
		}

		public object newInstance(object[] initargs)
		{
			try
			{
				// A wrongly typed argument gives .NET's ArgumentException here, not Java's
				// IllegalArgumentException.
				return constructor.Invoke(unbox(initargs ?? new object[0], constructor.GetParameters()));
			}
			catch (TargetInvocationException e)
			{
				throw new InvocationTargetException(e.InnerException);
			}
		}

		public object newInstance(object[] initargs, CallerID callerID)
		{
			return newInstance(initargs);
		}

		public override string toString()
		{
			return constructor.ToString();
		}
	}
}
