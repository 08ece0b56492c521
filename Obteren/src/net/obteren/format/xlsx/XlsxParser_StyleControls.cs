using net.obteren.document;
using net.obteren.document.element.excel;
using net.obteren.env;

namespace net.obteren.format.xlsx
{
	/// <summary>
	/// The controls of the styles part (xl/styles.xml): number formats, fonts, fills, borders,
	/// cell style formats, cell formats, cell styles, differential formats, table styles and the
	/// palette. Each reads one element into the workbook, or into the differential style being
	/// read (dxfTableStyleOn).
	/// </summary>
	public partial class XlsxParser
	{
		// ---- border sides (left, top, right, bottom, diagonal, vertical, horizontal) ----

		/// <summary>The side read last leaves nothing behind: style, type, width and colour start unset.</summary>
		internal virtual void clearHorizontalPrecedence()
		{
			borderStyle = null;
			borderType = Border.NONE;
			borderWidth = 0;
			borderColor = ColorProperty.BLACK;
		}

		/// <summary>A side of a differential style's border: read like a side of the workbook's borders.</summary>
		internal virtual void dxfBgHandlingHorizontal(OfficeMLParserBase.OfficeMLAttributes attributes)
		{
			defaultBgHandlingHorizontal(attributes);
		}

		/// <summary>
		/// A border side: its style (thin, medium, dashed...) gives the type and the width in twips;
		/// its colour comes from the color child.
		/// </summary>
		internal virtual void defaultBgHandlingHorizontal(OfficeMLParserBase.OfficeMLAttributes attributes)
		{
			string style = attributes.getValue("style");
			if (style != null && style.Length > 0 && !style.Equals("none"))
			{
				borderStyle = style;
				borderType = Border.stringToBorderType(style);
				borderWidth = borderStyleWidth(style);
			}
			setProcessControl(excel_border_colorMap);
		}

		/// <summary>The line width (twips) Excel draws a border style with.</summary>
		private static int borderStyleWidth(string style)
		{
			if (style.Equals("hair"))
				return 5;
			if (style.Equals("thick"))
				return 60;
			if (style.StartsWith("medium") || style.Equals("slantDashDot"))
				return 30;
			return 15;
		}

		/// <summary>The side just read, as a border.</summary>
		private Border makeBorderSide()
		{
			if (borderStyle != null)
				return new Border(borderStyle, borderWidth, borderColor, null, null, null);
			return new Border(borderType, borderWidth, borderColor);
		}

		internal class excel_bordersControl : XlsxControl
		{
			internal excel_bordersControl(XlsxParser parser) : base(parser)
			{
			}

			internal override void startElement(XlsxParser parser, string nodeName, OfficeMLParserBase.OfficeMLAttributes attributes)
			{
				parser.setProcessControl(parser.excel_bordersMap);
			}
		}

		/// <summary>
		/// A border: its sides are read by the side controls; at its end it becomes the next border
		/// of the workbook, or the border of the differential style being read.
		/// </summary>
		internal class excel_borderControl : XlsxControl
		{
			internal excel_borderControl(XlsxParser parser) : base(parser)
			{
			}

			internal override void startElement(XlsxParser parser, string nodeName, OfficeMLParserBase.OfficeMLAttributes attributes)
			{
				parser.brdrLeft = parser.brdrTop = parser.brdrRight = parser.brdrBottom = null;
				parser.brdrHorizontal = parser.brdrVertical = parser.brdrDiaganol = null;
				parser.setProcessControl(parser.excel_borderMap);
			}

			internal override void endElement(XlsxParser parser, string nodeName)
			{
				if (parser.dxfTableStyleOn != null)
				{
					parser.dxfTableStyleOn.setBorder(parser.brdrLeft, parser.brdrTop, parser.brdrRight, parser.brdrBottom, parser.brdrHorizontal, parser.brdrVertical, null);
					return;
				}
				XlsBorder none = new XlsBorder();
				parser.getWorkbook().addBorder(new XlsBorder(parser.brdrLeft ?? none.getLeft(), parser.brdrTop ?? none.getTop(),
						parser.brdrRight ?? none.getRight(), parser.brdrBottom ?? none.getBottom(), parser.brdrDiaganol ?? none.getDiagonal()));
			}
		}

