/*
 * Handles a text run a:r. On start it opens an XML fragment and, when the condition below holds,
 * prepares the run. That preparation records the layout file name (normal slides only), applies
 * list and alignment settings, copies the shape's placeholder index and type to the text box, and
 * starts a new ElementChar on the current paragraph. It then snapshots the run element as ndR and
 * switches to ppt_rMap. On end it closes the fragment, updates the paragraph's largest font size
 * and the margins and indents, clears the link flag, and returns to ppt_pMap.
 */
using System;
namespace net.obteren.format.pptx
{
	using ElementChar = net.obteren.document.element.ElementChar;
	using ToggleProp = net.obteren.document.element.ToggleProp;
	using TinyDocument = net.obteren.env.xml.TinyDocument;
	using TemplateParseException = net.obteren.format.TemplateParseException;
	using XmlElement = net.obteren.util.xml.XmlElement;
	using IKVM.Attributes;
	using IKVM.Runtime;
	
	[SourceFile("PptxControl.java")]
	internal class ppt_rControl:PptxControl
	{
		[LineNumberTable(1977)]
		internal ppt_rControl() : base()
		{
		}
		
		[LineNumberTable(new byte[]{167, 78, 135, 159, 17, 138, 109, 109, 177, 134, 134, 123, 155, 223, 1, 155, 109})]
		[Throws(new System.String[]{"net.obteren.format.TemplateParseException"})]
		internal override void  startElement(PptxParser paramPptxParser, System.String paramString, OfficeMLParserBase.OfficeMLAttributes paramOfficeMLAttributes)
		{
			startFragment(paramPptxParser);
			// && binds tighter than ||, so a SlideNormal always passes, while a SlideLayout or
			// SlideMaster passes only when the shape is not a placeholder.
			if ((paramPptxParser.slideBaseOn is SlideNormal) || ((paramPptxParser.slideBaseOn is SlideLayout) || (paramPptxParser.slideBaseOn is SlideMaster)) && (!paramPptxParser.shapeOn.isPlaceholder()))
			{
				if (paramPptxParser.slideBaseOn is SlideNormal)
				{
					System.String str = paramPptxParser.getRelLayoutOn(paramPptxParser.slideNormalOn);
					paramPptxParser.sectOn.getLayoutFilename().setValue(str);
				}
				paramPptxParser.handleListStuff();
				paramPptxParser.setShapeAlignment();
				paramPptxParser.textboxOn.getPHIdx().setValue(paramPptxParser.shapeOn.getPHidx());
				paramPptxParser.textboxOn.getPHType().setValue(paramPptxParser.shapeOn.getPHtype());
				
				PptxParser.DocPos localDocPos = paramPptxParser.posOn();
				localDocPos.charOn = new net.obteren.document.element.ElementChar(paramPptxParser.posOn().charPara);
			}
			// ndR is the element to which the run-property handler later appends each closed
			// a:rPr.
			paramPptxParser.ndR = ((net.obteren.util.xml.XmlElement) paramPptxParser.pptxElemStack.getLast()).toTiny();
			paramPptxParser.setProcessControl(PptxParser.ppt_rMap);
		}
		
		[LineNumberTable(new byte[]{167, 106, 136, 146, 134, 135, 109})]
		[Throws(new System.String[]{"net.obteren.format.TemplateParseException"})]
		internal override void  endElement(PptxParser paramPptxParser, System.String paramString)
		{
			net.obteren.env.xml.TinyDocument localTinyDocument = endFragment(paramPptxParser);
			paramPptxParser.posOn().updateLargestFontSizeInPara(paramPptxParser.getTextSizeForRun(localTinyDocument));
			paramPptxParser.setShapeMarginsAndIndents();
			paramPptxParser.onLinkTag = false;
			// Control returns to ppt_pMap whichever map was active before the run began.
			paramPptxParser.setProcessControl(PptxParser.ppt_pMap);
		}
	}
}
