// Replacement for the Java runtime (IKVM + JDK): IKVM.Attributes.SignatureAttribute, Java metadata kept on a converted type or member.

using System;

namespace IKVM.Attributes
{
	[AttributeUsage(AttributeTargets.All, AllowMultiple = false)]
	public sealed class SignatureAttribute : Attribute
	{
		private readonly string value;

		public SignatureAttribute(string value)
		{
			this.value = value;
		}

		public string Value
		{
			get { return value; }
		}
	}
}