		internal class excel_topControl : XlsxControl
		{
			internal excel_topControl(XlsxParser parser) : base(parser)
			{
			}

			internal override void startElement(XlsxParser parser, string nodeName, OfficeMLParserBase.OfficeMLAttributes attributes)
			{
				parser.clearHorizontalPrecedence();
				parser.defaultBgHandlingHorizontal(attributes);
			}

			internal override void endElement(XlsxParser parser, string nodeName)
			{
				parser.brdrTop = parser.makeBorderSide();
			}
		}

		internal class excel_rightControl : XlsxControl
		{
			internal excel_rightControl(XlsxParser parser) : base(parser)
			{
			}

			internal override void startElement(XlsxParser parser, string nodeName, OfficeMLParserBase.OfficeMLAttributes attributes)
			{
				parser.clearHorizontalPrecedence();
				parser.defaultBgHandlingHorizontal(attributes);
			}

			internal override void endElement(XlsxParser parser, string nodeName)
			{
				parser.brdrRight = parser.makeBorderSide();
			}
		}

		internal class excel_bottomControl : XlsxControl
		{
			internal excel_bottomControl(XlsxParser parser) : base(parser)
			{
			}

			internal override void startElement(XlsxParser parser, string nodeName, OfficeMLParserBase.OfficeMLAttributes attributes)
			{
				parser.clearHorizontalPrecedence();
				parser.defaultBgHandlingHorizontal(attributes);
			}

			internal override void endElement(XlsxParser parser, string nodeName)
			{
				parser.brdrBottom = parser.makeBorderSide();
			}
		}

		internal class excel_diagonalControl : XlsxControl
		{
			internal excel_diagonalControl(XlsxParser parser) : base(parser)
			{
			}

			internal override void startElement(XlsxParser parser, string nodeName, OfficeMLParserBase.OfficeMLAttributes attributes)
			{
				parser.clearHorizontalPrecedence();
				parser.defaultBgHandlingHorizontal(attributes);
			}

			internal override void endElement(XlsxParser parser, string nodeName)
			{
				parser.brdrDiaganol = parser.makeBorderSide();
			}
		}

		internal class excel_verticalControl : XlsxControl
		{
			internal excel_verticalControl(XlsxParser parser) : base(parser)
			{
			}

			internal override void startElement(XlsxParser parser, string nodeName, OfficeMLParserBase.OfficeMLAttributes attributes)
			{
				parser.clearHorizontalPrecedence();
				parser.defaultBgHandlingHorizontal(attributes);
			}

			internal override void endElement(XlsxParser parser, string nodeName)
			{
				parser.brdrVertical = parser.makeBorderSide();
			}
		}

		/// <summary>The colour of a border side.</summary>
		internal class excel_border_colorControl : XlsxControl
		{
			internal excel_border_colorControl(XlsxParser parser) : base(parser)
			{
			}

			internal override void startElement(XlsxParser parser, string nodeName, OfficeMLParserBase.OfficeMLAttributes attributes)
			{
				ColorProperty color = readColor(attributes);
				if (color != null)
					parser.borderColor = color;
			}
		}

		// ---- fonts ----

		internal class excel_fontsControl : XlsxControl
		{
			internal excel_fontsControl(XlsxParser parser) : base(parser)
			{
			}

			internal override void startElement(XlsxParser parser, string nodeName, OfficeMLParserBase.OfficeMLAttributes attributes)
			{
				parser.setProcessControl(parser.excel_fontsMap);
			}
		}

		/// <summary>Starts a font: what its children set is empty until they are read.</summary>
		private void clearFontFields()
		{
			fontFont = new FontAttributes();
			fontVertAlign = null;
			fontSize = null;
			fontColor = null;
			fontBold = null;
			fontItalic = null;
			fontStrike = null;
			fontUnderline = null;
			fontScheme = null;
			fontCharset = null;
		}

		/// <summary>The font just read.</summary>
		private XlsFont makeFont()
		{
			if (fontCharset != null)
				fontFont.setCharset(fontCharset.intValue());
			return new XlsFont(fontFont, fontVertAlign, fontSize, fontColor, fontBold, fontItalic, fontStrike, fontUnderline, fontScheme);
		}

