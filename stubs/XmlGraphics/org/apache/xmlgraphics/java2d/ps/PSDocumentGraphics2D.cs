// Replacement for Apache XML Graphics Commons (org.apache.xmlgraphics.java2d.ps.PSDocumentGraphics2D): a
// PostScript document of one or more pages, each of its own size (setpagedevice).

namespace org.apache.xmlgraphics.java2d.ps
{
	public class PSDocumentGraphics2D : AbstractPSDocumentGraphics2D
	{
		/// <summary>A document written to the stream, its first page width x height points.</summary>
		public PSDocumentGraphics2D(bool textAsShapes, java.io.OutputStream stream, int width, int height)
			: base(textAsShapes)
		{
			setupDocument(stream, width, height);
		}

		/// <summary>A graphics drawing on the same document.</summary>
		public PSDocumentGraphics2D(PSDocumentGraphics2D g)
			: base(g)
		{
		}

		protected internal override string getHeaderLine()
		{
			return "%!PS-Adobe-3.0";
		}
	}
}
