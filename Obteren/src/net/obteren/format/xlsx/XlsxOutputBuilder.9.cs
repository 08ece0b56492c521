/*
 * Wrappers that place a document picture in an xlsx sheet. ExcelPict stores the element, its
 * anchor cell as (column, row) and an origin point, and ExcelPicture and ExcelChart reuse that
 * constructor unchanged.
 */
using net.obteren.document;
using net.obteren.document.element;

namespace net.obteren.format.xlsx {
	public partial class XlsxOutputBuilder : OpenXmlOutputBuilder {

		internal class ExcelChart : ExcelPict {

			public ExcelChart(ElementPict pict, int column, int row, PointInt cellOrig) : base(pict, column, row, cellOrig) {
			}
		}

		internal partial class ExcelPict : ExcelDrawingBase {

			public virtual string getOleObjectXml() {
				// Casts pict to ElementObject, so it only suits pictures that are objects.
				return ((ElementObject)pict).getXmlObject();
			}

			public ExcelPict(ElementPict pict, int column, int row, PointInt cellOrig) {
				this.pict = pict;
				cellFrom = new PointInt(column, row);
				this.cellOrig = new PointInt(cellOrig);
			}
		}

		internal class ExcelPicture : ExcelPict {

			public ExcelPicture(ElementPict pict, int column, int row, PointInt cellOrig) : base(pict, column, row, cellOrig) {
			}
		}
	}
}