		/// <summary>A font of the workbook: at its end it is the workbook's next font.</summary>
		internal class excel_fontControl : XlsxControl
		{
			internal excel_fontControl(XlsxParser parser) : base(parser)
			{
			}

			internal override void startElement(XlsxParser parser, string nodeName, OfficeMLParserBase.OfficeMLAttributes attributes)
			{
				parser.clearFontFields();
				parser.setProcessControl(parser.excel_fontMap);
			}

			internal override void endElement(XlsxParser parser, string nodeName)
			{
				parser.getWorkbook().addFont(parser.makeFont());
				// the document's fonts, which its runs name, hold the workbook's too
				if (parser.fontFont.getName() != null)
					parser.doc.getHeader().addFont(parser.fontFont);
			}
		}

		/// <summary>The font of a differential style.</summary>
		internal class excel_dxffontControl : XlsxControl
		{
			internal excel_dxffontControl(XlsxParser parser) : base(parser)
			{
			}

			internal override void startElement(XlsxParser parser, string nodeName, OfficeMLParserBase.OfficeMLAttributes attributes)
			{
				parser.clearFontFields();
				parser.setProcessControl(parser.excel_fontMap);
			}

			internal override void endElement(XlsxParser parser, string nodeName)
			{
				if (parser.dxfTableStyleOn != null)
					parser.dxfTableStyleOn.setFont(parser.makeFont());
			}
		}

		internal class excel_bControl : XlsxControl
		{
			internal excel_bControl(XlsxParser parser) : base(parser)
			{
			}

			internal override void startElement(XlsxParser parser, string nodeName, OfficeMLParserBase.OfficeMLAttributes attributes)
			{
				parser.fontBold = java.lang.Boolean.valueOf(parser.isTrue(attributes.getValue("val")));
			}
		}

		internal class excel_strikeControl : XlsxControl
		{
			internal excel_strikeControl(XlsxParser parser) : base(parser)
			{
			}

			internal override void startElement(XlsxParser parser, string nodeName, OfficeMLParserBase.OfficeMLAttributes attributes)
			{
				parser.fontStrike = java.lang.Boolean.valueOf(parser.isTrue(attributes.getValue("val")));
			}
		}

		/// <summary>Underline: any value but none turns it on (single, double, accounting...).</summary>
		internal class excel_uControl : XlsxControl
		{
			internal excel_uControl(XlsxParser parser) : base(parser)
			{
			}

			internal override void startElement(XlsxParser parser, string nodeName, OfficeMLParserBase.OfficeMLAttributes attributes)
			{
				string val = attributes.getValue("val");
				parser.fontUnderline = java.lang.Boolean.valueOf(val == null || !val.Equals("none"));
			}
		}

		/// <summary>The size, in points; the font keeps it in half points.</summary>
		internal class excel_szControl : XlsxControl
		{
			internal excel_szControl(XlsxParser parser) : base(parser)
			{
			}

			internal override void startElement(XlsxParser parser, string nodeName, OfficeMLParserBase.OfficeMLAttributes attributes)
			{
				string val = attributes.getValue("val");
				if (val != null && val.Length > 0)
					parser.fontSize = java.lang.Integer.valueOf((int)(java.lang.Double.parseDouble(val) * 2 + 0.5));
			}
		}

		internal class excel_colorControl : XlsxControl
		{
			internal excel_colorControl(XlsxParser parser) : base(parser)
			{
			}

			internal override void startElement(XlsxParser parser, string nodeName, OfficeMLParserBase.OfficeMLAttributes attributes)
			{
				parser.fontColor = readColor(attributes);
			}
		}

		/// <summary>The font family (Excel's numbers: 1 roman, 2 swiss, 3 modern, 4 script, 5 decorative).</summary>
		internal class excel_styleSheet_familyControl : XlsxControl
		{
			internal excel_styleSheet_familyControl(XlsxParser parser) : base(parser)
			{
			}

			internal override void startElement(XlsxParser parser, string nodeName, OfficeMLParserBase.OfficeMLAttributes attributes)
			{
				string val = attributes.getValue("val");
				if (val != null && val.Length > 0)
					parser.fontFont.setFamily(excelFamily(java.lang.Integer.parseInt(val)));
			}
		}

