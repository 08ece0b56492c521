// Replacement for the Java runtime (IKVM + JDK): IKVM.Attributes.DynamicAnnotationAttribute, a Java annotation kept as its encoded values.

using System;

namespace IKVM.Attributes
{
	[AttributeUsage(AttributeTargets.All, AllowMultiple = true)]
	public sealed class DynamicAnnotationAttribute : Attribute
	{
		public DynamicAnnotationAttribute(object[] definition)
		{
		}
	}
}
