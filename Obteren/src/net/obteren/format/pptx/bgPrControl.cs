/*
 * A pptx parser control for the background-properties element. Starting the element switches the
 * parser to the ppt_bgPrMap set of controls, so the child elements are handled by that map. Ending
 * it does nothing in this class, though both handlers declare TemplateParseException.
 */
namespace net.obteren.format.pptx
{
	[IKVM.Attributes.SourceFile("PptxControl.java")]
	internal class bgPrControl : net.obteren.format.pptx.PptxControl
	{
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[System.Runtime.CompilerServices.SpecialName]
		public static void __clinit()
		{
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[IKVM.Attributes.LineNumberTable((ushort)3050)]
		internal bgPrControl()
			: base()
		{
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[IKVM.Attributes.LineNumberTable(new byte[] { 171, 122, 109 })]
		[IKVM.Attributes.Throws(new string[] { "net.obteren.format.TemplateParseException" })]
		internal override void startElement(net.obteren.format.pptx.PptxParser parser, string name, OfficeMLParserBase.OfficeMLAttributes attributes)
		{
			// Children of this element are routed through ppt_bgPrMap from here on.
			parser.setProcessControl(net.obteren.format.pptx.PptxParser.ppt_bgPrMap);
		}

		/// <summary>
		/// No work at the end of the element; the control set chosen on start is not changed here.
		/// </summary>
		[IKVM.Attributes.Throws(new string[] { "net.obteren.format.TemplateParseException" })]
		internal override void endElement(net.obteren.format.pptx.PptxParser parser, string name)
		{
		}

		[IKVM.Attributes.HideFromJava]
		static bgPrControl()
		{
			net.obteren.format.pptx.PptxControl.__clinit();
		}
	}
}
