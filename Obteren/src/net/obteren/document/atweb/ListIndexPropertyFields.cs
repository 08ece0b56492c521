/*
 * Pairs a boxed Integer index with a Boolean off flag; the constructor sets neither of them.
 */
using System.Runtime.CompilerServices;
using IKVM.Attributes;
using java.lang;
using java.util;

namespace net.obteren.document.atweb
{
	public class ListIndexPropertyFields : Object
	{
		public Integer index;

		public Boolean off;

		[LineNumberTable(3)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public ListIndexPropertyFields()
		{
		}
	}
}
