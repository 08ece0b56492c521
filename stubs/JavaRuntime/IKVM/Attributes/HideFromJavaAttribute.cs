// Replacement for the Java runtime (IKVM + JDK): IKVM.Attributes.HideFromJavaAttribute, marks members that only .NET sees.

using System;

namespace IKVM.Attributes
{
	[AttributeUsage(AttributeTargets.All, AllowMultiple = false)]
	public sealed class HideFromJavaAttribute : Attribute
	{
		public HideFromJavaAttribute()
		{
		}

		public HideFromJavaAttribute(HideFromJavaFlags flags)
		{
		}
	}
}