		/// <summary>Excel's family number as a FontAttributes family.</summary>
		internal static int excelFamily(int family)
		{
			switch (family)
			{
				case 1:
					return FontAttributes.FAMILY_ROMAN_SERIF;
				case 2:
					return FontAttributes.FAMILY_SWISS_SANSERIF;
				case 3:
					return FontAttributes.FAMILY_MONOSPACE;
				case 4:
					return FontAttributes.FAMILY_SCRIPT;
				case 5:
					return FontAttributes.FAMILY_DECORATIVE;
				default:
					return FontAttributes.FAMILY_AUTO;
			}
		}

		internal class excel_styleSheet_charsetControl : XlsxControl
		{
			internal excel_styleSheet_charsetControl(XlsxParser parser) : base(parser)
			{
			}

			internal override void startElement(XlsxParser parser, string nodeName, OfficeMLParserBase.OfficeMLAttributes attributes)
			{
				string val = attributes.getValue("val");
				if (val != null && val.Length > 0)
					parser.fontCharset = java.lang.Integer.valueOf(java.lang.Integer.parseInt(val));
			}
		}

		/// <summary>The font scheme (major, minor: the theme's fonts).</summary>
		internal class excel_schemeControl : XlsxControl
		{
			internal excel_schemeControl(XlsxParser parser) : base(parser)
			{
			}

			internal override void startElement(XlsxParser parser, string nodeName, OfficeMLParserBase.OfficeMLAttributes attributes)
			{
				parser.fontScheme = attributes.getValue("val");
			}
		}

		internal class excel_vertAlignControl : XlsxControl
		{
			internal excel_vertAlignControl(XlsxParser parser) : base(parser)
			{
			}

			internal override void startElement(XlsxParser parser, string nodeName, OfficeMLParserBase.OfficeMLAttributes attributes)
			{
				string val = attributes.getValue("val");
				if ("superscript".Equals(val))
					parser.fontVertAlign = java.lang.Integer.valueOf(XlsFont.VERT_SUPERSCRIPT);
				else if ("subscript".Equals(val))
					parser.fontVertAlign = java.lang.Integer.valueOf(XlsFont.VERT_SUBSCRIPT);
				else
					parser.fontVertAlign = java.lang.Integer.valueOf(XlsFont.VERT_OFF);
			}
		}

		// ---- fills ----

		internal class excel_fillsControl : XlsxControl
		{
			internal excel_fillsControl(XlsxParser parser) : base(parser)
			{
			}

			internal override void startElement(XlsxParser parser, string nodeName, OfficeMLParserBase.OfficeMLAttributes attributes)
			{
				parser.setProcessControl(parser.excel_fillsMap);
			}
		}

		/// <summary>
		/// A fill. In the workbook's fills it becomes the next fill; in a differential style its
		/// pattern is read by the style's own controls (no map of its own here).
		/// </summary>
		internal class excel_fillControl : XlsxControl
		{
			internal excel_fillControl(XlsxParser parser) : base(parser)
			{
			}

			internal override void startElement(XlsxParser parser, string nodeName, OfficeMLParserBase.OfficeMLAttributes attributes)
			{
				if (parser.dxfTableStyleOn != null)
					return;
				parser.fillOn = new Background("none");
				parser.setProcessControl(parser.excel_fillMap);
			}

			internal override void endElement(XlsxParser parser, string nodeName)
			{
				if (parser.dxfTableStyleOn != null)
					return;
				parser.getWorkbook().addFill(parser.fillOn);
				parser.fillOn = null;
			}
		}

		/// <summary>A pattern fill of the workbook's fills: its pattern; the colours are its children.</summary>
		internal class excel_patternFillControl : XlsxControl
		{
			internal excel_patternFillControl(XlsxParser parser) : base(parser)
			{
			}

			internal override void startElement(XlsxParser parser, string nodeName, OfficeMLParserBase.OfficeMLAttributes attributes)
			{
				parser.fillOn = new Background(attributes.getValue("patternType"));
				parser.setProcessControl(parser.excel_patternFillMap);
			}
		}

		/// <summary>The pattern fill of a differential style (a fill with no pattern type is solid there).</summary>
		internal class excel_patternFillStyleControl : XlsxControl
		{
			internal excel_patternFillStyleControl(XlsxParser parser) : base(parser)
			{
			}

