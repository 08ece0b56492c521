/*
 * Captures a p:viewPr element as an XML fragment and stores it on the presentation being parsed.
 * startElement opens the fragment and switches the parser to the view-properties control map, so
 * that nested elements are routed there. endElement closes the fragment and passes its root
 * element to the presentation.
 */
using System.Runtime.CompilerServices;
using net.obteren.format;
using net.obteren.env.xml;
using net.obteren;
using IKVM.Attributes;
using System.Resources;

namespace net.obteren.format.pptx
{
	/// <summary>
	/// Handles the beginning of a "p:viewPr" tag.
	/// </summary>
	[SourceFile("PptxControl.java")]
	internal class ViewPropertiesControl : PptxControl
	{

		/// <summary>
		/// Creates a new instance of ViewPropertiesControl </summary>
		[LineNumberTable(191), MethodImpl(MethodImplOptions.NoInlining)]
		internal ViewPropertiesControl()
		{
		}

		[LineNumberTable(new byte[] {160, 80, 137, 135, 109}), MethodImpl(MethodImplOptions.NoInlining)]
		internal override void startElement(PptxParser parser, string elemName, OfficeMLParserBase.OfficeMLAttributes attrs)
		{
			base.startElement(parser, elemName, attrs);
			// The fragment is opened after the base handling and before the control map changes,
			// so it takes in the nested elements that follow.
			startFragment(parser);
			parser.setProcessControl(PptxParser.ppt_viewPrMap);
		}

		[LineNumberTable(new byte[] {160, 88, 104, 135, 110}), MethodImpl(MethodImplOptions.NoInlining)]
		internal override void endElement(PptxParser parser, string elemName)
		{
			// The root of the closed fragment is the p:viewPr element itself.
			TinyDocument tinydocument = endFragment(parser);
			TinyElement tinyelement = tinydocument.getRootElement();
			parser.presentationOn.setViewPr(tinyelement);
		}
	}

}
