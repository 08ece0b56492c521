/*
 * Builds a document paragraph for each a:p element while also keeping its raw XML. On start it
 * creates the paragraph. On normal slides, and for non-placeholder shapes on layouts and masters,
 * it seeds the paragraph from default style 1 and appends it, with a fresh run, to the current
 * body. It also creates the ndP element that the paragraph-properties control appends to. On end
 * it replaces ndP with the captured fragment and, on normal slides, applies space-before and
 * section-break collapsing. It then clears the per-paragraph state and returns control to the
 * text-body map when the parent is p:txBody.
 */
using System;

namespace net.obteren.format.pptx{
	using ElementPara = net.obteren.document.element.ElementPara;
	using TemplateParseException = net.obteren.format.TemplateParseException;
	using ListBody = net.obteren.document.ListBody;
	using ElementPict = net.obteren.document.element.ElementPict;
	using table = net.obteren.document.element.table;
	using TinyElement = net.obteren.env.xml.TinyElement;
	using TinyDocument = net.obteren.env.xml.TinyDocument;
	using XmlElement = net.obteren.util.xml.XmlElement;
	using ikvm.@internal;
	using IKVM.Attributes;
	using System.Runtime.CompilerServices;

	[SourceFile("PptxControl.java")]
	internal class ppt_pControl : PptxControl
	{
		[MethodImpl(MethodImplOptions.NoInlining), SpecialName]
		public static void __clinit()
		{
		}

		[MethodImpl(MethodImplOptions.NoInlining), LineNumberTable(2267)]
		internal ppt_pControl()
		{
		}

		[MethodImpl(MethodImplOptions.NoInlining), Throws(new string[]{
			"net.obteren.format.TemplateParseException"}), LineNumberTable(new byte[]{168, 112, 
			135, 112, 159, 17, 170, 114, 99, 155, 156, 112, 99, 216, 124, 183, 
			203, 159, 10, 109})]
		internal override void startElement(PptxParser pptxParser, string tagName, OfficeMLParserBase.OfficeMLAttributes attributes)
		{
			startFragment(pptxParser);
			// paraOn is replaced on every start, even when the paragraph is not added to the body
			// below.
			pptxParser.posOn().paraOn = new ElementPara();
			SlideBase slideBase = pptxParser.slideBaseOn;
			// Placeholder shapes on layouts and masters are built but never added to the body.
			if(slideBase is SlideNormal || (slideBase is SlideLayout || slideBase is SlideMaster) && !pptxParser.shapeOn.isPlaceholder())
			{
				net.obteren.document.ParaStyle defStyle = pptxParser.doc.getHeader().getDefStyle(1);
				if(defStyle != null)
				{
					pptxParser.posOn().paraOn.getProps().assign(defStyle.getParaProps());
				}
				pptxParser.posOn().bodyOn.@add(pptxParser.posOn().paraOn);
				pptxParser.posOn().charPara = new net.obteren.document.element.ElementChar();
				if(defStyle != null)
				{
					pptxParser.posOn().charPara.assign(defStyle.getRunProps());
				}
				else
				{
					net.obteren.env.TRAP.trap(pptxParser.posOn().charPara.getCalculatedFontSize() != 20);
					// With no default style, the paragraph's run gets an explicit font size of 20.
					pptxParser.posOn().charPara.setFontSize(java.lang.Integer.valueOf(20));
				}
				// The tracked largest font size is reset only on this path, and endElement's
				// space-before conversion reads it.
				pptxParser.posOn().resetLargestFontSizeInPara();
			}
			// ndP starts as an empty a:p declaring the a namespace. endElement swaps it for the
			// captured fragment.
			pptxParser.ndP = TinyElement.fromTagName("a:p", "xmlns:a", (string)PptxControl.pptxNamespaces.@get("a"));
			pptxParser.setProcessControl(PptxParser.ppt_pMap);
		}

		[MethodImpl(MethodImplOptions.NoInlining), Throws(new string[]{
			"net.obteren.format.TemplateParseException"}), LineNumberTable(new byte[]{168, 146, 
			104, 140, 112, 127, 4, 99, 114, 191, 9, 104, 209, 108, 103, 188, 
			104, 118, 119, 167, 114, 110, 141})]
		internal override void endElement(PptxParser pptxParser, string tagName)
		{
			TinyDocument tinyDocument = endFragment(pptxParser);
			pptxParser.ndP = tinyDocument.getRootElement();
			SlideBase slideBase = pptxParser.slideBaseOn;
			if(slideBase is SlideNormal)
			{
				// Looks up the a:spcBef that applies at this paragraph's level for the current
				// shape; the cast requires shapeOn to be a ShapeNonTable.
				TinyElement tinyElement = pptxParser.getAppliedFormattingElement("a:spcBef", (ShapeNonTable)pptxParser.shapeOn, PptxUtils.getLvlPPrTag(pptxParser.ndP), true);
				if(tinyElement != null)
				{
					// Space-before is converted to twips relative to the largest font size seen in
					// the paragraph. It is stored as the first spacing value, with the other three
					// left null.
					int spaceTwips = PptxUtils.getSpaceTwips(tinyElement, pptxParser.posOn().getLargestFontSizeInPara());
					net.obteren.document.element.ElementParaProps props = pptxParser.posOn().paraOn.getProps();
					net.obteren.document.SpacingProperty.__clinit();
					props.setSpacing(new net.obteren.document.SpacingProperty(java.lang.Integer.valueOf(spaceTwips), null, null, null));
				}
				if(pptxParser.doSectBreak)
				{
					pptxParser.posOn().paraOn.setCollapsed(true);
				}
			}
			// Per-paragraph state is cleared for every slide type, so the next a:p starts empty.
			pptxParser.posOn().paraOn = null;
			pptxParser.ndP = null;
			PptxParser.DocPos posPara = pptxParser.posOn();
			PptxParser.DocPos posChar = pptxParser.posOn();
			posChar.charOn = null;
			posPara.charPara = null;
			// A pending section break adds a new section to the body after this paragraph and
			// clears the flag, so it fires once.
			if(pptxParser.doSectBreak)
			{
				pptxParser.sectOn = new net.obteren.document.element.ElementSection(pptxParser.doc.getHeader());
				pptxParser.posOn().bodyOn.@add(pptxParser.sectOn);
				pptxParser.doSectBreak = false;
			}
			// The second-last stack entry is taken as the parent of a:p. Only a p:txBody parent
			// hands control back to the text-body map; other parents keep the current control.
			string parentTagName = pptxParser.pptxElemStack.getSecondLast().getTagName();
			if("p:txBody".Equals(parentTagName))
			{
				pptxParser.setProcessControl(PptxParser.ppt_txBodyMap);
			}
		}

		static ppt_pControl()
		{
			PptxControl.__clinit();
		}
	}
}
