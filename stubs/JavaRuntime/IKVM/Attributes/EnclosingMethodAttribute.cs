// Replacement for the Java runtime (IKVM + JDK): IKVM.Attributes.EnclosingMethodAttribute, the method a Java local or anonymous class sits in.

using System;

namespace IKVM.Attributes
{
	[AttributeUsage(AttributeTargets.Class | AttributeTargets.Struct | AttributeTargets.Interface | AttributeTargets.Enum, AllowMultiple = false)]
	public sealed class EnclosingMethodAttribute : Attribute
	{
		private readonly string className;
		private readonly string methodName;
		private readonly string methodSignature;

		public EnclosingMethodAttribute(string className, string methodName, string methodSignature)
		{
			this.className = className;
			this.methodName = methodName;
			this.methodSignature = methodSignature;
		}

		public string ClassName
		{
			get { return className; }
		}

		public string MethodName
		{
			get { return methodName; }
		}

		public string MethodSignature
		{
			get { return methodSignature; }
		}
	}
}
