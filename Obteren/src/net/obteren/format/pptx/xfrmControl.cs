/*
 * Captures an a:xfrm element as an XML fragment and attaches it to the shape being parsed. When a
 * picture is also being parsed, its rot, flipH and flipV attributes are copied onto the picture.
 * startElement opens the fragment and switches to the xfrm control map, and endElement closes it.
 */
using IKVM.Attributes;
using net.obteren;
using net.obteren.env.xml;
using System.Resources;
using System.Runtime.CompilerServices;

namespace net.obteren.format.pptx
{
	/// <summary>
	/// This is used when the <a:xfrm> is processed.
	/// </summary>
	[SourceFile("PptxControl.java")]
	internal class xfrmControl : PptxControl
	{

		/// <summary>
		/// Creates a new instance of xfrmControl 
		/// </summary>
		[LineNumberTable(2631), MethodImpl(MethodImplOptions.NoInlining)]
		internal xfrmControl()
		{
		}

		[LineNumberTable(new byte[] {169, 215, 135, 109}), MethodImpl(MethodImplOptions.NoInlining)]
		internal override void startElement(PptxParser parser, string elemName, OfficeMLParserBase.OfficeMLAttributes attrs)
		{
			startFragment(parser);
			parser.setProcessControl(PptxParser.ppt_xfrmMap);
		}

		[LineNumberTable(new byte[] {169, 222, 104, 135, 107, 108, 139, 109, 123, 109, 127, 1, 109, 191, 3}), MethodImpl(MethodImplOptions.NoInlining)]
		internal override void endElement(PptxParser parser, string elemName)
		{
			TinyDocument tinydocument = endFragment(parser);
			TinyElement tinyelement = tinydocument.getRootElement();
			// With no current shape the closed fragment is not stored anywhere.
			if (parser.shapeOn != null)
			{
				parser.shapeOn.setXfrm(tinyelement);
				if (parser.pictOn != null)
				{
					// Each attribute is applied only when present, so a missing one leaves the
					// picture's earlier setting unchanged.
					if (tinyelement.containsAttribute("rot"))
					{
						// Integer.valueOf throws NumberFormatException if rot is not a whole
						// number.
						parser.pictOn.setRotation(java.lang.Integer.valueOf(tinyelement.getAttribute("rot")));
					}
					if (tinyelement.containsAttribute("flipH"))
					{
						parser.pictOn.setFlipH(java.lang.Boolean.valueOf(OfficeMLParserBase.isTrueAttribute(tinyelement.getAttribute("flipH"))));
					}
					if (tinyelement.containsAttribute("flipV"))
					{
						parser.pictOn.setFlipV(java.lang.Boolean.valueOf(OfficeMLParserBase.isTrueAttribute(tinyelement.getAttribute("flipV"))));
					}
				}
			}
		}
	}

}
