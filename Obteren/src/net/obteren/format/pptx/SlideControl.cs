/*
 * Handles the start and end of a slide part's root element during PPTX parsing. startElement opens
 * a fragment, creates a template slide that becomes both the current normal slide and the current
 * slide base, and appends an ElementSlide section sized from the presentation's slide size to the
 * current body. It then attaches the relationships, applies the layout's or master's background,
 * copies master and layout pictures unless the processor is a ProcessPptx, and switches the parser
 * to the slide element map. endElement closes the fragment, strips the shape tree element, stores
 * the rest as slide content and clears both current-slide references, so the two calls must come
 * in pairs.
 */
using System;
using System.Runtime.CompilerServices;
using IKVM.Attributes;
using IKVM.Runtime;
using IKVM.Internal;
using java.util;
using net.obteren.document;
using net.obteren.document.element.powerpoint;
using net.obteren.env.xml;
using net.obteren.format;
using net.obteren.util;
using net.obteren.xmlreport;

namespace net.obteren.format.pptx
{
	[SourceFile("PptxControl.java")]
	internal class SlideControl : PptxControl
	{
		[LineNumberTable(271)]
		internal SlideControl()
		{
		}

		[LineNumberTable(new byte[]
		{
			160, 160, 105, 135, 104, 103, 103, 108, 103, 156, 
			127, 7, 159, 1, 103, 140, 184, 120, 100, 190, 
			109, 109, 205, 110, 105, 110, 105, 116, 180, 104, 
			168, 104, 177, 119, 150, 119, 103, 174, 121, 148, 
			105, 138, 168, 144, 127, 11, 105, 146, 98, 127, 
			11, 105, 146, 194, 109
		})]
		[Throws(new String[] { "net.obteren.format.TemplateParseException" })]
		internal override void startElement(PptxParser parseControl, String name, OfficeMLParserBase.OfficeMLAttributes attributes)
		{
			base.startElement(parseControl, name, attributes);
			startFragment(parseControl);
			// These parser fields are reset for each slide: picture z-levels start at -100 and
			// other content at 0.
			parseControl.zLevelPic = -100;
			parseControl.usePicZLevel = true;
			parseControl.zLevel = 0;
			String text = parseControl.pptxFile.getEntryFilename();
			String relsFilename = OfficeMLParserBase.makeFullRelsFilename(text);
			SlideNormal slideNormal = parseControl.presentationOn.newTemplateSlide();
			parseControl.slideNormalOn = slideNormal;
			parseControl.slideBaseOn = slideNormal;
			// A missing show attribute gives null, which is not "0", so the slide is shown; only
			// an explicit "0" hides it. Likewise, only showMasterSp="0" hides background graphics.
			parseControl.slideNormalOn.setShow(java.lang.String.instancehelper_equals("0", attributes.getValue("show")) ? false : true);
			parseControl.slideNormalOn.setHideBackgroundGraphics(java.lang.String.instancehelper_equals("0", attributes.getValue("showMasterSp")));
			// relsFilename was built from the raw entry name, so the relationship lookup uses that
			// while the filename, section name and slide-name map key use the sanitized one.
			text = OfficeMLParserBase.sanitizeFilename(text);
			parseControl.slideBaseOn.setFilename(text);
			ElementSlide elementSlide = new ElementSlide(parseControl.doc.getHeader().getSection(), false);
			// The filename maps to a slide id and that id to a section id; a slide missing from
			// the first map gets no section id.
			String sectionId = (String)parseControl.presentationOn.getSlideNameToIdMap().get(text);
			if (sectionId != null)
			{
				elementSlide.setSlideSectionId((String)parseControl.presentationOn.getSlideIdToSectionIdMap().get(sectionId));
			}
			elementSlide.setTemplateSlide(parseControl.slideNormalOn);
			elementSlide.getLandscape().setValue(true);
			TinyElement sldSz = parseControl.presentationOn.getSldSz();
			String attribute = sldSz.getAttribute("cx");
			// cx and cy go through Integer.parseInt, so a missing or non-numeric value throws
			// here; both are EMUs converted to twips for the paper size.
			int x = java.lang.Integer.parseInt(attribute);
			attribute = sldSz.getAttribute("cy");
			int y = java.lang.Integer.parseInt(attribute);
			elementSlide.getPaperWidth().setValue(net.obteren.util.Convert.emuToTwips(x));
			elementSlide.getPaperHeight().setValue(net.obteren.util.Convert.emuToTwips(y));
			// Only the first slide of the document, while slideCount is still 0, gets page break
			// 0.
			if (parseControl.slideCount == 0)
			{
				elementSlide.setPageBreak(0);
			}
			parseControl.sectOn = elementSlide;
			parseControl.sectOn.getFilename().setValue(text);
			parseControl.posOn().bodyOn.add(parseControl.sectOn);
			// Taken right after the section is added, so it marks the position just past this
			// slide's section.
			parseControl.pictInsertInd = parseControl.posOn().bodyOn.size();
			parseControl.slideBaseOn.setRelationshipsPart(parseControl.pptxFile.getAllRelationships(relsFilename));
			parseControl.doSectBreak = false;
			parseControl.slideCount++;
			// Neither lookup is null-checked, so the slide's layout relationship must name a
			// loaded layout and that layout's master name a loaded master.
			SlideLayout layout = parseControl.presentationOn.getLayout(parseControl.getRelLayoutOn(parseControl.slideNormalOn));
			SlideMaster master = parseControl.presentationOn.getMaster(layout.getMasterName());
			if (layout.selectBg() != null)
			{
				parseControl.applyBackground(layout);
			}
			else
			{
				parseControl.applyBackground(master);
			}
			// The same objects from the master's and then the layout's tree are passed to
			// addShape, so master pictures precede layout pictures in the slide's tree, ahead of
			// anything the slide adds later.
			if (!(parseControl.proc is ProcessPptx))
			{
				Iterator iterator = master.getRootShapeTree().getShapes().iterator();
				while (iterator.hasNext())
				{
					PptxObject pptxObject = (PptxObject)iterator.next();
					if (pptxObject is Picture)
					{
						parseControl.slideBaseOn.getRootShapeTree().addShape(pptxObject);
					}
				}
				iterator = layout.getRootShapeTree().getShapes().iterator();
				while (iterator.hasNext())
				{
					PptxObject pptxObject = (PptxObject)iterator.next();
					if (pptxObject is Picture)
					{
						parseControl.slideBaseOn.getRootShapeTree().addShape(pptxObject);
					}
				}
			}
			parseControl.setProcessControl(PptxParser.ppt_sldMap);
		}

		[LineNumberTable(new byte[]
		{
			160, 242, 168, 118, 103, 108, 114
		})]
		[Throws(new String[] { "net.obteren.env.xml.TinyException", "net.obteren.format.TemplateParseException" })]
		internal override void endElement(PptxParser parseControl, String str)
		{
			TinyDocument document = endFragment(parseControl);
			// Not null-checked, so the fragment must contain /p:sld/p:cSld/p:spTree; it is removed
			// before the document is stored.
			TinyElement tinyElement = (TinyElement)document.selectSingleNode(PptxControl.pptxNamespaces, "/p:sld/p:cSld/p:spTree");
			tinyElement.remove();
			parseControl.slideNormalOn.setSlideContent(document);
			// Both references are cleared so nothing afterwards still points at a closed slide.
			parseControl.slideNormalOn = null;
			parseControl.slideBaseOn = null;
		}
	}
}
