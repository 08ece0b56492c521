/*
 * Handles the non-visual properties element of a graphic frame. The start captures the element's
 * subtree as a fragment and switches the parser to the matching control map. The end hands the
 * captured root element to the current shape.
 */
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
	internal class ppt_nvGraphicFramePrControl : PptxControl
	{
		[MethodImpl(MethodImplOptions.NoInlining), SpecialName]
		public static void __clinit()
		{
		}

		[MethodImpl(MethodImplOptions.NoInlining), LineNumberTable(856)]
		internal ppt_nvGraphicFramePrControl()
		{
		}

		[MethodImpl(MethodImplOptions.NoInlining), Throws(new string[]{
			"net.obteren.format.TemplateParseException"}), LineNumberTable(new byte[]{162, 
			232, 135, 109})]
		internal override void startElement(PptxParser pptxParser, string tagName, OfficeMLParserBase.OfficeMLAttributes attributes)
		{
			// startFragment pairs with endFragment in endElement, and the fragment collected
			// between them becomes the shape's property node.
			startFragment(pptxParser);
			pptxParser.setProcessControl(PptxParser.ppt_nvGraphicFramePrMap);
		}

		[MethodImpl(MethodImplOptions.NoInlining), Throws(new string[]{
			"net.obteren.env.xml.TinyException", 
			"net.obteren.format.TemplateParseException"}), LineNumberTable(new byte[]{162, 
			238, 104, 115})]
		internal override void endElement(PptxParser pptxParser, string tagName)
		{
			TinyDocument tinyDocument = endFragment(pptxParser);
			// The root is stored through shapeOn, so a shape must already be current when this
			// element closes.
			pptxParser.shapeOn.setNdNvSpPr(tinyDocument.getRootElement());
		}

		static ppt_nvGraphicFramePrControl()
		{
			PptxControl.__clinit();
		}
	}
}
