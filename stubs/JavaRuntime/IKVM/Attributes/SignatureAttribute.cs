// Replacement for the Java runtime (IKVM + JDK): IKVM.Attributes.SignatureAttribute, Java metadata kept on a converted type or member.

using System;

namespace IKVM.Attributes
{
	[AttributeUsage(AttributeTargets.All, AllowMultiple = false)]
	public sealed class SignatureAttribute : Attribute
	{
		public SignatureAttribute(string value)
		{
		}
	}
}