			internal override void startElement(XlsxParser parser, string nodeName, OfficeMLParserBase.OfficeMLAttributes attributes)
			{
				string type = attributes.getValue("patternType");
				if (parser.dxfTableStyleOn != null)
					parser.dxfTableStyleOn.getCellProps().setBackground(new Background(type == null ? "solid" : type));
				parser.setProcessControl(parser.excel_patternFillMap);
			}
		}

		/// <summary>Sets a colour of the fill being read: the pattern (foreground) or the background colour.</summary>
		private void setFillColor(ColorProperty color, bool foreground)
		{
			if (color == null)
				return;
			if (dxfTableStyleOn != null)
			{
				Background bg = dxfTableStyleOn.getCalculatedBackground();
				if (bg == null)
					bg = new Background("solid");
				// In a differential style the solid colour is the background colour.
				dxfTableStyleOn.getCellProps().setBackground(bg.dupWithOverrides(color, color, null, null, null, null));
				return;
			}
			if (fillOn == null)
				return;
			fillOn = foreground ? fillOn.dupWithOverrides(color, null, null, null, null, null) : fillOn.dupWithOverrides(null, color, null, null, null, null);
		}

		internal class excel_fgColorControl : XlsxControl
		{
			internal excel_fgColorControl(XlsxParser parser) : base(parser)
			{
			}

			internal override void startElement(XlsxParser parser, string nodeName, OfficeMLParserBase.OfficeMLAttributes attributes)
			{
				parser.setFillColor(readColor(attributes), true);
			}
		}

		internal class excel_bgColorControl : XlsxControl
		{
			internal excel_bgColorControl(XlsxParser parser) : base(parser)
			{
			}

			internal override void startElement(XlsxParser parser, string nodeName, OfficeMLParserBase.OfficeMLAttributes attributes)
			{
				// A solid dxf fill gives its colour as bgColor; in a workbook fill it is the pattern background.
				if (parser.dxfTableStyleOn == null)
					parser.setFillColor(readColor(attributes), false);
				else
					parser.setFillColor(readColor(attributes), true);
			}
		}

		internal partial class excel_gradientFillControl
		{
			internal excel_gradientFillControl(XlsxParser parser, AccessMarker unused) : base(parser, unused)
			{
			}
		}

		/// <summary>A stop of a gradient fill: its position; its colour is the child.</summary>
		internal class excel_stopControl : XlsxControl
		{
			internal excel_stopControl(XlsxParser parser) : base(parser)
			{
			}

			internal override void startElement(XlsxParser parser, string nodeName, OfficeMLParserBase.OfficeMLAttributes attributes)
			{
				string val = attributes.getValue("position");
				parser.stopPosition = val == null || val.Length == 0 ? 0 : java.lang.Double.parseDouble(val);
				parser.setProcessControl(parser.excel_stopMap);
			}
		}

		/// <summary>The colour of a gradient stop: the stop is added to the gradient being read.</summary>
		internal class excel_stopColorControl : XlsxControl
		{
			internal excel_stopColorControl(XlsxParser parser) : base(parser)
			{
			}

			internal override void startElement(XlsxParser parser, string nodeName, OfficeMLParserBase.OfficeMLAttributes attributes)
			{
				Background bg = parser.dxfTableStyleOn != null ? parser.dxfTableStyleOn.getCellProps().getBackground() : parser.fillOn;
				if (bg == null)
					return;
				java.util.List stops = bg.getGradientStops();
				stops.add(new Background.GradientStop(parser.stopPosition, readColor(attributes)));
				bg = bg.dupWithOverrides(null, null, null, null, null, null, stops, null, null, null, null, null, null);
				if (parser.dxfTableStyleOn != null)
					parser.dxfTableStyleOn.getCellProps().setBackground(bg);
				else
					parser.fillOn = bg;
			}
		}

		// ---- cell formats and styles ----

		internal class excel_cellStyleXfsControl : XlsxControl
		{
			internal excel_cellStyleXfsControl(XlsxParser parser) : base(parser)
			{
			}

			internal override void startElement(XlsxParser parser, string nodeName, OfficeMLParserBase.OfficeMLAttributes attributes)
			{
				parser.inCellStyleXfs = true;
				parser.setProcessControl(parser.excel_cellStyleXfsMap);
			}

