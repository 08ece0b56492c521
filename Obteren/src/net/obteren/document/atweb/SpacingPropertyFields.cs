/*
 * Holds four boxed Integer values, before, line, lineRule and after; an unset entry stays null
 * rather than zero.
 */
using System.Runtime.CompilerServices;
using IKVM.Attributes;
using java.lang;
using java.util;

namespace net.obteren.document.atweb
{
	public class SpacingPropertyFields : Object
	{
		public Integer before;

		public Integer line;

		public Integer lineRule;

		public Integer after;

		[LineNumberTable(3)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public SpacingPropertyFields()
		{
		}
	}
}
