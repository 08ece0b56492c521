/*
 * Starts and finishes parsing of a slide layout part. startElement opens a fragment, forces the
 * header section to landscape, and creates a layout that becomes the current layout and slide
 * base. It then records the layout's sanitized filename, master name and relationships, notes the
 * current body size and switches the parser to the layout element map. endElement closes the
 * fragment and stores it as the layout's XML.
 */
using System;
using System.Runtime.CompilerServices;
using IKVM.Attributes;
using IKVM.Runtime;
using IKVM.Internal;
using net.obteren.env.xml;
using net.obteren.format;
using net.obteren.util;

namespace net.obteren.format.pptx
{
	[SourceFile("PptxControl.java")]
	internal class SlideLayoutControl : PptxControl
	{
		[LineNumberTable(238)]
		internal SlideLayoutControl()
		{
		}

		[LineNumberTable(new byte[]
		{
			160, 127, 137, 135, 123, 124, 108, 103, 103, 140, 
			151, 110, 101, 139, 109, 119, 150, 109
		})]
		[Throws(new String[] { "net.obteren.format.TemplateParseException" })]
		internal override void startElement(PptxParser parseControl, String name, OfficeMLParserBase.OfficeMLAttributes attributes)
		{
			base.startElement(parseControl, name, attributes);
			startFragment(parseControl);
			parseControl.doc.getHeader().getSection().getLandscape().setValue(true);
			SlideLayout slideLayout = (parseControl.slideLayoutOn = parseControl.presentationOn.newLayout());
			parseControl.slideBaseOn = slideLayout;
			String text = parseControl.pptxFile.getEntryFilename();
			String relsFilename = OfficeMLParserBase.makeFullRelsFilename(text);
			text = OfficeMLParserBase.sanitizeFilename(text);
			parseControl.slideBaseOn.setFilename(text);
			// The lookup result is dereferenced, so the layout part must have a slideMaster
			// relationship.
			String target = parseControl.pptxFile.getPartRelationshipByType("http://schemas.openxmlformats.org/officeDocument/2006/relationships/slideMaster").getTarget();
			// Cutting at the last match keeps just the trailing name:
			// "../slideMasters/slideMaster1.xml" becomes "slideMaster1.xml". With no match the
			// whole target is kept.
			int masterStart = java.lang.String.instancehelper_lastIndexOf(target, "slideMaster");
			if (masterStart != -1)
			{
				target = java.lang.String.instancehelper_substring(target, masterStart);
			}
			parseControl.slideLayoutOn.setMasterName(target);
			parseControl.slideBaseOn.setRelationshipsPart(parseControl.pptxFile.getAllRelationships(relsFilename));
			parseControl.pictInsertInd = parseControl.posOn().bodyOn.size();
			parseControl.setProcessControl(PptxParser.ppt_sldLayoutMap);
		}

		[LineNumberTable(new byte[]
		{
			160, 152, 104, 110
		})]
		[Throws(new String[] { "net.obteren.env.xml.TinyException", "net.obteren.format.TemplateParseException" })]
		internal override void endElement(PptxParser parseControl, String str)
		{
			TinyDocument ndSldLayout = endFragment(parseControl);
			parseControl.slideLayoutOn.setNdSldLayout(ndSldLayout);
		}
	}
}
