// Replacement for the Java runtime (IKVM + JDK): IKVM.Attributes.SourceFileAttribute, Java metadata kept on a converted type or member.

using System;

namespace IKVM.Attributes
{
	[AttributeUsage(AttributeTargets.All, AllowMultiple = false)]
	public sealed class SourceFileAttribute : Attribute
	{
		public SourceFileAttribute(string value)
		{
		}
	}
}
