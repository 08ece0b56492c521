// Replacement for the Java runtime (IKVM + JDK): java.lang.reflect.Method, handing on to System.Reflection.MethodInfo.

using System.Reflection;
using ikvm.@internal;

namespace java.lang.reflect
{
	public sealed class Method : AccessibleObject
	{
		private readonly MethodInfo method;

		internal Method(MethodInfo method)
		{
			this.method = method;
		}

		// Exceptions thrown by the method come wrapped in InvocationTargetException, as in Java.
		public object invoke(object obj, object[] args)
		{
			if (!method.IsStatic && obj == null)
			{
				throw new NullPointerException();
			}
			try
			{
				return box(method.Invoke(method.IsStatic ? null : obj, unbox(args ?? new object[0], method.GetParameters())));
			}
			catch (TargetInvocationException e)
			{
				throw new InvocationTargetException(e.InnerException);
			}
			catch (global::System.ArgumentException e)
			{
				throw new IllegalArgumentException(e.Message);
			}
		}

		public object invoke(object obj, object[] args, CallerID callerID)
		{
			return invoke(obj, args);
		}

		public override string toString()
		{
			return method.ToString();
		}
	}
}
