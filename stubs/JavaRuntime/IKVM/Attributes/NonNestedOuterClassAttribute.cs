// Replacement for the Java runtime (IKVM + JDK): IKVM.Attributes.NonNestedOuterClassAttribute, links a Java inner class kept outside its outer class.

using System;

namespace IKVM.Attributes
{
	[AttributeUsage(AttributeTargets.Class | AttributeTargets.Struct | AttributeTargets.Interface | AttributeTargets.Enum, AllowMultiple = true)]
	public sealed class NonNestedOuterClassAttribute : Attribute
	{
		public NonNestedOuterClassAttribute(string className)
		{
		}
	}
}
