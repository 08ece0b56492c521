// Replacement for the Java runtime (IKVM + JDK): ikvm.internal.ClassLiteral<T>, the java.lang.Class of a type (T.class).

namespace ikvm.@internal
{
	public static class ClassLiteral<T>
	{
		private static readonly java.lang.Class value = typeof(T);

		public static java.lang.Class Value
		{
			get { return value; }
		}
	}
}
