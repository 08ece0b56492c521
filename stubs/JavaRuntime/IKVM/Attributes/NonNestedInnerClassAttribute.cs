// Replacement for the Java runtime (IKVM + JDK): IKVM.Attributes.NonNestedInnerClassAttribute, links a Java inner class kept outside its outer class.

using System;

namespace IKVM.Attributes
{
	[AttributeUsage(AttributeTargets.Class | AttributeTargets.Struct | AttributeTargets.Interface | AttributeTargets.Enum, AllowMultiple = true)]
	public sealed class NonNestedInnerClassAttribute : Attribute
	{
		private readonly string className;

		public NonNestedInnerClassAttribute(string className)
		{
			this.className = className;
		}

		public string ClassName
		{
			get { return className; }
		}
	}
}
