/*
 * Handles the noFill element. Nothing happens at the start; at the end the parser checks the last
 * element on its element stack and acts on its tag, replacing the current cell's background for
 * table cell properties and setting a flag for a fill element.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using net.obteren.document;
using IKVM.Attributes;
using ikvm.@internal;
using ikvm.lang;
using java.io;
using java.lang;
using java.util;
using net.obteren.util.xml;

using TemplateParseException = net.obteren.format.TemplateParseException;

namespace net.obteren.format.pptx
{
	/// <summary> <b>noFillControl</b> defines the noFill control (no area fill).
	/// </summary>
	[IKVM.Attributes.SourceFile("PptxControl.java")]
	internal class noFillControl:PptxControl
	{
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)][LineNumberTable(3273)]
		internal noFillControl()
		{
		}
		
		internal override void  startElement(PptxParser pptxParser, string uri, OfficeMLParserBase.OfficeMLAttributes attributes)
		{
		}
		
		[Throws(new string[]{"net.obteren.format.TemplateParseException"}), 
        System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]{172, 92, 118, 109, 127, 22, 109, 103})]
		internal override void  endElement(PptxParser pptxParser, string elementName)
		{
			// getLast on an empty stack would throw, and a last entry that is not an XmlElement
			// would fail the cast.
			string tagName = ((net.obteren.util.xml.XmlElement) pptxParser.pptxElemStack.getLast()).getTagName();
			// The two tag checks are independent, but a single tag can match at most one of them.
			if ("a:tcPr".Equals(tagName))
			{
				// The new background is the cell's calculated background, duplicated with all six
				// override arguments passed as null.
				pptxParser.posOn().cellOn.getProps().setBackground(pptxParser.posOn().cellOn.getProps().getCalculatedBackground().dupWithOverrides(null, null, null, null, null, null));
			}
			if ("a:fill".Equals(tagName))
			{
				// This flag is set here and never cleared in this control.
				pptxParser.colorOnNoFill = true;
			}
		}
		
		[HideFromJava]
		static noFillControl()
		{
			// Runs the shared PptxControl class setup first.
			PptxControl.__clinit();
		}
	}
}
