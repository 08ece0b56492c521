/*
 * Handles the slide view properties element by switching the parser to the slide view properties
 * element map for its children; unlike the other controls it neither calls the base startElement
 * nor opens a fragment.
 */
using System;
using System.Runtime.CompilerServices;
using IKVM.Attributes;
using IKVM.Runtime;
using IKVM.Internal;
using net.obteren.format;
using net.obteren.util;

namespace net.obteren.format.pptx
{
	[SourceFile("PptxControl.java")]
	internal class slideViewPrControl : PptxControl
	{
		[LineNumberTable(2889)]
		internal slideViewPrControl()
		{
		}

		[LineNumberTable(new byte[]
		{
			170, 217, 109
		})]
		internal override void startElement(PptxParser parseControl, String name, OfficeMLParserBase.OfficeMLAttributes attributes)
		{
			parseControl.setProcessControl(PptxParser.ppt_slideViewPrMap);
		}
	}
}
