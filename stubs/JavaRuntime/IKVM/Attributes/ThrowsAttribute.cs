// Replacement for the Java runtime (IKVM + JDK): IKVM.Attributes.ThrowsAttribute, the checked exceptions a Java method declares.

using System;

namespace IKVM.Attributes
{
	[AttributeUsage(AttributeTargets.Constructor | AttributeTargets.Method, AllowMultiple = false)]
	public sealed class ThrowsAttribute : Attribute
	{
		public ThrowsAttribute(params string[] classes)
		{
		}

		public ThrowsAttribute(Type[] types)
		{
		}
	}
}
