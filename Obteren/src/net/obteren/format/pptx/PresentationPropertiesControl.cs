/*
 * Captures the presentation-properties element as an XML fragment. The start handler opens the
 * fragment and switches to the presentation-properties child map, and the end handler closes it
 * and stores its root element on the current presentation.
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
	internal class PresentationPropertiesControl : PptxControl
	{
		[Throws(new string[]{"net.obteren.format.TemplateParseException"})]
		internal override void startElement(PptxParser @object, string text, OfficeMLParserBase.OfficeMLAttributes officeMLAttributes)
		{
			base.startElement(@object, text, officeMLAttributes);
			startFragment(@object);
			@object.setProcessControl(PptxParser.ppt_presentationPrMap);
		}

		[Throws(new string[]{"net.obteren.env.xml.TinyException", "net.obteren.format.TemplateParseException"})]
		internal override void endElement(PptxParser @object, string text)
		{
			// Only the root element of the captured fragment is kept; it is passed to setPresProps
			// as is.
			net.obteren.env.xml.TinyDocument tinyDocument = endFragment(@object);
			TinyElement rootElement = tinyDocument.getRootElement();
			@object.presentationOn.setPresProps(rootElement);
		}

		internal PresentationPropertiesControl()
		{
		}
	}
}
