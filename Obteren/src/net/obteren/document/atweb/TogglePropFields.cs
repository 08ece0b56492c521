/*
 * Holds one boxed Integer state, which stays null until assigned rather than defaulting to zero.
 */
using System.Runtime.CompilerServices;
using IKVM.Attributes;
using java.lang;
using java.util;

namespace net.obteren.document.atweb
{
	public class TogglePropFields : Object
	{
		public Integer state;

		[LineNumberTable(3)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public TogglePropFields()
		{
		}
	}
}
