using net.obteren.document;
using net.obteren.document.element;

namespace net.obteren.format.xlsx
{
	public partial class XlsxOutputBuilder
	{
		internal class ExcelChart : ExcelPict
		{
			public ExcelChart(ElementPict pict, int column, int row, PointInt cellOrig) : base(pict, column, row, cellOrig)
			{
			}
		}

		internal partial class ExcelPict : ExcelDrawingBase
		{
			/// <summary>The picture (or embedded object, or chart).</summary>
			internal ElementPict pict;
			/// <summary>The cell of the sheet where the picture starts.</summary>
			internal PointInt cellFrom;
			/// <summary>The cell of the template the picture came from.</summary>
			internal PointInt cellOrig;

			internal static ElementPict getPict(ExcelPict excelPict)
			{
				return excelPict.pict;
			}

			internal static PointInt getCellFrom(ExcelPict excelPict)
			{
				return excelPict.cellFrom;
			}

			public virtual string getOleObjectXml()
			{
				// The cast throws InvalidCastException when pict is not an ElementObject, so call
				// this only for embedded objects.
				return ((ElementObject) pict).getXmlObject();
			}

			public ExcelPict(ElementPict pict, int column, int row, PointInt cellOrig) : base()
			{
				this.pict = pict;
				cellFrom = new PointInt(column, row);
				// Copied rather than stored so later changes to the caller's point do not move
				// this drawing's original position.
				this.cellOrig = new PointInt(cellOrig);
			}
		}

		internal class ExcelPicture : ExcelPict
		{
			public ExcelPicture(ElementPict pict, int column, int row, PointInt cellOrig) : base(pict, column, row, cellOrig)
			{
			}
		}
	}
}
