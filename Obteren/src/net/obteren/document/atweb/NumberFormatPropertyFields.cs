/*
 * Holds one boxed Integer value, which is null until assigned rather than defaulting to zero.
 */
using System.Runtime.CompilerServices;
using IKVM.Attributes;
using java.lang;
using java.util;

namespace net.obteren.document.atweb
{
	public class NumberFormatPropertyFields : Object
	{
		public Integer value;

		[LineNumberTable(3)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public NumberFormatPropertyFields()
		{
		}
	}
}
