/*
 * Holds namespace URI constants for the DrawingML main schema, the Office 2008 diagram drawing
 * schema, VML and the WordprocessingML main schema; it has no behaviour beyond these values.
 */
using System;

namespace net.obteren.format.drawingml
{
	public class Namespace : java.lang.Object
	{
		public const string DRAWINGML_MAIN = "http://schemas.openxmlformats.org/drawingml/2006/main";

		public const string DRAWING_DIAGRAM = "http://schemas.microsoft.com/office/drawing/2008/diagram";

		public const string VML = "urn:schemas-microsoft-com:vml";

		public const string WORDPROCESSINGML_MAIN = "http://schemas.openxmlformats.org/wordprocessingml/2006/main";

		public Namespace()
		{
		}
	}
}
