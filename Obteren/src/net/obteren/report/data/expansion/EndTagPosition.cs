/*
 * Holds an EndForEachTag together with the row and column index where it was found, so the tag and
 * its position can be passed around as one value; the constructor only stores the three fields.
 */
using System;
using System.Runtime.CompilerServices;
using IKVM.Attributes;
using java.lang;

namespace net.obteren.report.data.expansion
{
	[SourceFile("TableForEachExpansionHandler.java")]
	internal partial class EndTagPosition : java.lang.Object
	{
		internal net.obteren.tags.EndForEachTag endTag;

		internal int row;

		internal int col;

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159, 184, 104, 103, 103, 103
		})]
		public EndTagPosition(net.obteren.tags.EndForEachTag endTag, int row, int col)
		{
			this.endTag = endTag;
			this.row = row;
			this.col = col;
		}
	}
}
