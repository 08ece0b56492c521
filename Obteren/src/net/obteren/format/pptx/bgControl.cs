/*
 * A pptx parser control for the background element. Starting the element switches the parser to
 * the ppt_bgMap set of controls, so the child elements are dispatched through that map. Ending the
 * element does nothing here.
 */
namespace net.obteren.format.pptx
{
	[IKVM.Attributes.SourceFile("PptxControl.java")]
	internal class bgControl : net.obteren.format.pptx.PptxControl
	{
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[System.Runtime.CompilerServices.SpecialName]
		public static void __clinit()
		{
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[IKVM.Attributes.LineNumberTable((ushort)2986)]
		internal bgControl()
			: base()
		{
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[IKVM.Attributes.LineNumberTable(new byte[] { 171, 58, 109 })]
		internal override void startElement(net.obteren.format.pptx.PptxParser parser, string name, OfficeMLParserBase.OfficeMLAttributes attributes)
		{
			// Child elements dispatch through ppt_bgMap until the parser's control set is changed
			// again.
			parser.setProcessControl(net.obteren.format.pptx.PptxParser.ppt_bgMap);
		}

		internal override void endElement(net.obteren.format.pptx.PptxParser parser, string name)
		{
		}

		[IKVM.Attributes.HideFromJava]
		static bgControl()
		{
			net.obteren.format.pptx.PptxControl.__clinit();
		}
	}
}
