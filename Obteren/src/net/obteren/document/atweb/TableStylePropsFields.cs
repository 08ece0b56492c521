/*
 * Holds the Boolean flags firstCol, firstRow, lastCol, lastRow, dontRowBand, dontColBand, rtl,
 * bandHorz and bandVert, two PointInt references startp and endp, and a tblStyleId string. Every
 * field is a reference type, so each one starts null.
 */
using System.Runtime.CompilerServices;
using IKVM.Attributes;
using java.lang;
using java.util;

namespace net.obteren.document.atweb
{
	public class TableStylePropsFields : Object
	{
		public Boolean firstCol;

		public Boolean firstRow;

		public Boolean lastCol;

		public Boolean lastRow;

		public Boolean dontRowBand;

		public Boolean dontColBand;

		public Boolean rtl;

		public PointInt startp;

		public PointInt endp;

		public Boolean bandHorz;

		public Boolean bandVert;

		public string tblStyleId;

		[LineNumberTable(3)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public TableStylePropsFields()
		{
		}
	}
}
