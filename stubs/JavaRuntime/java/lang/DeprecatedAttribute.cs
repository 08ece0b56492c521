// Replacement for the Java runtime (IKVM + JDK): java.lang.Deprecated, the Java annotation as a .NET attribute.

namespace java.lang
{
	[global::System.AttributeUsage(global::System.AttributeTargets.All, AllowMultiple = false)]
	public sealed class DeprecatedAttribute : global::System.Attribute
	{
	}
}
