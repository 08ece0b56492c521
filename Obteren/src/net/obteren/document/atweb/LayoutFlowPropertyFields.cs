/*
 * Wraps a single boxed Byte value, which stays null until something assigns it rather than
 * defaulting to zero.
 */
using System.Runtime.CompilerServices;
using IKVM.Attributes;
using java.lang;
using java.util;

namespace net.obteren.document.atweb
{
	public class LayoutFlowPropertyFields : Object
	{
		public Byte value;

		[LineNumberTable(3)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public LayoutFlowPropertyFields()
		{
		}
	}
}
