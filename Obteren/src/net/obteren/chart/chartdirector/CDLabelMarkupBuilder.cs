/*
 * Builds ChartDirector label markup from a DrawingML rich text body. The result is an outer block
 * carrying the rotation angle; inside it is one block per paragraph with that paragraph's style
 * attributes, and inside each paragraph block is one block per run with the run's own attributes
 * followed by its text. The style attributes for each block are gathered in a CdmlBlock and
 * written out as a tag of comma-separated name=value pairs. Font sizes are multiplied by the scale
 * factor and fill colors go through the brush factory, both fixed at construction. A null body
 * yields null.
 */
using System;
using System.Runtime.CompilerServices;
using IKVM.Attributes;
using IKVM.Runtime;
using net.obteren.format.drawingml.color;
using net.obteren.format.drawingml.shape;
using net.obteren.format.drawingml.text;

namespace net.obteren.chart.chartdirector
{
	public class CDLabelMarkupBuilder : java.lang.Object
	{
		[InnerClass(null, Modifiers.Private | Modifiers.Static)]
		internal class CdmlBlock : java.lang.Object
		{
			/// <summary>
			/// This is a HashMap, so attributes are written in its iteration order rather than the
			/// order they were added, and adding a name again replaces its value.
			/// </summary>
			[Signature("Ljava/util/HashMap<Ljava/lang/String;Ljava/lang/String;>;")]
			private java.util.HashMap attributes = new java.util.HashMap();

