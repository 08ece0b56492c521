// Replacement for the Java runtime (IKVM + JDK): IKVM.Attributes.SourceFileAttribute, Java metadata kept on a converted type or member.

using System;

namespace IKVM.Attributes
{
	[AttributeUsage(AttributeTargets.All, AllowMultiple = false)]
	public sealed class SourceFileAttribute : Attribute
	{
		private readonly string value;

		public SourceFileAttribute(string value)
		{
			this.value = value;
		}

		public string Value
		{
			get { return value; }
		}
	}
}
