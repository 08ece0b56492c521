// Replacement for the Java runtime (IKVM + JDK): IKVM.Attributes.NonNestedInnerClassAttribute, links a Java inner class kept outside its outer class.

using System;

namespace IKVM.Attributes
{
	[AttributeUsage(AttributeTargets.Class | AttributeTargets.Struct | AttributeTargets.Interface | AttributeTargets.Enum, AllowMultiple = true)]
	public sealed class NonNestedInnerClassAttribute : Attribute
	{
		public NonNestedInnerClassAttribute(string className)
		{
		}
	}
}