			[LineNumberTable(new byte[]
			{
				80, 104, 107
			})]
			[MethodImpl(MethodImplOptions.NoInlining)]
			public CdmlBlock()
			{
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			[LineNumberTable(new byte[]
			{
				85, 110
			})]
			public virtual void addAttribute(string name, string value)
			{
				attributes.put(name, value);
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			[LineNumberTable(new byte[]
			{
				89, 102, 140, 98, 127, 9, 122, 130,
				99, 140, 114, 108, 146, 98, 133, 108
			})]
			public virtual java.lang.StringBuffer writeOut()
			{
				java.lang.StringBuffer stringBuffer = new java.lang.StringBuffer();
				stringBuffer.append("<*");
				// True until the first attribute is written, so commas go only between
				// attributes.
				bool isFirst = true;
				java.util.Iterator iterator = attributes.entrySet().iterator();
				while (true)
				{
					if (iterator.hasNext())
					{
						java.util.Map.Entry entry = (java.util.Map.Entry)iterator.next();
						// Entries with an empty string value are dropped, e.g. font=Arial,
						// size=22.0 and an empty color give <*font=Arial,size=22.0*>, with the
						// pair order set by the map.
						if (entry.getValue() != null)
						{
							string strA = (string)entry.getValue();
							if (java.lang.String.instancehelper_isEmpty(strA))
							{
								continue;
							}
						}
						if (!isFirst)
						{
							stringBuffer.append(",");
						}
						stringBuffer.append((string)entry.getKey()).append("=");
						stringBuffer.append((string)entry.getValue());
						isFirst = false;
						continue;
					}
					break;
				}
				stringBuffer.append("*>");
				return stringBuffer;
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159, 134, 98, 99, 98, 134, 108, 114,
			109, 140, 127, 5, 108, 99, 175, 185,
			105, 174, 105, 110, 137, 127, 6, 108,
			105, 130, 108, 165, 140
		})]
		public virtual string parseChartMLTextBody(RichTextBody rtb, bool isPlotAreaElement, double def)
		{
			string result;
			if (rtb == null)
			{
				result = null;
			}
			else
			{
				java.lang.StringBuffer stringBuffer = new java.lang.StringBuffer();
				stringBuffer.append("<*block,angle=");
				// The flag tells the conversion whether the text belongs to the plot area; the
				// resulting angle opens the outer block that all paragraphs share.
				int angle = CDUtils.openXmlToCdAngle(rtb.getBodyProperties().getRotation(), isPlotAreaElement);
				stringBuffer.append(java.lang.String.valueOf(angle));
				stringBuffer.append("*>");
				java.util.Iterator iterator = rtb.getParagraphs().iterator();
				while (iterator.hasNext())
				{
					RichTextBody.RichParagraph richParagraph = (RichTextBody.RichParagraph)iterator.next();
					stringBuffer.append("<*block*>");
					TextRunProperties textRunProperties = null;
					// A paragraph with exactly one run takes its style from that run's properties;
					// with several runs, or when the single run has none, the paragraph defaults
					// are used.
					if (richParagraph.getRuns().size() == 1)
					{
						textRunProperties = ((RichTextBody.RichRun)richParagraph.getRuns().get(0)).charProperties;
					}
					if (textRunProperties == null)
					{
						textRunProperties = richParagraph.paragraphProperties.defaultProperties;
					}
					string str = richParagraph.getText();
					// Only this paragraph-level call receives the caller's default size, so the
					// paragraph block carries a size unless that size resolves to zero.
					java.lang.StringBuffer value = processRunProperties(textRunProperties, (double)def, str);
					stringBuffer.append(value);
					// Each run gets its own nested block inside the paragraph block, holding that
					// run's attributes and text.
					java.util.Iterator runIterator = richParagraph.getRuns().iterator();
					while (runIterator.hasNext())
					{
						RichTextBody.RichRun richRun = (RichTextBody.RichRun)runIterator.next();
						java.lang.StringBuffer runMarkup = processTextRun(richRun, str);
						stringBuffer.append(runMarkup);
					}
					// Closes the paragraph block; the close after the loop ends the outer angle
					// block.
					stringBuffer.append("<*/*>");
				}
				stringBuffer.append("<*/*>");
				result = stringBuffer.toString();
			}
			return result;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159, 120, 98, 166, 127, 17, 110, 109,
			123, 109, 155, 172, 109, 144, 109, 144,
			99, 104, 104, 104, 152, 104, 120, 110,
			173
		})]
		public virtual java.lang.StringBuffer processRunProperties(TextRunProperties trp, double def, bool isLabelAttribute, string str)
		{
			CDLabelMarkupBuilder.CdmlBlock cdmlBlock = new CDLabelMarkupBuilder.CdmlBlock();
			// A font attribute is written only for label attributes that set a typeface, bold or
			// italic; bold and italic become name suffixes, e.g. Arial with both set gives "Arial
			// Bold Italic".
			if (isLabelAttribute && (trp.getTypeface().isSet() || trp.isBold().isSet() || trp.isItalic().isSet()))
			{
				string fontName = trp.getTypefaceCDFormat(str).getValue();
				if (trp.isBold().getValue())
				{
					fontName = new java.lang.StringBuilder().append(fontName).append(" Bold").toString();
				}
				if (trp.isItalic().getValue())
				{
					fontName = new java.lang.StringBuilder().append(fontName).append(" Italic").toString();
				}
				cdmlBlock.addAttribute("font", fontName);
			}
			if (trp.isSubScript().booleanValue())
			{
				cdmlBlock.addAttribute("sub", "1");
			}
			if (trp.isSuperScript().booleanValue())
			{
				cdmlBlock.addAttribute("super", "1");
			}
			// An explicit point size overrides the default, and the result is then scaled, e.g. a
			// default of 11 with a factor of 2 gives size=22.0; a zero size leaves the attribute
			// out.
			double fontSize = def;
			if (trp.getFontSize() != null)
			{
				fontSize = (double)trp.getFontSizePts();
			}
			if (fontSize != 0)
			{
				cdmlBlock.addAttribute("size", java.lang.String.valueOf(fontSize * dpiScaleFactor));
			}
			if (trp.getFill() != null)
			{
				// The factory turns the fill into an ARGB integer, which is written out as a hex
				// color.
				java.lang.Integer integer = (java.lang.Integer)fillBrush.createFill(trp.getFill());
				string colorHex = DrawingColorProperty.argbIntToHex(integer.intValue());
				cdmlBlock.addAttribute("color", colorHex);
			}
			return cdmlBlock.writeOut();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[] { 24, 102, 140, 104, 103, 180, 109, 140 })]
		private java.lang.StringBuffer processTextRun(RichTextBody.RichRun rr, string all)
		{
			java.lang.StringBuffer stringBuffer = new java.lang.StringBuffer();
			stringBuffer.append("<*block*>");
			if (rr.charProperties != null)
			{
				TextRunProperties.CharProperties charProperties = rr.charProperties;
				// Runs pass a default of zero, so a run's block gets a size only when the run sets
				// one itself.
				java.lang.StringBuffer value = processRunProperties(charProperties, 0.0, all);
				stringBuffer.append(value);
			}
			stringBuffer.append(rr.getText());
			stringBuffer.append("<*/*>");
			return stringBuffer;
		}

		/// <summary>
		/// Resolves DrawingML fills to ARGB integers for the color attribute.
		/// </summary>
		[Signature("Lnet/obteren/format/drawingml/color/FillBrushFactory<Ljava/lang/Integer;>;")]
		private FillBrushFactory fillBrush;

		/// <summary>
		/// Every font size that is written out is multiplied by this factor.
		/// </summary>
		private double dpiScaleFactor;

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159, 164, 104, 103, 105
		})]
		[Signature("(Lnet/obteren/format/drawingml/color/FillBrushFactory<Ljava/lang/Integer;>;D)V")]
		public CDLabelMarkupBuilder(FillBrushFactory fbf, double d)
		{
			fillBrush = fbf;
			dpiScaleFactor = d;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable((ushort)29)]
		public virtual string parseChartMLTextBody(RichTextBody rtb, bool isPlotAreaElement)
		{
			// Uses 11 as the default paragraph size in points.
			return parseChartMLTextBody(rtb, isPlotAreaElement, 11.0);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable((ushort)124)]
		public virtual java.lang.StringBuffer processRunProperties(TextRunProperties trp, double def, string str)
		{
			// Treats the properties as a label attribute, so a font attribute can be written.
			return processRunProperties(trp, (double)def, true, str);
		}
	}
}
