/*
 * Pairs a boxed Integer position with two boxed Character fields, tabStop and leader, all null
 * after construction.
 */
using System.Runtime.CompilerServices;
using IKVM.Attributes;
using java.lang;
using java.util;

namespace net.obteren.document.atweb
{
	public class TabAttributesFields : Object
	{
		public Integer position;

		public Character tabStop;

		public Character leader;

		[LineNumberTable(3)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public TabAttributesFields()
		{
		}
	}
}
