/*
 * Starts and finishes parsing of a slide master part. startElement opens a fragment, forces the
 * header section to landscape, and creates a master that becomes the current master and slide
 * base. It stores the master's sanitized filename and relationships, resolves the theme
 * relationship to a file name, makes that theme current on the parser and switches to the master
 * element map. endElement stores the closed fragment as the master's content.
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
	internal class SlideMasterControl : PptxControl
	{
		[LineNumberTable(209)]
		internal SlideMasterControl()
		{
		}

		[LineNumberTable(new byte[]
		{
			160, 98, 105, 135, 108, 103, 123, 124, 108, 103, 
			108, 151, 124, 105, 109, 147, 109
		})]
		[Throws(new String[] { "net.obteren.format.TemplateParseException" })]
		internal override void startElement(PptxParser parseControl, String name, OfficeMLParserBase.OfficeMLAttributes attributes)
		{
			base.startElement(parseControl, name, attributes);
			startFragment(parseControl);
			String text = parseControl.pptxFile.getEntryFilename();
			String relsFilename = OfficeMLParserBase.makeFullRelsFilename(text);
			parseControl.doc.getHeader().getSection().getLandscape().setValue(true);
			SlideMaster slideMaster = parseControl.presentationOn.newMaster();
			parseControl.slideMasterOn = slideMaster;
			parseControl.slideBaseOn = slideMaster;
			text = parseControl.pptxFile.getEntryFilename();
			text = OfficeMLParserBase.sanitizeFilename(text);
			parseControl.slideBaseOn.setFilename(text);
			// Relationships must be attached first because the next statement reads the theme
			// relationship from them; that lookup is not null-checked, so a master without a theme
			// relationship fails there.
			parseControl.slideBaseOn.setRelationshipsPart(parseControl.pptxFile.getAllRelationships(relsFilename));
			String target = parseControl.slideBaseOn.getRelationshipsPart().getRelationshipByType("http://schemas.openxmlformats.org/officeDocument/2006/relationships/theme").getTarget();
			String themeFileName = OfficeMLParserBase.sanitizeFilename(target);
			parseControl.slideMasterOn.setThemeFileName(themeFileName);
			parseControl.setThemeOn(parseControl.presentationOn.getTheme(themeFileName));
			parseControl.setProcessControl(PptxParser.ppt_SlideMasterMap);
		}

		[LineNumberTable(new byte[]
		{
			160, 119, 104, 110
		})]
		[Throws(new String[] { "net.obteren.env.xml.TinyException", "net.obteren.format.TemplateParseException" })]
		internal override void endElement(PptxParser parseControl, String str)
		{
			TinyDocument slideContent = endFragment(parseControl);
			parseControl.slideMasterOn.setSlideContent(slideContent);
		}
	}
}
