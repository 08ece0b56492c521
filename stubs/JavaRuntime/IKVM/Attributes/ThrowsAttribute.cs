// Replacement for the Java runtime (IKVM + JDK): IKVM.Attributes.ThrowsAttribute, the checked exceptions a Java method declares.

using System;

namespace IKVM.Attributes
{
	[AttributeUsage(AttributeTargets.Constructor | AttributeTargets.Method, AllowMultiple = false)]
	public sealed class ThrowsAttribute : Attribute
	{
		private readonly string[] classes;
		private readonly Type[] types;

		public ThrowsAttribute(string[] classes)
		{
			this.classes = classes;
		}

		public ThrowsAttribute(Type[] types)
		{
			this.types = types;
		}

		public string[] Classes
		{
			get { return classes; }
		}

		public Type[] Types
		{
			get { return types; }
		}
	}
}
