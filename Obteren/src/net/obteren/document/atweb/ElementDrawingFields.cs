/*
 * Drawing element data: the drawing XML string, raw lists of drawing files and media, left and top
 * integers, and theme XML.
 */
using java.lang;

namespace net.obteren.document.atweb
{
	public class ElementDrawingFields : ElementFields
	{
		public string xmlDrawing;
		public java.util.List drawingFiles;
		public java.util.List media;
		public Integer left;
		public Integer top;
		public string themeXml;
	}
}
