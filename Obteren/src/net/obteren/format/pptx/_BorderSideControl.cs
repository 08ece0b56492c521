using net.obteren.format;
using net.obteren.format.pptx;
using System.Runtime.CompilerServices;
using net.obteren.document.element;
using net.obteren.env.xml;
using net.obteren.document;
using net.obteren.document.element.word;
using net.obteren;
using IKVM.Attributes;
using System.Resources;

namespace net.obteren.format.pptx
{
	/// <summary>
	/// Base class for the various left/right/top/bottom border side controls.
	/// </summary>
	[SourceFile("PptxControl.java")]
	internal abstract class _BorderSideControl : PptxControl
	{
		/// <summary>
		/// Called from the static constructors of the subclasses so that the static setup of the
		/// base classes runs first.
		/// </summary>
		[SpecialName]
		public static void __clinit()
		{
		}

		/// <summary>
		/// Creates a new instance of <code>left/right/top/_BorderSideControl</code> 
		/// </summary>
		[LineNumberTable(1751), MethodImpl(MethodImplOptions.NoInlining)]
		internal _BorderSideControl()
		{
		}


		/// <summary>
		/// gets the border for the element being processed.</summary>
		/// <param name="p"> the parser doing the processing.
		///  </param>
		/// <returns> the border to use or null if it should not change it. </returns>
		protected internal abstract Border getBorder(PptxParser p);

		/// <summary>
		/// Sends the side's children to the border-side map; subclasses only choose which border
		/// they target.
		/// </summary>
		[LineNumberTable(new byte[] {166, 103, 109}), MethodImpl(MethodImplOptions.NoInlining)]
		internal override void startElement(PptxParser parser, string elemName, OfficeMLParserBase.OfficeMLAttributes attrs)
		{
			parser.borderOn = getBorder(parser);
			parser.setProcessControl(PptxParser.ppt_bdrSideMap);
		}

		/// <summary>
		/// Clearing borderOn when the side closes keeps later elements from changing this side's
		/// border.
		/// </summary>
		[LineNumberTable(new byte[] {166, 107, 103})]
		internal override void endElement(PptxParser parser, string elemName)
		{
			parser.borderOn = null;
		}
	}

}
