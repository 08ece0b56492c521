// Replacement for the Java runtime (IKVM + JDK): IKVM.Attributes.InnerClassAttribute, the Java name and modifiers of a nested class.

using System;

namespace IKVM.Attributes
{
	[AttributeUsage(AttributeTargets.Class | AttributeTargets.Struct | AttributeTargets.Interface | AttributeTargets.Enum | AttributeTargets.Delegate, AllowMultiple = false)]
	public sealed class InnerClassAttribute : Attribute
	{
		public InnerClassAttribute(string innerClassName, Modifiers modifiers)
		{
		}
	}
}