			internal override void endElement(XlsxParser parser, string nodeName)
			{
				parser.inCellStyleXfs = false;
			}
		}

		internal class excel_cellXfsControl : XlsxControl
		{
			internal excel_cellXfsControl(XlsxParser parser) : base(parser)
			{
			}

			internal override void startElement(XlsxParser parser, string nodeName, OfficeMLParserBase.OfficeMLAttributes attributes)
			{
				parser.inCellStyleXfs = false;
				parser.setProcessControl(parser.excel_cellStyleXfsMap);
			}
		}

		/// <summary>
		/// A cell format (xf): the ids of its number format, font, fill and border, the cell style
		/// format it is based on, and which parts apply. It is the next cell style format or cell
		/// format of the workbook; its alignment and protection are its children.
		/// </summary>
		internal class excel_xfControl : XlsxControl
		{
			internal excel_xfControl(XlsxParser parser) : base(parser)
			{
			}

			internal override void startElement(XlsxParser parser, string nodeName, OfficeMLParserBase.OfficeMLAttributes attributes)
			{
				XlsCellFormat xf = new XlsCellFormat();
				setId(xf.getNumFormat(), attributes.getValue("numFmtId"));
				setId(xf.getFont(), attributes.getValue("fontId"));
				setId(xf.getFill(), attributes.getValue("fillId"));
				setId(xf.getBorder(), attributes.getValue("borderId"));
				setId(xf.getStyleId(), attributes.getValue("xfId"));
				setFlag(xf.getApplyAlignment(), attributes.getValue("applyAlignment"));
				setFlag(xf.getApplyProtection(), attributes.getValue("applyProtection"));
				setFlag(xf.getQuotePrefix(), attributes.getValue("quotePrefix"));
				if (parser.inCellStyleXfs)
					parser.getWorkbook().addCellStyleXfs(xf);
				else
					parser.getWorkbook().addCellXfs(xf);
				parser.setProcessControl(parser.excel_xfMap);
			}

			private static void setId(IntProperty prop, string val)
			{
				if (val != null && val.Length > 0)
					prop.setValue(java.lang.Integer.parseInt(val));
			}

			private static void setFlag(BoolProperty prop, string val)
			{
				if (val != null && val.Length > 0)
					prop.setValue(isTrueAttribute(val));
			}
		}

		/// <summary>The alignment of the cell format (or differential style) being read.</summary>
		internal class excel_alignmentControl : XlsxControl
		{
			internal excel_alignmentControl(XlsxParser parser) : base(parser)
			{
			}

			internal override void startElement(XlsxParser parser, string nodeName, OfficeMLParserBase.OfficeMLAttributes attributes)
			{
				string val = attributes.getValue("horizontal");
				HorzAlignProperty horz = val == null ? null : new HorzAlignProperty(HorzAlignProperty.parseXlsxJustify(val));
				val = attributes.getValue("vertical");
				VertAlignProperty vert = val == null ? null : new VertAlignProperty(VertAlignProperty.parseXlsxVertAlign(val));
				CellAlignmentProperty align = new CellAlignmentProperty(horz, vert, readInt(attributes, "indent"), readInt(attributes, "relativeIndent"),
						readInt(attributes, "textRotation"), readInt(attributes, "readingOrder"), readBool(attributes, "shrinkToFit"),
						readBool(attributes, "wrapText"), readBool(attributes, "justifyLastLine"));
				if (parser.dxfTableStyleOn != null)
				{
					parser.dxfTableStyleOn.alignment = align;
					return;
				}
				XlsCellFormat xf = parser.inCellStyleXfs ? parser.getWorkbook().getLastCellStyleXfs() : parser.getWorkbook().getLastCellXfs();
				if (xf != null)
					xf.alignment = align;
			}
		}

		internal static java.lang.Integer readInt(OfficeMLParserBase.OfficeMLAttributes attributes, string name)
		{
			string val = attributes.getValue(name);
			return val == null || val.Length == 0 ? null : java.lang.Integer.valueOf(java.lang.Integer.parseInt(val));
		}

		internal static java.lang.Boolean readBool(OfficeMLParserBase.OfficeMLAttributes attributes, string name)
		{
			string val = attributes.getValue(name);
			return val == null || val.Length == 0 ? null : java.lang.Boolean.valueOf(isTrueAttribute(val));
		}

