/*
 * Captures the slide-size element and stores it on the current presentation. It also copies the
 * element's width and height into the document header's section as the paper size.
 */
using System;
using ikvm.@internal;
using net.obteren;
using net.obteren.env.xml;
using net.obteren.format;
using IKVM.Attributes;
using IKVM.Runtime;
using Class = java.lang.Class;
using Object = java.lang.Object;
using ObjectStreamField = java.io.ObjectStreamField;

namespace net.obteren.format.pptx
{
	internal class sldSzControl : PptxControl
	{
		[Throws(new string[]{"net.obteren.format.TemplateParseException"})]
		internal override void startElement(PptxParser @object, string text, OfficeMLParserBase.OfficeMLAttributes officeMLAttributes)
		{
			startFragment(@object);
		}

		[Throws(new string[]{"net.obteren.format.TemplateParseException"})]
		internal override void endElement(PptxParser @object, string text)
		{
			net.obteren.env.xml.TinyDocument tinyDocument = endFragment(@object);
			net.obteren.env.xml.TinyElement rootElement = tinyDocument.getRootElement();
			@object.presentationOn.setSldSz(rootElement);
			// cx and cy are the slide width and height in EMUs. parseInt throws if either is not a
			// decimal int; setSldSz has already run by then, but the paper size is left unchanged.
			int width = java.lang.Integer.parseInt(rootElement.getAttribute("cx"));
			int height = java.lang.Integer.parseInt(rootElement.getAttribute("cy"));
			// The widths are converted from EMUs to twips before they are written, because the
			// section's paper size is set in twips.
			@object.doc.getHeader().getSection().getPaperWidth().setValue(net.obteren.util.Convert.emuToTwips(width));
			@object.doc.getHeader().getSection().getPaperHeight().setValue(net.obteren.util.Convert.emuToTwips(height));
		}

		internal sldSzControl()
		{
		}
	}
}
