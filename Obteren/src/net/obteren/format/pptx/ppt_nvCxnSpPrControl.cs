/*
 * Handles a connector shape's non-visual properties element by switching the parser to that
 * element's handler map when it starts. endElement is not overridden in this class, and the
 * attributes and tag name are not read.
 */
namespace net.obteren.format.pptx{
	using ListBody = net.obteren.document.ListBody;
	using ElementPict = net.obteren.document.element.ElementPict;
	using TinyDocument = net.obteren.env.xml.TinyDocument;
	using TinyElement = net.obteren.env.xml.TinyElement;
	using XmlElement = net.obteren.util.xml.XmlElement;
	using ikvm.@internal;
	using IKVM.Attributes;
	using System.Runtime.CompilerServices;

	[SourceFile("PptxControl.java")]
	internal class ppt_nvCxnSpPrControl : PptxControl
	{
		[MethodImpl(MethodImplOptions.NoInlining), SpecialName]
		public static void __clinit()
		{
		}

		[MethodImpl(MethodImplOptions.NoInlining), LineNumberTable(2664)]
		internal ppt_nvCxnSpPrControl()
		{
		}

		[MethodImpl(MethodImplOptions.NoInlining), LineNumberTable(new byte[]{169, 
			248, 109})]
		internal override void startElement(PptxParser pptxParser, string tagName, OfficeMLParserBase.OfficeMLAttributes attributes)
		{
			// No fragment is recorded here, so nothing has to be closed when the element ends.
			pptxParser.setProcessControl(PptxParser.ppt_nvCxnSpPrMap);
		}

		/// <summary>
		/// Delegates static setup to PptxControl.__clinit before this handler is used.
		/// </summary>
		static ppt_nvCxnSpPrControl()
		{
			PptxControl.__clinit();
		}
	}
}
