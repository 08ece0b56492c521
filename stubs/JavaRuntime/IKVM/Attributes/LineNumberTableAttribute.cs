// Replacement for the Java runtime (IKVM + JDK): IKVM.Attributes.LineNumberTableAttribute, the Java line numbers of a converted method.

using System;

namespace IKVM.Attributes
{
	[AttributeUsage(AttributeTargets.Constructor | AttributeTargets.Method, AllowMultiple = false)]
	public sealed class LineNumberTableAttribute : Attribute
	{
		private readonly byte[] table;
		private readonly ushort lineNumber;

		public LineNumberTableAttribute(ushort lineNumber)
		{
			this.lineNumber = lineNumber;
		}

		public LineNumberTableAttribute(byte[] table)
		{
			this.table = table;
		}

		public ushort LineNumber
		{
			get { return lineNumber; }
		}

		public byte[] Table
		{
			get { return table; }
		}
	}
}
