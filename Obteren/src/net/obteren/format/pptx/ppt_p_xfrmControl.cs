/*
 * Handles a shape's a:xfrm element. Start opens an XML fragment and switches the parser to
 * ppt_xfrmMap. End closes the fragment into a TinyDocument and hands its root to the current
 * shape. It then reads the a:ext size and a:off position, converts each from EMUs to twips, and
 * stores them on the parser's pictOn. The two methods run as a pair, since endFragment closes what
 * startFragment opened.
 */
using System;
namespace net.obteren.format.pptx
{
	using ExtentProperty = net.obteren.document.element.drawing.ExtentProperty;
	using TinyDocument = net.obteren.env.xml.TinyDocument;
	using TinyElement = net.obteren.env.xml.TinyElement;
	using TinyException = net.obteren.env.xml.TinyException;
	using TemplateParseException = net.obteren.format.TemplateParseException;
	using Convert = net.obteren.util.Convert;
	using XmlElement = net.obteren.util.xml.XmlElement;
    using IKVM.Runtime;
    using IKVM.Attributes;
	
	[SourceFile("PptxControl.java")]
	internal class ppt_p_xfrmControl:PptxControl
	{
		[LineNumberTable(869)]
		internal ppt_p_xfrmControl() : base()
		{
		}
		
		[LineNumberTable(new byte[]{162, 245, 135, 109})]
		[Throws(new System.String[]{"net.obteren.format.TemplateParseException"})]
		internal override void  startElement(PptxParser paramPptxParser, System.String paramString, OfficeMLParserBase.OfficeMLAttributes paramOfficeMLAttributes)
		{
			startFragment(paramPptxParser);
			paramPptxParser.setProcessControl(PptxParser.ppt_xfrmMap);
		}
		
		[LineNumberTable(new byte[]{162, 251, 104, 103, 104, 209, 102, 118, 113, 114, 104, 115, 21, 229, 69, 119, 115, 115, 120, 152})]
		[Throws(new System.String[]{"net.obteren.env.xml.TinyException", "net.obteren.format.TemplateParseException"})]
		internal override void  endElement(PptxParser paramPptxParser, System.String paramString)
		{
			net.obteren.env.xml.TinyDocument localTinyDocument = endFragment(paramPptxParser);
			net.obteren.env.xml.TinyElement xfrmElement = localTinyDocument.getRootElement();
			// With no current shape the root is stored nowhere, but the extent and offset below
			// are still applied to pictOn.
			if (paramPptxParser.shapeOn != null)
				paramPptxParser.shapeOn.setXfrm(localTinyDocument.getRootElement());
			if (xfrmElement != null)
			{
				net.obteren.env.xml.TinyElement extElement = (net.obteren.env.xml.TinyElement) xfrmElement.selectSingleNode(pptxNamespaces, "./a:ext");
				// cx and cy must be integer strings: parseInt throws on a missing or non-numeric
				// value, and a missing a:ext child fails on the dereference.
				int i = java.lang.Integer.parseInt(extElement.getAttribute("cx"));
				int j = java.lang.Integer.parseInt(extElement.getAttribute("cy"));
				// Each dimension is raised to at least one twip, so a converted width or height of
				// 0 or less is stored as 1.
				paramPptxParser.pictOn.setExtent(new ExtentProperty(java.lang.Integer.valueOf(System.Math.Max(Convert.emuToTwips(i), 1)), java.lang.Integer.valueOf(System.Math.Max(Convert.emuToTwips(j), 1))));
				net.obteren.env.xml.TinyElement offElement = (net.obteren.env.xml.TinyElement) xfrmElement.selectSingleNode(pptxNamespaces, "./a:off");
				int k = java.lang.Integer.parseInt(offElement.getAttribute("x"));
				int m = java.lang.Integer.parseInt(offElement.getAttribute("y"));
				// Unlike the extent, left and top get no minimum, so zero or negative converted
				// offsets are kept as they are.
				paramPptxParser.pictOn.left = java.lang.Integer.valueOf(Convert.emuToTwips(k));
				paramPptxParser.pictOn.top = java.lang.Integer.valueOf(Convert.emuToTwips(m));
			}
		}
	}
}
