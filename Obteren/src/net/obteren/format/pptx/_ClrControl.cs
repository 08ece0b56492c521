/*
 * Reads one colour element (a:sysClr, a:schemeClr, a:srgbClr and similar) as an XML fragment,
 * resolves it to an RgbColor and records it on the parser's current colour property. It then
 * stores the colour in a table text style, a background duotone or a background reference,
 * depending on the tag of the second-last entry of the parser's element stack. startElement has to
 * run first so that endElement has a fragment to close.
 */
using net.obteren.document;
using net.obteren.document.element.word;
using System.Runtime.CompilerServices;
using net.obteren.format;
using net.obteren.env.xml;
using net.obteren.format.pptx;
using net.obteren;
using IKVM.Attributes;
using System.Resources;

namespace net.obteren.format.pptx
{
	/// <summary>
	/// This is used when the child of a &lt;a:*Clr> is processed.
	/// </summary>
	[SourceFile("PptxControl.java")]
	internal abstract class _ClrControl : PptxControl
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
		/// Creates a new instance of _ClrControl </summary>
		[LineNumberTable(3534), MethodImpl(MethodImplOptions.NoInlining)]
		internal _ClrControl()
		{
		}

		[LineNumberTable(new byte[] {173, 94, 135, 109}), MethodImpl(MethodImplOptions.NoInlining)]
		internal override void startElement(PptxParser parser, string elemName, OfficeMLParserBase.OfficeMLAttributes attrs)
		{
			startFragment(parser);
			// Switches to the colour-family map so the colour's child elements are handled while
			// the fragment is open.
			parser.setProcessControl(PptxParser.ppt_colorFamilyMap);
		}

		[LineNumberTable(new byte[] {173, 100, 104, 135, 102, 191, 160, 147, 113, 130, 104, 130, 113, 226, 72, 104, 142, 186, 113, 159, 97, 118, 133, 117, 109, 110, 109, 143, 109, 141, 162, 114, 172}), MethodImpl(MethodImplOptions.NoInlining)]
		internal override void endElement(PptxParser parser, string elemName)
		{
			TinyDocument tinydocument = endFragment(parser);
			TinyElement tinyelement = tinydocument.getRootElement();
			// a:scrgbClr, a:prstClr, a:hslClr and any other tag leave this default colour in
			// place.
			RgbColor rgbColor = RgbColor.DEFAULT;
			switch (tinyelement.getQualifiedName())
			{
			case "a:sysClr":
				// For a system colour only the hex code in lastClr is used.
				rgbColor = RgbColor.fromHexCode(tinyelement.getAttribute("lastClr"));
				break;
			case "a:schemeClr":
				rgbColor = parser.getThemeColor(tinyelement);
				break;
			case "a:srgbClr":
				rgbColor = RgbColor.fromHexCode(tinyelement.getAttribute("val"));
				break;
			case "a:scrgbClr":
			case "a:prstClr":
			case "a:hslClr":
				break;
			}
			// When there is no colour yet a new property is made; otherwise only its RGB part is
			// overridden and the nulls keep the other settings.
			if (parser.colorOn == null)
			{
				parser.colorOn = new ColorProperty(rgbColor);
			}
			else
			{
				parser.colorOn = parser.colorOn.dupWithOverrides(new RgbProperty(rgbColor), null, null, null);
			}
			string tagName = parser.pptxElemStack.getSecondLast().getTagName();
			switch (tagName)
			{
			case "a:tcTxStyle":
				parser.tableStyleOn.getRunProps().setForeColor(new ColorProperty(rgbColor));
				break;
			case "a:duotone":
				// Under a:bgFillStyleLst the first colour fills the first duotone slot and the
				// next fills the second, so a duotone with two colours sets color1 and then
				// color2.
				if (parser.pptxElemStack.containsD("a:bgFillStyleLst"))
				{
					BgFillStyle bgFillStyleLast = parser.themeOn.getBgFillStyleLast();
					if (bgFillStyleLast.duotone.ndColor1 == null)
					{
						bgFillStyleLast.duotone.ndColor1 = tinyelement;
						bgFillStyleLast.duotone.setColor1(rgbColor);
					}
					else
					{
						bgFillStyleLast.duotone.ndColor2 = tinyelement;
						bgFillStyleLast.duotone.setColor2(rgbColor);
					}
				}
				break;
			case "p:bgRef":
				// The colour element is appended to the background-reference XML, and its colour
				// becomes the placeholder colour.
				parser.bgRefOn.ndBgRef.addElement(tinyelement);
				parser.bgRefOn.phColor = rgbColor;
				break;
			}
		}
	}

}