		internal class excel_cellStylesControl : XlsxControl
		{
			internal excel_cellStylesControl(XlsxParser parser) : base(parser)
			{
			}

			internal override void startElement(XlsxParser parser, string nodeName, OfficeMLParserBase.OfficeMLAttributes attributes)
			{
				parser.setProcessControl(parser.excel_cellStylesMap);
			}
		}

		/// <summary>A named cell style: its name, its cell style format and its built-in id (-1 for a user style).</summary>
		internal class excel_cellStyleControl : XlsxControl
		{
			internal excel_cellStyleControl(XlsxParser parser) : base(parser)
			{
			}

			internal override void startElement(XlsxParser parser, string nodeName, OfficeMLParserBase.OfficeMLAttributes attributes)
			{
				java.lang.Integer xfId = readInt(attributes, "xfId");
				java.lang.Integer builtinId = readInt(attributes, "builtinId");
				parser.getWorkbook().addCellStyle(new XlsCellStyle(attributes.getValue("name"), xfId == null ? 0 : xfId.intValue(), builtinId == null ? -1 : builtinId.intValue()));
			}
		}

		// ---- differential formats and table styles ----

		internal class excel_dxfsControl : XlsxControl
		{
			internal excel_dxfsControl(XlsxParser parser) : base(parser)
			{
			}

			internal override void startElement(XlsxParser parser, string nodeName, OfficeMLParserBase.OfficeMLAttributes attributes)
			{
				parser.setProcessControl(parser.excel_dxfsMap);
			}
		}

		/// <summary>
		/// A differential format (used by conditional formats and table styles): its font, fill,
		/// border, number format and alignment are read into one table style, which is the next
		/// differential style of the workbook.
		/// </summary>
		internal class excel_dxfControl : XlsxControl
		{
			internal excel_dxfControl(XlsxParser parser) : base(parser)
			{
			}

			internal override void startElement(XlsxParser parser, string nodeName, OfficeMLParserBase.OfficeMLAttributes attributes)
			{
				parser.dxfTableStyleOn = new TableStyle(parser.doc.getHeader());
				parser.setProcessControl(parser.excel_dxfMap);
			}

			internal override void endElement(XlsxParser parser, string nodeName)
			{
				parser.dxfTbs.add(parser.dxfTableStyleOn);
				parser.getWorkbook().addDxfStyle(parser.dxfTableStyleOn);
				parser.dxfTableStyleOn = null;
			}
		}

		/// <summary>
		/// A table style of the workbook: a table style in the document's styles whose elements
		/// (whole table, header row, stripes...) name differential styles.
		/// </summary>
		internal class excel_tableStyleControl : XlsxControl
		{
			internal excel_tableStyleControl(XlsxParser parser) : base(parser)
			{
			}

			internal override void startElement(XlsxParser parser, string nodeName, OfficeMLParserBase.OfficeMLAttributes attributes)
			{
				string name = attributes.getValue("name");
				TableStyle style = new TableStyle(parser.doc, name);
				style.setName(name);
				TableStyles styles = new TableStyles();
				styles.setStyle(style);
				styles.setStyleId(name);
				style.setTblStyles(styles);
				parser.doc.getHeader().addStyle(style);
				parser.tableStylesOn = styles;
				parser.setProcessControl(parser.excel_TableStylesMap);
			}

			internal override void endElement(XlsxParser parser, string nodeName)
			{
				parser.tableStylesOn = null;
			}
		}

		// ---- the palette ----

		internal class colorsControl : XlsxControl
		{
			internal colorsControl(XlsxParser parser) : base(parser)
			{
			}

			internal override void startElement(XlsxParser parser, string nodeName, OfficeMLParserBase.OfficeMLAttributes attributes)
			{
				parser.setProcessControl(parser.colorsMap);
			}
		}

		internal class indexedColorsControl : XlsxControl
		{
			internal indexedColorsControl(XlsxParser parser) : base(parser)
			{
			}

			internal override void startElement(XlsxParser parser, string nodeName, OfficeMLParserBase.OfficeMLAttributes attributes)
			{
				parser.setProcessControl(parser.indexedColorsMap);
			}
		}
	}
}
