/*
 * Handles a background-reference element in a pptx slide. startElement begins capturing the
 * element as an XML fragment, creates a fresh BgRef on the parser and switches the children to
 * ppt_bgRefMap. endElement closes the fragment and records its root and idx. For idx above 1000,
 * it looks up the theme's background fill style and may recolor that fill's picture as a duotone.
 * parser.bgRefOn is cleared when endElement finishes.
 */
namespace net.obteren.format.pptx
{
	[IKVM.Attributes.SourceFile("PptxControl.java")]
	internal class bgRefControl : net.obteren.format.pptx.PptxControl
	{
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[System.Runtime.CompilerServices.SpecialName]
		public static void __clinit()
		{
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[IKVM.Attributes.LineNumberTable((ushort)2995)]
		internal bgRefControl()
			: base()
		{
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[IKVM.Attributes.LineNumberTable(new byte[] { 171, 67, 103, 139, 109 })]
		[IKVM.Attributes.Throws(new string[] { "net.obteren.format.TemplateParseException" })]
		internal override void startElement(net.obteren.format.pptx.PptxParser parser, string name, OfficeMLParserBase.OfficeMLAttributes attributes)
		{
			// Paired with endFragment in endElement, which returns the captured XML as a
			// TinyDocument.
			startFragment(parser);
			parser.bgRefOn = new net.obteren.format.pptx.BgRef();
			parser.setProcessControl(net.obteren.format.pptx.PptxParser.ppt_bgRefMap);
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[IKVM.Attributes.LineNumberTable(new byte[] { 171, 74, 104, 103, 140, 155, 117, 114, 109, 102, 
			104, 182, 107, 150, 157, 111, 113, 145, 119, 159, 12, 127, 36, 127, 36, 127, 
			36, 109, 242, 55, 43, 235, 77, 223, 11, 2, 98, 255, 17, 70, 103 })]
		[IKVM.Attributes.Throws(new string[] { "net.obteren.format.TemplateParseException" })]
		internal override void endElement(net.obteren.format.pptx.PptxParser parser, string name)
		{
			net.obteren.env.xml.TinyDocument xmlDoc = endFragment(parser);
			net.obteren.env.xml.TinyElement root = xmlDoc.getRootElement();
			parser.bgRefOn.ndBgRef = root;
			// parseInt throws NumberFormatException when idx is absent or not a decimal integer.
			parser.bgRefOn.idx = java.lang.Integer.parseInt(root.getAttribute("idx"));
			// Values above 1000 select a theme background fill: idx 1001 maps to fill style 0,
			// 1002 to 1, and so on. Values of 1000 and below get no fill handling here.
			if (parser.bgRefOn.idx > 1000)
			{
				net.obteren.format.pptx.BgFillStyle fillStyle = parser.themeOn.getBgFillStyle(parser.bgRefOn.idx - 1001);
				if (fillStyle != null)
				{
					// A picture index on the fill becomes the slide's background picture, whether
					// or not a duotone is present.
					if (fillStyle.picInd != null)
					{
						parser.slideBaseOn.setBgPicInd(fillStyle.picInd.intValue());
					}
					// Recoloring requires both a duotone and a picture.
					if (fillStyle.duotone != null && fillStyle.picInd != null)
					{
						// Called before the loop reads getColor1 and getColor2.
						fillStyle.duotone.applyPhColor(parser.bgRefOn.phColor);
						// The recolored bitmap is later written back into this same header picture
						// entry through setData.
						net.obteren.document.DocHeader.PictData pData = parser.doc.getHeader().getPicture(fillStyle.picInd.intValue());
						java.awt.image.BufferedImage bgImage;
						try
						{
							bgImage = net.obteren.env.image.ImageHandler.bitmapToImage(pData.getData(), 2);
							int y = 0;
							while (y < bgImage.getHeight())
							{
								int x = 0;
								while (x < bgImage.getWidth())
								{
									// new Color(int) drops the pixel's alpha, so every rewritten
									// pixel is opaque.
									java.awt.Color color = new java.awt.Color(bgImage.getRGB(x, y));
									net.obteren.document.RgbColor temp = new net.obteren.document.RgbColor(color.getRed(), color.getGreen(), color.getBlue());
									net.obteren.document.HSLColor hsl = new net.obteren.document.HSLColor(temp);
									// Each channel lies between the two duotone colors by the
									// pixel's luminance L: color1 + L × (color2 − color1),
									// truncated to int. At L 0 the pixel takes color1's value and
									// at L 1 it takes color2's; for example, reds 40 and 240 give
									// 140 at L 0.5.
									int r = (int)(fillStyle.duotone.getColor1().getRed() + hsl.getLuminance() * (fillStyle.duotone.getColor2().getRed() - fillStyle.duotone.getColor1().getRed()));
									int g = (int)(fillStyle.duotone.getColor1().getGreen() + hsl.getLuminance() * (fillStyle.duotone.getColor2().getGreen() - fillStyle.duotone.getColor1().getGreen()));
									int b = (int)(fillStyle.duotone.getColor1().getBlue() + hsl.getLuminance() * (fillStyle.duotone.getColor2().getBlue() - fillStyle.duotone.getColor1().getBlue()));
									java.awt.Color newClr = new java.awt.Color(r, g, b);
									bgImage.setRGB(x, y, newClr.getRGB());
									x++;
								}
								y++;
							}
							// Re-encodes at the parser's default DPI. If decoding or encoding
							// throws IOException before this store, a warning is logged and the
							// picture keeps its old data.
							pData.setData(net.obteren.env.image.ImageHandler.imageToBitmap(bgImage, parser.defaultDPI, 2));
						}
						catch (java.io.IOException e)
						{
							net.obteren.format.pptx.PptxControl.log.warn("endElement (parser, " + name + ")", e);
						}
					}
				}
			}
			// Cleared after the element so that bgRefOn refers to a BgRef only while a background
			// reference is being parsed.
			parser.bgRefOn = null;
		}

		[IKVM.Attributes.HideFromJava]
		static bgRefControl()
		{
			net.obteren.format.pptx.PptxControl.__clinit();
		}
	}
}
