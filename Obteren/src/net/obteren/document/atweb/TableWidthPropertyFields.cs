/*
 * Holds a boxed Character type plus two boxed Integer fields, width and widthTwips; all are null
 * after construction.
 */
using System.Runtime.CompilerServices;
using IKVM.Attributes;
using java.lang;
using java.util;

namespace net.obteren.document.atweb
{
	public class TableWidthPropertyFields : Object
	{
		public Character type;

		public Integer width;

		public Integer widthTwips;

		[LineNumberTable(3)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public TableWidthPropertyFields()
		{
		}
	}
}
