/*
 * Page output builder for Graphics2D rendering that hands the document, process and page writer to
 * its base, throwing UnsupportedOperationException on Android, where java.awt is unavailable; its
 * static init hook is empty.
 */
namespace net.obteren.format.graphics2D
{
	public class Graphics2DOutputBuilder : PageOutputBuilder
	{
		// Class initialisation (the IKVM static-init hook callers trigger).
		[IKVM.Attributes.Modifiers(IKVM.Attributes.Modifiers.Public | IKVM.Attributes.Modifiers.Static)]
		public static void __clinit()
		{
		}

		public Graphics2DOutputBuilder(net.obteren.document.Document wrDoc, net.obteren.xmlreport.ProcessGraphics2D process, Graphics2DPageWriter pageWriter) : base(wrDoc, process, pageWriter)
		{
			if (net.obteren.env.SystemWrapper.isAndroid())
			{
				throw new global::java.lang.UnsupportedOperationException("Graphics2D output is not supported on Android (no java.awt.* support)");
			}
		}
	}
}
