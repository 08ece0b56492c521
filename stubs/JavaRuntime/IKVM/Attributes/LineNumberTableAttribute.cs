// Replacement for the Java runtime (IKVM + JDK): IKVM.Attributes.LineNumberTableAttribute, the Java line numbers of a converted method.

using System;

namespace IKVM.Attributes
{
	[AttributeUsage(AttributeTargets.Constructor | AttributeTargets.Method, AllowMultiple = false)]
	public sealed class LineNumberTableAttribute : Attribute
	{
		public LineNumberTableAttribute(ushort lineNumber)
		{
		}

		public LineNumberTableAttribute(byte[] table)
		{
		}
	}
}
