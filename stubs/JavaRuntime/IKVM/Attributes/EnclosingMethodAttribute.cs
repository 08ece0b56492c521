// Replacement for the Java runtime (IKVM + JDK): IKVM.Attributes.EnclosingMethodAttribute, the method a Java local or anonymous class sits in.

using System;

namespace IKVM.Attributes
{
	[AttributeUsage(AttributeTargets.Class | AttributeTargets.Struct | AttributeTargets.Interface | AttributeTargets.Enum, AllowMultiple = false)]
	public sealed class EnclosingMethodAttribute : Attribute
	{
		public EnclosingMethodAttribute(string className, string methodName, string methodSignature)
		{
		}
	}
}
