/*
 * Renders a drawing element to image bytes. When the drawing has a diagram-drawing part, its theme
 * is parsed into a static field and that part's XML is rendered. Otherwise the element's own
 * drawing XML is rendered as a Picture, and the shape's position is copied back onto the element.
 * The static theme is read by getTheme and is replaced only on the diagram path, so it keeps the
 * value from the last diagram render. Helpers convert EMU to pixels and read a configured drawing
 * DPI.
 */
using System;
using IKVM.Attributes;
using net.obteren.env.xml;

namespace net.obteren.format.drawingml
{
	public class DrawingMLGraphics : java.lang.Object
	{
		/// <summary>
		/// Shared by all callers; holds the theme from the most recent diagram render until the
		/// next one overwrites it.
		/// </summary>
		private static net.obteren.format.drawingml.Theme theme;

		public DrawingMLGraphics()
		{
		}

		[ThrowsAttribute(new string[] { "java.io.IOException", "net.obteren.env.xml.TinyException" })]
		public static byte[] render(net.obteren.document.element.drawing.ElementDrawing elemDrawing, net.obteren.document.DocHeader docHeader)
		{
			if (net.obteren.env.SystemWrapper.isAndroid())
			{
				net.obteren.env.TRAP.trap();
				return null;
			}

			net.obteren.document.element.drawing.ElementDrawing.DrawingFile file = DrawingMLGraphics.findFile(elemDrawing, "application/vnd.ms-office.drawingml.diagramDrawing+xml");
			if (file == null)
			{
				String xmlContent = elemDrawing.getXmlDrawing();
				Picture picture = new Picture(xmlContent, docHeader);

				Picture.Shape shape = picture.getShape();
				if (shape != null)
				{
					// The position is rounded and then multiplied by 15, so an x of 10.4 is stored
					// as 150.
					elemDrawing.setLeft(java.lang.Math.round(shape.getX()) * 15);
					elemDrawing.setTop(java.lang.Math.round(shape.getY()) * 15);
				}

				return net.obteren.util.image.ImageGraphics.render(picture, 1);
			}

			// Set before the Drawing is built and rendered, so code that calls getTheme during
			// that work sees this part's theme.
			DrawingMLGraphics.theme = net.obteren.format.drawingml.Theme.parse(elemDrawing.getThemeXml());

			String xmlContent2 = java.lang.String.newhelper(file.getFileContents());
			Drawing drawing = new Drawing(xmlContent2);

			return net.obteren.util.image.ImageGraphics.render(drawing, 1);
		}

		/// <summary>
		/// When parsing text/shapes/drawing etc, this function can be called to
		/// retreive the current DrawingML part's parsed theme info.
		/// </summary>
		public static net.obteren.format.drawingml.Theme getTheme()
		{
			return DrawingMLGraphics.theme;
		}

		/// <summary>
		/// Returns the first file whose content type equals the given string exactly, or null if
		/// none does; rootFile is cleared after each miss, so running off the end of the list
		/// yields null.
		/// </summary>
		private static net.obteren.document.element.drawing.ElementDrawing.DrawingFile findFile(net.obteren.document.element.drawing.ElementDrawing drawing, String contentType)
		{
			java.util.List drawingFiles = drawing.getDrawingFiles();
			java.util.Iterator iterator = drawingFiles.iterator();
			net.obteren.document.element.drawing.ElementDrawing.DrawingFile rootFile = null;
			while (iterator.hasNext())
			{
				rootFile = (net.obteren.document.element.drawing.ElementDrawing.DrawingFile)iterator.next();
				String type = rootFile.getContentType();
				if (type.Equals(contentType))
				{
					break;
				}

				rootFile = null;
			}

			return rootFile;
		}

		public static float emuToPx(long emu, int dpi)
		{
			// 914400 EMU make one inch, so at 96 dpi one pixel is 9525 EMU and 914400 EMU gives 96
			// px.
			float emuPerPixel = 914400.0f / dpi;
			return emu / emuPerPixel;
		}

		public static int getDPI()
		{
			// A new ReportProperties is created on every call, so the value is looked up again
			// each time.
			net.obteren.xmlreport.ReportProperties reportProperties = new net.obteren.xmlreport.ReportProperties();
			return reportProperties.getInt("default.drawing.dpi");
		}
	}
}
