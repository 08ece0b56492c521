/*
 * Combines a ColorProperty color with a boxed Integer type and a string val; all three start null.
 */
using System.Runtime.CompilerServices;
using IKVM.Attributes;
using java.lang;
using java.util;

namespace net.obteren.document.atweb
{
	public class UnderlinePropertyFields : Object
	{
		public ColorProperty color;

		public Integer type;

		public string val;

		[LineNumberTable(3)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public UnderlinePropertyFields()
		{
		}
	}
}
