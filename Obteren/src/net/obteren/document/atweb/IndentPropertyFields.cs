/*
 * Stores four boxed Integer values, left, right, firstLine and hanging, each null until set, so an
 * unset value differs from zero.
 */
using System.Runtime.CompilerServices;
using IKVM.Attributes;
using java.lang;
using java.util;

namespace net.obteren.document.atweb
{
	public class IndentPropertyFields : Object
	{
		public Integer left;

		public Integer right;

		public Integer firstLine;

		public Integer hanging;

		[LineNumberTable(3)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public IndentPropertyFields()
		{
		}
	}
}
