/*
 * Handles a presentation extension element. On start it begins recording a fragment and switches
 * the parser to the extension handler map. On end it closes the fragment and discards the recorded
 * document, so this handler stores none of the extension's content.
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
	internal class ppt_presentationExtControl : PptxControl
	{
		[MethodImpl(MethodImplOptions.NoInlining), SpecialName]
		public static void __clinit()
		{
		}

		[MethodImpl(MethodImplOptions.NoInlining), LineNumberTable(1933)]
		internal ppt_presentationExtControl()
		{
		}

		[MethodImpl(MethodImplOptions.NoInlining), Throws(new string[]{
			"net.obteren.format.TemplateParseException"}), LineNumberTable(new byte[]{167, 
			29, 103, 109})]
		internal override void startElement(PptxParser pptxParser, string tagName, OfficeMLParserBase.OfficeMLAttributes attributes)
		{
			// Recording begins before the map switch, so the elements dispatched under the new map
			// are captured in the fragment.
			startFragment(pptxParser);
			// The map is not restored in endElement, so it stays in effect after the element
			// closes.
			pptxParser.setProcessControl(PptxParser.ppt_presentationExtMap);
		}

		[MethodImpl(MethodImplOptions.NoInlining), Throws(new string[]{
			"net.obteren.env.xml.TinyException", 
			"net.obteren.format.TemplateParseException"}), LineNumberTable(new byte[]{167, 
			34, 104})]
		internal override void endElement(PptxParser pptxParser, string tagName)
		{
			// The returned document is ignored. The call is kept so the fragment opened in
			// startElement is closed.
			endFragment(pptxParser);
		}

		/// <summary>
		/// Delegates static setup to PptxControl.__clinit before this handler is used.
		/// </summary>
		static ppt_presentationExtControl()
		{
			PptxControl.__clinit();
		}
	}
}
