/*
 * Holds a Map styleElements, a ParaStyle with its styleId, and thirteen TableStyle slots: four
 * band slots, firstCol, firstRow, lastCol and lastRow, neCell, nwCell, seCell, swCell and
 * wholeTable. It also holds boxed horzBandSize and vertBandSize and boxed x and y, all null
 * initially.
 */
using System.Runtime.CompilerServices;
using IKVM.Attributes;
using java.lang;
using java.util;

namespace net.obteren.document.atweb
{
	public class TableStylesFields : Object
	{
		public Map styleElements;

		public ParaStyle style;

		public string styleId;

		public TableStyle band1Horz;

		public TableStyle band1Vert;

		public TableStyle band2Horz;

		public TableStyle band2Vert;

		public TableStyle firstCol;

		public TableStyle firstRow;

		public TableStyle lastCol;

		public TableStyle lastRow;

		public TableStyle neCell;

		public TableStyle nwCell;

		public TableStyle seCell;

		public TableStyle swCell;

		public TableStyle wholeTable;

		public Integer horzBandSize;

		public Integer vertBandSize;

		public Integer x;

		public Integer y;

		[LineNumberTable(3)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public TableStylesFields()
		{
		}
	}
}
