/*
 * Adds XML strings, a populated flag and reference maps; its chartRelsPart hides the base field of
 * the same name.
 */
using java.lang;
using java.util;

namespace net.obteren.document.atweb
{
	public class ElementChartFields : ElementChartBaseFields
	{
		public string xmlDocument;
		public string xmlChart;
		public Boolean populated;
		public HashMap referencedFiles;
		public HashMap referencedPics;
		public Integer referencedDrawing;
		public string chartRelsPart;
	}
}
