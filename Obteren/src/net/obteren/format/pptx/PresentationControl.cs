/*
 * Handles the presentation root element during PPTX parsing. On start it opens a fragment, links
 * the document header to the current presentation and resets the master colour-map table. It then
 * picks the theme named by the package's theme relationship and switches to the presentation's
 * child-element map. On end it closes the fragment and stores the resulting document as the
 * presentation's content.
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
	internal class PresentationControl : PptxControl
	{
		[Throws(new string[]{"net.obteren.format.TemplateParseException"})]
		internal override void startElement(PptxParser @object, string text, OfficeMLParserBase.OfficeMLAttributes officeMLAttributes)
		{
			base.startElement(@object, text, officeMLAttributes);
			startFragment(@object);
			@object.doc.getHeader().setPresentation(@object.presentationOn);
			// A new map is created for each presentation element, so colour mappings from an
			// earlier parse are not reused.
			@object.masterClrMap = new java.util.HashMap();
			string target = @object.pptxFile.getPartRelationshipByType("http://schemas.openxmlformats.org/officeDocument/2006/relationships/theme").getTarget();
			// The theme is fetched from presentationOn under the sanitized relationship target,
			// not the raw target path.
			string targetName = OfficeMLParserBase.sanitizeFilename(target);
			@object.setThemeOn(@object.presentationOn.getTheme(targetName));
			@object.setProcessControl(PptxParser.ppt_presentationMap);
		}

		[Throws(new string[]{"net.obteren.env.xml.TinyException", "net.obteren.format.TemplateParseException"})]
		internal override void endElement(PptxParser @object, string text)
		{
			base.endElement(@object, text);
			net.obteren.env.xml.TinyDocument tinyDocument = endFragment(@object);
			@object.presentationOn.setContent(tinyDocument);
		}

		internal PresentationControl()
		{
		}
	}
}
