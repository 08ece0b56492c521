/*
 * Handles a paragraph-properties element. Its subtree is captured as a fragment under the pPr
 * control map. On close, the resulting element is appended to the enclosing paragraph's ndP. When
 * the top of the element stack is a:p on a normal slide, the element is also set as the
 * paragraph's properties.
 */
using System;

namespace net.obteren.format.pptx{
	using TemplateParseException = net.obteren.format.TemplateParseException;
	using ListBody = net.obteren.document.ListBody;
	using ElementPict = net.obteren.document.element.ElementPict;
	using TinyDocument = net.obteren.env.xml.TinyDocument;
	using TinyElement = net.obteren.env.xml.TinyElement;
	using XmlElement = net.obteren.util.xml.XmlElement;
	using ikvm.@internal;
	using IKVM.Attributes;
	using System.Runtime.CompilerServices;

	[SourceFile("PptxControl.java")]
	internal class ppt_pPrControl : PptxControl
	{
		[MethodImpl(MethodImplOptions.NoInlining), SpecialName]
		public static void __clinit()
		{
		}

		[MethodImpl(MethodImplOptions.NoInlining), LineNumberTable(2415)]
		internal ppt_pPrControl()
		{
		}

		[MethodImpl(MethodImplOptions.NoInlining), Throws(new string[]{
			"net.obteren.format.TemplateParseException"}), LineNumberTable(new byte[]{168, 255, 
			135, 109})]
		internal override void startElement(PptxParser pptxParser, string tagName, OfficeMLParserBase.OfficeMLAttributes attributes)
		{
			// The fragment begun here is closed in endElement, and its root becomes the properties
			// element.
			startFragment(pptxParser);
			pptxParser.setProcessControl(PptxParser.ppt_pPrMap);
		}

		[MethodImpl(MethodImplOptions.NoInlining), Throws(new string[]{
			"net.obteren.env.xml.TinyException", 
			"net.obteren.format.TemplateParseException"}), LineNumberTable(new byte[]{169, 5, 104, 
			103, 141, 118, 109, 109, 179})]
		internal override void endElement(PptxParser pptxParser, string tagName)
		{
			TinyDocument tinyDocument = endFragment(pptxParser);
			TinyElement rootElement = tinyDocument.getRootElement();
			// ndP must already exist from the paragraph control's start; the element is appended
			// regardless of slide type or parent.
			pptxParser.ndP.addElement(rootElement);
			XmlElement xmlElement = (XmlElement)pptxParser.pptxElemStack.getLast();
			// Only an a:p on top of the element stack, on a normal slide, also attaches the
			// element to paraOn, which the paragraph control set on start.
			if("a:p".Equals(xmlElement.getTagName()))
			{
				SlideBase slideBase = pptxParser.slideBaseOn;
				if(slideBase is SlideNormal)
				{
					pptxParser.posOn().paraOn.setPPr(rootElement);
				}
			}
		}

		static ppt_pPrControl()
		{
			PptxControl.__clinit();
		}
	}
}
