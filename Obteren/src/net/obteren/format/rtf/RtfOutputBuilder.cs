using System;
using System.Collections;
using System.Text;
using net.obteren.document;
using net.obteren.document.element;
using net.obteren.env;
using net.obteren.util;
using net.obteren.document.element.field;
using net.obteren.document.element.table;
using net.obteren.document.element.word;
using net.obteren.xmlreport;
using Mark = net.obteren.document.element.ElementMark;
using OutputStream = java.io.OutputStream;
using HtmlImage = net.obteren.format.htm.HtmlImage;
using WrapProperty = net.obteren.document.element.drawing.WrapProperty;
using HorzPositionRelativeProperty = net.obteren.document.element.drawing.HorzPositionRelativeProperty;
using VertPositionRelativeProperty = net.obteren.document.element.drawing.VertPositionRelativeProperty;
using OutputStreamWriter = java.io.OutputStreamWriter;
using Writer = java.io.Writer;

namespace net.obteren.format.rtf
{
	public class RtfOutputBuilder:OutputBuilder
	{
		private static net.obteren.env.Logger log = net.obteren.env.Logger.getLogger(typeof(RtfOutputBuilder));
		private const int VAR_BLK_SIZE = 64000;
		private Writer outStream;
		private Document doc;
		private bool unkTags;
		private bool nonShipPict;
		private bool checkEmptyCell = false;
		private ElementField.FieldData fieldData;
		private bool loggedTableWidthError;
		private StringBuilder buffer;
		private ArrayList state;
		internal static string[] hdrNames = new[] { "header", "headerf", "headerr", "headerl", "footer", "footerf", "footerr", "footerl" };
		private static char[] sdata = new[] { '0', '1', '2', '3', '4', '5', '6', '7', '8', '9', 'a', 'b', 'c', 'd', 'e', 'f' };
		private static int[] formats = new[] { HtmlImage.BITMAP_PNG, HtmlImage.BITMAP_EMF, HtmlImage.BITMAP_JPG, HtmlImage.BITMAP_WMF };
		private bool inSection = false;
		// The section being written (its headers and footers are built in it).
		private ElementSection sectOn;
		private int headerDepth = 0;
		private int defaultDPI;

		public RtfOutputBuilder(Document document, OutputStream file, ProcessRtf process) : base(process, document)
		{
			unkTags = false;
			nonShipPict = false;
			defaultDPI = 96;
			buffer = new StringBuilder();
			state = new ArrayList();

			// Colours are collected before the colour table is written, because every \cf, \cbpat
			// and \brdrcf below refers to an index in that table.
			java.util.HashMap colorTable = new java.util.HashMap();
			findColorsInBody(document.getBody(), colorTable);
			// Only the 8 header/footer slots flagged isFirst are scanned here; headers of later
			// sections are found through ElementSection in findColorsInBody.
			for (int i = 0; i < 8; i++)
			{
				PageHeader hf = document.getHeader().getSection().getHeader(i);
				if (hf.isFirst())
					findColorsInBody(hf.getBody(), colorTable);
			}

			//go through characters/paragraphs
			for (java.util.Iterator ii = document.getHeader().styleValues().iterator(); ii.hasNext();)
			{
				ParaStyle style = (ParaStyle)ii.next();
				charColors(style.getRunProps(), colorTable);
				if (style.getStyleType() == ParaStyle.TABLE)
					cellColors(((TableStyle)style).getCellProps(), colorTable);
			}

			for (java.util.Iterator ii = document.getHeader().listValues().iterator(); ii.hasNext();)
			{
				ParaList list = (ParaList)ii.next();
				java.util.Iterator ii2 = list.sublistValues().iterator();
				while (ii2.hasNext())
				{
					ParaSubList subList = (ParaSubList)ii2.next();
					charColors(subList.getChar(), colorTable);
				}
			}

			if (!document.getHeader().getSection().getCalculatedBorder().getLeft().isNil())
				borderColors(document.getHeader().getSection().getCalculatedBorder().getLeft(), colorTable);
			if (!document.getHeader().getSection().getCalculatedBorder().getTop().isNil())
				borderColors(document.getHeader().getSection().getCalculatedBorder().getTop(), colorTable);
			if (!document.getHeader().getSection().getCalculatedBorder().getRight().isNil())
				borderColors(document.getHeader().getSection().getCalculatedBorder().getRight(), colorTable);
			if (!document.getHeader().getSection().getCalculatedBorder().getBottom().isNil())
				borderColors(document.getHeader().getSection().getCalculatedBorder().getBottom(), colorTable);

			// Must run before any getColor lookup below so indexes match the written \colortbl.
			document.getHeader().setColorTable(colorTable);

			defaultDPI = process.getProperties().getInt("default.image.dpi");

			outStream = new java.io.BufferedWriter(new java.io.OutputStreamWriter(file));
			doc = document;
			unkTags = process.isCopyAllTags();
			nonShipPict = process.isExtraPict();
			sectOn = doc.getHeader().getSection();
			// The base state must exist before the stylesheet is built, since buildStyleChar reads
			// stateOn().
			pushState();
			loggedTableWidthError = false;

			fieldData = new ElementField.FieldData(doc.getHeader());
			outStream.write("{\\rtf1" + (doc.getHeader().getCharset() != 0 ? "" : "\\ansi") + "\\ansicpg" + doc.getHeader().getCodepage() + "\\deff" + doc.getHeader().getFont(doc.getHeader().getCharProps().getFullyPopulatedFont().getAscii()).getNum() + "\\uc0" + "\\deflang" + CharsetTranslate.LocaleToCode(doc.getHeader().getCharProps().getCalculatedLang().getLatin()) + "\\deflangfe" + CharsetTranslate.LocaleToCode(doc.getHeader().getCharProps().getCalculatedLang().getEastAsia()) + "\r\n");
			outStream.write("\\margt" + doc.getHeader().getSection().getMarginTop());
			outStream.write("\\margb" + doc.getHeader().getSection().getMarginBottom());
			outStream.write("\\margl" + doc.getHeader().getSection().getMarginLeft());
			outStream.write("\\margr" + doc.getHeader().getSection().getMarginRight());
			outStream.write("\\headery" + doc.getHeader().getSection().getMarginHeader());
			outStream.write("\\footery" + doc.getHeader().getSection().getMarginFooter());
			outStream.write("\\deftab" + doc.getHeader().getDefTab());
			outStream.write("\\paperw" + doc.getHeader().getSection().getPaperWidth().getValue());
			outStream.write("\\paperh" + doc.getHeader().getSection().getPaperHeight().getValue());
			if (doc.getHeader().getSection().getGutterWidth().getValue() != 0)
				outStream.write("\\gutter" + doc.getHeader().getSection().getGutterWidth().getValue());
			if (doc.getHeader().getSection().getPageStartNum().getValue() != 1)
				outStream.write("\\pgnstart" + doc.getHeader().getSection().getPageStartNum().getValue());
			if (doc.getHeader().isFacingPages())
				outStream.write("\\facingp");
			if (doc.getHeader().getSection().getTitlePage().getValue())
				outStream.write("\\titlepg");
			if (doc.getHeader().getSection().getGutterRight().getValue())
				outStream.write("\\rtlgutter");
			if (doc.getHeader().getSection().getGutterParallel().getValue())
				outStream.write("\\gutterprl");
			if (doc.getHeader().isMirrorMargins())
				outStream.write("\\margmirror");
			if (doc.getHeader().getSection().getLandscape().getValue())
				outStream.write("\\lndscpsxn");
			if (doc.getHeader().getWidows())
				outStream.write("\\widowctrl");
			if (doc.getHeader().isTrackRevisions())
				outStream.write("\\revisions");
			if (doc.getHeader().getSection().getFormProt().getValue())
				outStream.write("\\formprot");
			if (doc.getHeader().isFormshade())
				outStream.write("\\formshade");

			outStream.write("\r\n");

			//doc vars used for document variables and for metadata
			if (doc.getHeader().getAutoTagData() != null)
			{
				if (process.getCopyMetadata() == 2 || (process.getCopyMetadata() == 1 && !process.hasDatasourcesApplied()))
				{
					// large values are split over several variables
					// named WR_DATA0, WR_DATA1, WR_DATA2 etc
					if (doc.getHeader().getAutoTagData().Length < VAR_BLK_SIZE)
						outStream.write("{\\*\\docvar {WR_DATA}{" + doc.getHeader().getAutoTagData() + "}}\r\n");
					else
					{
						net.obteren.env.TRAP.trap();

						int j = 0;
						int order = 0;
						while (j < doc.getHeader().getAutoTagData().Length)
						{
							net.obteren.env.TRAP.trap(order > 0);
							// The last chunk takes whatever remains, so no chunk ever exceeds
							// VAR_BLK_SIZE.
							int datalen = Math.Min(VAR_BLK_SIZE, doc.getHeader().getAutoTagData().Length - j);
							outStream.write("{\\*\\docvar {WR_DATA" + order + "}{" + doc.getHeader().getAutoTagData().Substring(j, datalen) + "}}\r\n");
							j += datalen;
							order++;
						}
					}
				}
			}

			if (!doc.getHeader().fontSortedCollection().isEmpty())
			{
				outStream.write("{\\fonttbl");
				for (java.util.Iterator ii = doc.getHeader().fontSortedCollection().iterator(); ii.hasNext();)
				{
					FontAttributes font = (FontAttributes)ii.next();
					outStream.write("{\\f" + font.getNum());
					outStream.write("\\f" + font.getRtfFamily());
					outStream.write("\\fcharset" + font.getCharset() + "\\fprq" + font.getPitch() + (font.getPanose().Length <= 0 ? " " : "{\\*\\panose " + font.getPanose() + "}"));
					writeFontName(font.getName());
					if (font.getAltName().Length > 0)
					{
						outStream.write("{\\*\\falt ");
						writeFontName(font.getAltName());
						outStream.write(125);
					}
					outStream.write(";}");
					if (ii.hasNext())
						outStream.write("\r\n");
				}
				outStream.write("}\r\n");
			}
			if (!doc.getHeader().colorValues().isEmpty())
			{
				// The leading ';' writes the empty automatic colour entry at index 0, so table
				// colours start at index 1.
				outStream.write("{\\colortbl;");
				for (java.util.Iterator ii = doc.getHeader().colorValues().iterator(); ii.hasNext();)
				{
					RgbColor color = (RgbColor)ii.next();
					outStream.write("\\red" + color.getRed() + "\\green" + color.getGreen() + "\\blue" + color.getBlue() + ";");
					if (ii.hasNext())
						outStream.write("\r\n");
				}
				outStream.write("}\r\n");
			}
			if (!doc.getHeader().styleValues().isEmpty())
			{
				outStream.write("{\\stylesheet");
				for (java.util.Iterator ii = doc.getHeader().styleValues().iterator(); ii.hasNext();)
				{
					ParaStyle style = (ParaStyle)ii.next();
					bool build = true;
					switch (style.getStyleType())
					{
						case ParaStyle.PARAGRAPH:
							outStream.write("{" + (style.getNum() == 0 ? "" : "\\s" + style.getNum()));
							break;
						case ParaStyle.CHARACTER:
							outStream.write("{\\*\\cs" + style.getNum());
							break;
						case ParaStyle.TABLE:
							// Table styles put their row properties in the style entry, so
							// doTableProps writes straight into the stylesheet group.
							outStream.write("{\\*\\ts" + style.getNum() + "\\tsrowd");
							//build rows
							doTableProps(null,((TableStyle) style).getRowProps(), ((TableStyle) style).getTableProps());
							break;
						default:
							build = false;
							break;
					}
					if (build)
					{
						ElementParaProps props;
						ElementChar run;
						if (style.getBasedOn() != null && doc.getHeader().getStyle(style.getBasedOn()) != null)
							outStream.write("\\sbasedon" + doc.getHeader().getStyle(style.getBasedOn()).getNum());
						if (style.getLinkStyle() != null && doc.getHeader().getStyle(style.getLinkStyle()) != null)
							outStream.write("\\slink" + doc.getHeader().getStyle(style.getLinkStyle()).getNum());
						props = style.getParaProps();
						buildStylePara(props);
						run = style.getRunProps();
						// Compared against the plain character with size and font forced, so each
						// style records an explicit font and size.
						buildStyleChar(run, stateOn().charPlain, true, true, true);
						outStream.write(' ' + style.getName() + ";}");
						if (ii.hasNext())
							outStream.write("\r\n");
					}
				}
				outStream.write("}\r\n");
			}
			if (!doc.getHeader().listValues().isEmpty())
			{
				outStream.write("{\\*\\listtable");
				for (java.util.Iterator ii = doc.getHeader().listValues().iterator(); ii.hasNext();)
				{
					ParaList list = (ParaList)ii.next();
					outStream.write("{\\list\\listtemplateid" + list.getTemplateId());
					if (list.getListType() == ParaList.HYBRID_MULTI_LEVEL)
						outStream.write("\\listhybrid");
					else if (list.getListType() == ParaList.SINGLE_LEVEL)
						outStream.write("\\listsimple");
					outStream.write("\r\n");
					for (java.util.Iterator ii2 = list.sublistValues().iterator(); ii2.hasNext();)
					{
						ParaSubList subList = (ParaSubList)ii2.next();
						outStream.write("{\\listlevel\\levelnfcn" + subList.getNumFmt().getRtfNumType() + "\\leveljcn" + (subList.getJustify().getValue() == 'c' ? 1 : subList.getJustify().getValue() == 'r' ? 2 : 0) + "\\levelfollow" + subList.getSuffix().getValue() + "\\levelstartat" + subList.getStartAt().getValue() + "{\\leveltext");
						if (list.getListType() == ParaList.HYBRID_MULTI_LEVEL && subList.getTemplateId() != -1)
							outStream.write("\\leveltemplateid" + subList.getTemplateId());
						outStream.write(getRtfBullet(subList) + ";}{\\levelnumbers" + getRtfNumbers(subList.getNumbers()) + ";}");
						if (subList.getStyleOrDefault() != null)
							outStream.write("\\s" + doc.getHeader().getStyle(subList.getStyleOrDefault()).getNum());
						buildStyleChar(subList.getChar());
						// RTF \fi is relative to \li, so the first-line value is stored as its
						// distance from the left indent; for first 360 and left 720, \fi-360\li720
						// is written.
						if ((subList.getIndent().calculateFirst() - subList.getIndent().getLeft().intValue()) != 0 || subList.getIndent().getLeft().intValue() != 0)
							outStream.write("\\fi" + (subList.getIndent().calculateFirst() - subList.getIndent().getLeft().intValue()) + "\\li" + subList.getIndent().getLeft());
						if (subList.hasTabs())
							outStream.write("\\tx" + subList.getTabList().getTab(0).getPosition());
						outStream.write("}\r\n");
					}
					outStream.write("{\\listname " + list.getName() + ";}\\listid" + list.getId() + "}\r\n");
				}
				outStream.write("}");
				outStream.write("{\\*\\listoverridetable");
				for (java.util.Iterator ii = doc.getHeader().listIndexValues().iterator(); ii.hasNext();)
				{
					ParaListIndex item = (ParaListIndex)ii.next();
					outStream.write("\r\n{\\listoverride\\listid" + item.getId() + "\\listoverridecount" + item.getCount() + "\\ls" + item.getIndex() + '}');
				}
				outStream.write("}\r\n");
			}
			inSection = true;
			bool firstSectionWithHeaders = false;
			// Headers and footers of the first section are written here in the document preamble,
			// each in its own state so their character runs do not leak into the body.
			for (int i = 0; i < 8; i++)
			{
				PageHeader hf = doc.getHeader().getSection().getHeader(i);
				if (hf.exists())
				{
					if (!firstSectionWithHeaders)
					{
						firstSectionWithHeaders = true;
						int start = doc.getHeader().getSection().getPageStartNum().getValue();
						// Page restart is written once, before the first header group.
						if (start != 1)
							outStream.write("\\pgnrestart" + "\\pgnstarts" + start);
					}

					pushState();
					outStream.write("{\\" + hdrNames[i] + " ");
					OutputDirector director = new OutputDirector(hf.getBody(), this, sectOn);
					// Headers are built without an end of file; a closing \par is added only when
					// the body ends on a paragraph.
					director.buildNoEof(true);
					Element last = hf.getBody().getLast();
					if (last.getType() == Element.TYPE_PARA)
					{
						buildStyleChar(stateOn().charState, stateOn().charParaStart, false, false, false);
						outStream.write("\\par");
					}
					outStream.write("}\r\n");
					closeCharRun();
					popState();
				}
			}
			inSection = false;
			string debugStr = net.obteren.env.ObterenWrapper.getProperty("report.embed.info");
			if (debugStr == null)
				outStream.write("{\\*\\obritro \\ver " + net.obteren.xmlreport.ProcessReport.getVersion() + (!net.obteren.env.SystemWrapper.isJSharp() ? " (java)" : " (.net)") + "\\jvm " + java.lang.System.getProperty("java.specification.version") + "\\os " + java.lang.System.getProperty("os.name") + "\\osver " + java.lang.System.getProperty("os.version") + "\\user " + proc.getCompany() + "}\r\n");
			else if (!debugStr.Equals("off"))
				outStream.write("{\\*" + debugStr + "}\r\n");

			// \sectd resets section properties, so \titlepg must be repeated after it when set.
			if (doc.getHeader().getSection().getPrintBinFirstPage().isSet() || doc.getHeader().getSection().getPrintBinPages().isSet())
			{
				outStream.write("\\sectd");
				if (doc.getHeader().getSection().getTitlePage().getValue())
					outStream.write("\\titlepg");
				if (doc.getHeader().getSection().getPrintBinFirstPage().isSet())
					outStream.write("\\binfsxn" + doc.getHeader().getSection().getPrintBinFirstPage().getValue());
				if (doc.getHeader().getSection().getPrintBinPages().isSet())
					outStream.write("\\binsxn" + doc.getHeader().getSection().getPrintBinPages().getValue());
			}
			writeSectColumns(doc.getHeader().getSection());
			// Columns and the page border are mutually exclusive on this path; with columns only a
			// line break is written.
			if (doc.getHeader().getSection().getColumns().isColumns())
				outStream.write("\r\n");
			else
				buildPageBorder(doc.getHeader().getSection());

			outStream.write("\\fs24\r\n");
		}

		/// <summary> Find all the colors used so any not in the color pallete can be added.
		/// 
		/// </summary>
		/// <param name="body">the body to examine.
		/// </param>
		/// <param name="colorTable">result: set of colors.
		/// </param>
		private void findColorsInBody(ListBody body, java.util.Map colorTable)
		{
			DocIterator ii = new DocIterator(body);
			while (ii.hasNext())
			{
				Element pos = ii.next();
				if (pos is ElementPara)
				{
					ElementPara para = (ElementPara)pos;
					borderColors(para.getProps().getCalculatedBorder().getLeft(), colorTable);
					borderColors(para.getProps().getCalculatedBorder().getTop(), colorTable);
					borderColors(para.getProps().getCalculatedBorder().getRight(), colorTable);
					borderColors(para.getProps().getCalculatedBorder().getBottom(), colorTable);
					backgroundColors(para.getProps().getCalculatedBackground(), colorTable);
				}
				else if (pos is ElementChar)
				{
					ElementChar run = (ElementChar)pos;
					charColors(run, colorTable);
				}
				else if (pos is ElementCell)
				{
					ElementCell cell = (ElementCell)pos;
					cellColors(cell.getProps(), colorTable);
				}
				else if (pos is ElementSection)
				{
					ElementSection sect = (ElementSection)pos;
					for (int i = 0; i < 8; i++)
					{
						PageHeader hf = sect.getHeader(i);
						if (hf.isFirst())
							findColorsInBody(hf.getBody(), colorTable);
					}
				}
				else if (pos is ElementField)
				{
					ElementField field = (ElementField)pos;
					findColorsInBody(field.getElementBody(), colorTable);
				}
			}
		}

		/// <summary> Find all the colors used in a character and add to the color pallete.
		/// 
		/// </summary>
		/// <param name="run">the character to examine.
		/// </param>
		/// <param name="colorTable">result: set of colors.
		/// </param>
		private void charColors(ElementChar run, java.util.Map colorTable)
		{
			if (run.getCalculatedBackColor() != null)
				colorTable.put(run.getCalculatedBackColor(), null); // add or replace existing
			if (run.getCalculatedForeColor() != null)
				colorTable.put(run.getCalculatedForeColor(), null); // add or replace existing
			if ((run.getCalculatedUnderline() != null) && (run.getCalculatedUnderline().getColor() != null))
				colorTable.put(run.getCalculatedUnderline().getColor().getRgbColor(null, null), null); // add or replace existing
		}

		/// <summary> Find all the colors used in a cell and add to the color pallete.
		/// 
		/// </summary>
		/// <param name="props">the cell to examine.
		/// </param>
		/// <param name="colorTable">result: set of colors.
		/// </param>
		private void cellColors(net.obteren.document.element.table.ElementCellProps props, java.util.Map colorTable)
		{
			borderColors(props.getCalculatedBorder().getLeft(), colorTable);
			borderColors(props.getCalculatedBorder().getTop(), colorTable);
			borderColors(props.getCalculatedBorder().getRight(), colorTable);
			borderColors(props.getCalculatedBorder().getBottom(), colorTable);
			backgroundColors(props.getCalculatedBackground(), colorTable);

		}

		/// <summary> Find all the colors used in a border and add to the color pallete.
		/// 
		/// </summary>
		/// <param name="border">the border to examine.
		/// </param>
		/// <param name="colorTable">result: set of colors.
		/// </param>
		private void borderColors(Border border, java.util.Map colorTable)
		{
			if (!border.isNil() && (border.getColor() != null))
				colorTable.put(border.getColor().getRgbColor(null, null), null); // add or replace existing
		}

		private void pushState()
		{
			state.Add(new BodyState(this));
		}

		private void popState()
		{
			state.RemoveAt(state.Count - 1);
		}

		private void writeFontName(string name)
		{
			for (int j = 0; j < name.Length; j++)
			{
				char chr = name[j];
				if (chr < 128)
					outStream.write(chr);
				else
				{
					int charCode = CharsetTranslate.charToInt(chr, doc.getHeader().getCodepage());
					if (charCode == 0)
						outStream.write("\\u" + ((short)chr) + ' ');
					else if (charCode < 128)
						outStream.write(charCode);
					else
					{
						if (charCode > 255)
							outStream.write("\\'" + (charCode >> 8).ToString("x"));
						outStream.write("\\'" + (charCode & 255).ToString("x"));
					}
				}
			}
		}

		//     * Output the table properties. This includes all table props and row props. The difference is for nested tables the table props
		//     * must appear in a certain manner.
		//     *
		//     * @param row
		//     * the row (if any).
		//     * @param rowProps
		//     * row properties. Row properties override table properties.
		//     * @param tableProps
		//     * table properties.
		//     * @throws java.io.IOException
		//     * on error.
		private void doTableProps(ElementRow row, ElementRowProps rowProps, ElementTableProps tableProps)
		{
			int width = rowProps.getWidthTwips();
			int rtfType = rowProps.getCalculatedWidth().getRtfType();
			if ((width == 0) || (rtfType == 0))
			{
				width = tableProps.getWidthTwips();
				if (width == 0)
					rtfType = 1;
				else
					rtfType = tableProps.getCalculatedWidth().getRtfType();
			}
			buffer.Append(@"\trftsWidth" + rtfType);
			// Types 0 and 1 carry no width value, so \trwWidth is only written above 1.
			if (rtfType > 1)
				buffer.Append(@"\trwWidth" + width);

			if (rowProps.getTwipsBefore() > 0)
				buffer.Append(@"\trftsWidthB3\trwWidthB" + rowProps.getTwipsBefore());
			if (rowProps.getTwipsAfter() > 0)
				buffer.Append(@"\trftsWidthA3\trwWidthA" + rowProps.getTwipsAfter());
			if ((row != null) && row.getProps().isCalculatedHeader())
				buffer.Append(@"\trhdr");
			if (rowProps.getCalculatedKeepTogether())
				buffer.Append(@"\trkeep");
			if (rowProps.getCalculatedKeepWithNext())
				buffer.Append(@"\trkeepfollow");
			if (tableProps.isCalculatedAutoFit())
				buffer.Append(@"\trautofit1");
			if (tableProps.getCalculatedCellSpacing() > 0)
			{
				string cs = tableProps.getCalculatedCellSpacing().ToString();
				buffer.Append(@"\trspdl" + cs + @"\trspdt" + cs + @"\trspdb" + cs + @"\trspdr" + cs);
				buffer.Append(@"\trspdfl3\trspdft3\trspdfb3\trspdfr3");
			}
			buffer.Append(@"\trpaddl" + tableProps.getCalculatedPadding().getLeft());
			buffer.Append(@"\trpaddr" + tableProps.getCalculatedPadding().getRight());
			if (tableProps.getCalculatedPadding().getTop() != 0)
				buffer.Append(@"\trpaddt" + tableProps.getCalculatedPadding().getTop());
			if (tableProps.getCalculatedPadding().getBottom() != 0)
				buffer.Append(@"\trpaddb" + tableProps.getCalculatedPadding().getBottom());
			buffer.Append(@"\trpaddfl3");
			buffer.Append(@"\trpaddfr3");
			if (tableProps.getCalculatedPadding().getTop() != 0)
				buffer.Append(@"\trpaddft3");
			if (tableProps.getCalculatedPadding().getBottom() != 0)
				buffer.Append(@"\trpaddfb3");
			buffer.Append("\r\n");

			BorderProperty border = tableProps.getCalculatedBorder();

			if (border.getTop() != null)
				_doBorder(@"trbrdrt", border.getTop());
			if (border.getLeft() != null)
				_doBorder(@"trbrdrl", border.getLeft());
			if (border.getRight() != null)
				_doBorder(@"trbrdrr", border.getRight());

			buffer.Append("\r\n");

			if (border.getBottom() != null)
				_doBorder(@"trbrdrb", border.getBottom());
			if (border.getHorizontal() != null)
				_doBorder(@"trbrdrh", border.getHorizontal());
			if (border.getVertical() != null)
				_doBorder(@"trbrdrv", border.getVertical());

			buffer.Append("\r\n");
			// The shared buffer is flushed and cleared here because _doBorder appends into it.
			outStream.write(buffer.ToString());
			buffer.Length = 0;
		}

		//   * Make sure the passed in paragraph properties are up to date.
		//     *
		//     * @param props
		//     * the paragraph properties.
		//     * @return true if written successfully. Override.
		//     * @throws java.io.IOException
		//     * on error.
		private bool buildStylePara(ElementParaProps props)
		{
			if (doc.getHeader().isBidi())
				outStream.write(props.getCalculatedBidi() ? "\\rtlpar" : "\\ltrpar");

			// '*' is treated as left and 'd' as justified; any other value writes no alignment.
			switch (props.getCalculatedAlignment().getValue())
			{
				case '*':
				case 'l':
					outStream.write("\\ql");
					break;

				case 'r':
					outStream.write("\\qr");
					break;

				case 'c':
					outStream.write("\\qc");
					break;

				case 'd':
				case 'j':
					outStream.write("\\qj");
					break;
			}

			int left = props.getActualLeftIndent();
			if (!props.getCalculatedBidi())
			{
				outStream.write("\\fi" + (props.getActualFirstIndent() - left) + "\\li" + left);
				outStream.write("\\ri" + props.getCalculatedIndent().getRight());
			}
			else
			{
				outStream.write("\\fi" + (props.getActualFirstIndent() - left) + "\\li" + props.getCalculatedIndent().getRight());
				outStream.write("\\ri" + left);
			}
			outStream.write(props.getCalculatedWidows() ? "\\widctlpar" : "\\nowidctlpar");
			if (props.getCalculatedKeepTogether())
				outStream.write(@"\keep");
			if (props.getCalculatedKeepWithNext())
				outStream.write(@"\keepn");
			if (props.getCalculatedPageBreakBefore())
				outStream.write(@"\pagebb");

			if (props.getCalculatedSpacing().getBefore().intValue() != 0)
				outStream.write(@"\sb" + props.getCalculatedSpacing().getBefore());
			if (props.getCalculatedSpacing().getLine().intValue() != 0)
			{
				switch (props.getCalculatedSpacing().getLineRule().intValue())
				{
					case 1:
						outStream.write(@"\sl" + props.getCalculatedSpacing().getLine());
						break;

					case -1:
						// A negative \sl means an exact line height, as opposed to an at-least
						// one.
						outStream.write(@"\sl" + -(props.getCalculatedSpacing().getLine().intValue()));
						break;

					case 0:
						// 240 is single spacing in multiple mode, so it needs no output.
						if (props.getCalculatedSpacing().getLine().intValue() != 240)
						{
							outStream.write(@"\slmult1");
							outStream.write(@"\sl" + props.getCalculatedSpacing().getLine());
						}
						break;
				}
			}
			if (props.getCalculatedSpacing().getAfter().intValue() != 0)
				outStream.write(@"\sa" + props.getCalculatedSpacing().getAfter());

			if (props.getOutlineLevel() != null)
				outStream.write(@"\outlinelevel" + props.getOutlineLevel());

			_doBorder(@"brdrt", props.getCalculatedBorder().getTop());
			_doBorder(@"brdrl", props.getCalculatedBorder().getLeft());
			_doBorder(@"brdrb", props.getCalculatedBorder().getBottom());
			_doBorder(@"brdrr", props.getCalculatedBorder().getRight());
			// _doBorder only appends to buffer, so it is written and cleared here.
			outStream.write(buffer.ToString());
			buffer.Length = 0;

			if ((props.getCalculatedBackground().getShadingPercent() != null) && (props.getCalculatedBackground().getShadingPercent().intValue() != 0))
				outStream.write(@"\shading" + props.getCalculatedBackground().getShadingPercent());

			if (props.getCalculatedBackground().getBackPattern() != null)
			{
				switch (props.getCalculatedBackground().getBackPattern().intValue())
				{
					case Background.HORZ:
						outStream.write(@"\bghoriz");
						break;

					case Background.VERT:
						outStream.write(@"\bgvert");
						break;

					case Background.FWD_DIAG:
						outStream.write(@"\bgfdiag");
						break;

					case Background.BACK_DIAG:
						outStream.write(@"\bgbdiag");
						break;

					case Background.CROSS:
						outStream.write(@"\bgcross");
						break;

					case Background.DIAG_CROSS:
						outStream.write(@"\bgdcross");
						break;

					case Background.DK_HORZ:
						outStream.write(@"\bgdkhoriz");
						break;

					case Background.DK_VERT:
						outStream.write(@"\bgdkvert");
						break;

					case Background.DK_FWD_DIAG:
						outStream.write(@"\bgdkfdiag");
						break;

					case Background.DK_BACK_DIAG:
						outStream.write(@"\bgdkbdiag");
						break;

					case Background.DK_CROSS:
						outStream.write(@"\bgdkcross");
						break;

					case Background.DK_DIAG_CROSS:
						outStream.write(@"\bgdkdcross");
						break;
				}
			}
			if ((props.getCalculatedBackground() != null) && (props.getCalculatedBackground().getColorPattern() != null))
			{
				outStream.write(@"\cfpat" + doc.getHeader().getColor(props.getCalculatedBackground().getRgbPattern(null)));
				if (props.getCalculatedBackground().getColorBackground() != null)
					outStream.write(@"\cbpat" + doc.getHeader().getColor(props.getCalculatedBackground().getRgbBackground(null)));
			}

			if (props.isList())
			{
				ParaSubList sub = doc.getHeader().getSubListByIndex(props.getCalculatedListIndex().getIndex(), props.getCalculatedListLevel());
				// The list level's first tab is added unless the paragraph clears it.
				if ((sub != null) && sub.hasTabs())
				{
					int pos = sub.getTabList().getTab(0).getPosition();
					if (!props.getCalculatedTabList(null).isTabCleared(pos))
						outStream.write(@"\tx" + pos);
				}
			}

			for (java.util.ListIterator ii = props.getCalculatedTabList(null).listIterator(); ii.hasNext();)
			{
				TabAttributes tab = (TabAttributes)ii.next();
				// 'x' marks a cleared tab, which writes nothing.
				if (tab.getTabStop() == 'x')
					continue;
				switch (tab.getTabStop())
				{
					case 'c':
						outStream.write(@"\tqc");
						break;

					case 'r':
						outStream.write(@"\tqr");
						break;
				}
				switch (tab.getLeader())
				{
					case '\'':
					case '.':
						outStream.write(@"\tldot");
						break;

					case '-':
						outStream.write(@"\tlhyph");
						break;

					case '_':
						outStream.write(@"\tlul");
						break;
				}
				outStream.write(@"\tx" + tab.getPosition());
			}

			if (doc.getHeader().isBidi())
				outStream.write(props.getCalculatedBidi() ? "\\rtlch" : "\\ltrch");
			return true;
		}

		/// <summary> State of writing. Used to avoid repeatedly reopening and closing character properties
		/// when duplicated in sucession by text
		/// 
		/// </summary>
		/// <returns> state being generated now.
		/// </returns>
		private BodyState stateOn()
		{
			return (BodyState)state[(state.Count - 1)];
		}

		/// <summary> Write out the RTF field lands to make the passed in character have those properties.
		/// 
		/// </summary>
		/// <param name="run">properties to set.
		/// </param>
		/// <param name="compare">defaults to compare with.
		/// </param>
		/// <param name="alwaysSize">write the font size even if unchanged.</param>
		/// <param name="alwaysFont">write the font even if unchanged.</param>
		/// <param name="includeVertAlign">include vertical alignment, emboss and engrave.</param>
		private bool buildStyleChar(ElementChar run, ElementChar compare, bool alwaysSize, bool alwaysFont, bool includeVertAlign)
		{
			StringBuilder buffer = new StringBuilder();

			if (run.getStyle() != null)
				buffer.Append(@"\cs" + doc.getHeader().getStyle(run.getStyle()).getNum());

			bool ltr = false;
			// Direction is rewritten when it changes, or in a bidi document when the run goes
			// against the paragraph; when rewritten (ltr true) every property below is written
			// again.
			if ((run.ltr != compare.ltr) || (doc.getHeader().isBidi() && (run.ltr.booleanValue() == stateOn().paraState.getProps().getCalculatedBidi())))
			{
				buffer.Append(run.ltr.booleanValue() ? @"\ltrch" : @"\rtlch");
				ltr = true;
			}
			if (run.ltr.booleanValue()) //LTR (not bidi)
			{
				if (ltr || run.isBoldByCharset() != compare.isBoldByCharset())
					buffer.Append(run.isBold() ? @"\b" : @"\b0");
				if (ltr || run.isItalicByCharset() != compare.isItalicByCharset())
					buffer.Append(run.isItalic() ? @"\i" : @"\i0");
				if (ltr || alwaysFont || !run.getFontNameByCharset().Equals(compare.getFontNameByCharset()))
				{
					if (doc.getHeader().getFont(run.getFontNameByCharset()) != null)
						buffer.Append(@"\f" + doc.getHeader().getFont(run.getFontNameByCharset()).getNum());
				}
				if (ltr || alwaysSize || run.getCalculatedFontSize() != compare.getCalculatedFontSize())
					buffer.Append(@"\fs" + run.getCalculatedFontSize());
				if (ltr || ((run.getCalculatedLang().getLatin() != null) && !run.getCalculatedLang().getLatin().Equals(compare.getCalculatedLang().getLatin())))
					buffer.Append(@"\lang" + CharsetTranslate.LocaleToCode(run.getCalculatedLang().getLatin()));
			}
			else //bidi
			{
				if (ltr || run.isBoldCs() != compare.isBoldCs())
					buffer.Append(run.isBoldCs() ? @"\b" : @"\b0");
				if (ltr || run.isItalicCs() != compare.isItalicCs())
					buffer.Append(run.isItalicCs() ? @"\i" : @"\i0");
				if (ltr || alwaysFont || (!run.getFullyPopulatedFont().getCs().Equals(compare.getFullyPopulatedFont().getCs())))
					buffer.Append(@"\f" + doc.getHeader().getFont(run.getFullyPopulatedFont().getCs()).getNum());
				if (ltr || alwaysSize || run.getCalculatedFontSizeCs() != compare.getCalculatedFontSizeCs())
					buffer.Append(@"\fs" + run.getCalculatedFontSizeCs());
				if (ltr || ((run.getCalculatedLang().getBidi() != null) && !run.getCalculatedLang().getBidi().Equals(compare.getCalculatedLang().getBidi())))
					buffer.Append(@"\lang" + CharsetTranslate.LocaleToCode(run.getCalculatedLang().getBidi()));
			}
			if (run.isHidden() != compare.isHidden())
				buffer.Append(run.isHidden() ? @"\v" : @"\v0");
			if ((run.getCalculatedLang().getEastAsia() != null) && !run.getCalculatedLang().getEastAsia().Equals(compare.getCalculatedLang().getEastAsia()))
				buffer.Append(@"\langfe" + CharsetTranslate.LocaleToCode(run.getCalculatedLang().getEastAsia()));
			RgbColor aa = run.getCalculatedBackColor();
			RgbColor bb = compare.getCalculatedBackColor();
			// Written when one side has a highlight and the other not, or both have different
			// colours.
			if ((aa == null ? 0 : 1) != (bb == null ? 0 : 1) || (aa != null && !aa.Equals(bb)))
				buffer.Append(@"\highlight" + doc.getHeader().getColor(run.getCalculatedBackColor()));
			if (!run.getCalculatedForeColor().Equals(compare.getCalculatedForeColor()))
				buffer.Append(@"\cf" + doc.getHeader().getColor(run.getCalculatedForeColor()));
			if (run.getCalculatedScaleChars() != compare.getCalculatedScaleChars())
				buffer.Append(@"\charscalex" + run.getCalculatedScaleChars());
			if (!run.getCalculatedUnderline().getColor().Equals(compare.getCalculatedUnderline().getColor()))
				buffer.Append(@"\ulc" + doc.getHeader().getColor(run.getCalculatedUnderline().getColor().getRgbColor(null,null)));
			if (run.isAllCaps() != compare.isAllCaps())
				buffer.Append(run.isAllCaps() ? @"\caps" : @"\caps0");
			if (run.isSmallCaps() != compare.isSmallCaps())
				buffer.Append(run.isSmallCaps() ? @"\scaps" : @"\scaps0");
			if (run.isCalculatedShadow() != compare.isCalculatedShadow())
				buffer.Append(run.isCalculatedShadow() ? @"\shadow" : @"\shadow0");
			if (run.isOutline() != compare.isOutline())
				buffer.Append(run.isOutline() ? @"\outl" : @"\outl0");
			// These need to be in the right order
			if (run.getCalculatedStrikeThrough() != compare.getCalculatedStrikeThrough())
			{
				switch (compare.getCalculatedStrikeThrough())
				{
					case ElementChar.STRIKE_SINGLE:
						buffer.Append(@"\strike0");
						break;

					case ElementChar.STRIKE_DOUBLE:
						buffer.Append(@"\striked0");
						break;
				}
				switch (run.getCalculatedStrikeThrough())
				{
					case ElementChar.STRIKE_SINGLE:
						buffer.Append(@"\strike");
						break;

					case ElementChar.STRIKE_DOUBLE:
						buffer.Append(@"\striked1");
						break;
				}
			}
			if (run.getCalculatedUnderline().getType() != compare.getCalculatedUnderline().getType())
			{
				switch (run.getCalculatedUnderline().getType())
				{
					case UnderlineProperty.UNDER_NONE:
						buffer.Append(@"\ul0");
						break;

					case UnderlineProperty.UNDER_SINGLE:
						buffer.Append(@"\ul");
						break;

					case UnderlineProperty.UNDER_DOUBLE:
						buffer.Append(@"\uldb");
						break;

					case UnderlineProperty.UNDER_THICK:
						buffer.Append(@"\ulth");
						break;

					case UnderlineProperty.UNDER_WORDS:
						buffer.Append(@"\ulw");
						break;
				}
			}
			if (includeVertAlign)
			{
				if (run.getCalculatedVertAlign() != compare.getCalculatedVertAlign())
				{
					if (run.getCalculatedVertAlign() == 2)
						buffer.Append(@"\sub");
					else if (run.getCalculatedVertAlign() == 1)
						buffer.Append(@"\super");
				}
				if (run.isEmboss() && (run.isEmboss() != compare.isEmboss()))
					buffer.Append(@"\embo");
				if (run.isCalculatedEngrave() && (run.isCalculatedEngrave() != compare.isCalculatedEngrave()))
					buffer.Append(@"\impr");
			}
			if (buffer.Length > 0)
			{
				outStream.write(buffer.ToString());
				return true;
			}
			return false;
		}

		/// <summary> Converts the bullet text of a list level into the rtf leveltext string.
		/// 
		/// </summary>
		/// <param name="subList">the list level.
		/// </param>
		/// <returns> the RTF string corresponding to same.
		/// </returns>
		private string getRtfBullet(ParaSubList subList)
		{
			string bullet = subList.getBullet(false);
			int[] nums = subList.getNumbers();
			StringBuilder buffer = new StringBuilder(@"\'");
			bool needspace = false;
			int cnt = 0;
			for (int i = 0; i < bullet.Length; i++)
			{
				int p = -1;
				for (int j = 0; j < nums.Length; j++)
				{
					if (nums[j] == i)
					{
						// Maps a placeholder position to a zero-based level number counted back
						// from this level; with 3 placeholders on level 2, the first (j=0) gives
						// 0+2+1-3=0.
						p = (j + subList.getLevel() + 1) - nums.Length;
						break;
					}
				}
				if (p != -1)
				{
					// Only single-digit levels give a valid two-digit hex code here; a p of 10 or
					// more would produce three characters.
					buffer.Append(@"\'0" + p);
				}
				else if (bullet[i] <= 127)
				{
					if (needspace)
					{
						buffer.Append(' ');
						needspace = false;
					}
					buffer.Append(bullet[i]);
				}
				else
				{
					buffer.Append(@"\u");
					buffer.Append(((short)bullet[i]));
					needspace = true;
				}
				cnt++;
			}
			// The count is inserted as hex right after the leading \' so the level text starts
			// with its own length; for 3 characters "3" is inserted, then a leading '0' makes
			// \'03.
			buffer.Insert(2, cnt.ToString("x"));
			// Pads a single hex digit to two; counts of 16 and above already give two digits.
			if (cnt <= 15)
				buffer.Insert(2, '0');

			return buffer.ToString();
		}

		/// <summary> Converts an array of number level placements into the rtf string.
		/// 
		/// </summary>
		/// <param name="levels">the array such as would be returned from a ElementPictBullet.getLevels method.
		/// </param>
		/// <returns> the RTF string corresponding to the numbers; never null.
		/// </returns>
		private string getRtfNumbers(int[] levels)
		{
			if ((levels == null) || (levels.Length == 0))
				return "";
			StringBuilder buffer = new StringBuilder();
			for (int i = 0; (i < levels.Length); i++)
			{
				if (levels[i] != -1)
					buffer.Append(@"\'" + (levels[i] >= 15 ? "" : "0") + (levels[i] + 1).ToString("x"));
			}
			return buffer.ToString();
		}

		/// <summary> Write out the RTF field lands to make the passed in character have the style of the passed in
		/// character.
		/// 
		/// </summary>
		/// <param name="run">properties to set.
		/// </param>
		/// <returns> true if anything was written.
		/// </returns>
		private bool buildStyleChar(ElementChar run)
		{
			StringBuilder buffer = new StringBuilder();

			if (run.getStyle() != null)
				buffer.Append(@"\cs" + doc.getHeader().getStyle(run.getStyle()).getNum());

			if (run.getBold() != null)
				buffer.Append(run.isBoldByCharset() ? @"\b" : @"\b0");

			if (run.getItalic() != null)
				buffer.Append(run.isItalicByCharset() ? @"\i" : @"\i0");

			if (run.getHidden() != null)
				buffer.Append(run.isHidden() ? @"\v" : @"\v0");

			FontAttributes font = doc.getHeader().getFont(run.getCalculatedFont().getAscii());
			if (font != null)
				buffer.Append(@"\f" + font.getNum());
			if (run.getCalculatedFont().getCs() != null)
			{
				font = doc.getHeader().getFont(run.getCalculatedFont().getCs());
				if (font != null)
					buffer.Append(@"\af" + font.getNum());
			}

			if (run.getFontSize() != null)
				buffer.Append(@"\fs" + run.getCalculatedFontSize());
			if (run.getFontSizeCs() != null)
				buffer.Append(@"\afs" + run.getCalculatedFontSizeCs());
			if (run.getCalculatedLang().getLatin() != null)
				buffer.Append(@"\lang" + CharsetTranslate.LocaleToCode(run.getCalculatedLang().getLatin()));
			if (run.getCalculatedLang().getEastAsia() != null)
				buffer.Append(@"\langfe" + CharsetTranslate.LocaleToCode(run.getCalculatedLang().getEastAsia()));
			if (run.ltr != null)
				buffer.Append(run.ltr.booleanValue() ? @"\ltrch" : @"\rtlch");

			if (run.getCalculatedBackColor() != null)
				buffer.Append(@"\highlight" + doc.getHeader().getColor(run.getCalculatedBackColor()));
			if (run.getCalculatedForeColor() != null)
				buffer.Append(@"\cf" + doc.getHeader().getColor(run.getCalculatedForeColor()));

			if (run.getScaleChars() != null)
				buffer.Append(@"\charscalex" + run.getScaleChars());

			if (run.getCalculatedUnderline().getColor() != null)
				buffer.Append(@"\ulc" + doc.getHeader().getColor(run.getCalculatedUnderline().getColor().getRgbColor(null, null)));

			if (run.getAllCaps() != null)
				buffer.Append(run.isAllCaps() ? @"\caps" : @"\caps0");

			if (run.getSmallCaps() != null)
				buffer.Append(run.isSmallCaps() ? @"\scaps" : @"\scaps0");
			if (run.getShadow() != null)
				buffer.Append(run.isCalculatedShadow() ? @"\shadow" : @"\shadow0");

			if (run.getOutline() != null)
				buffer.Append(run.isOutline() ? @"\outl" : @"\outl0");

			if (run.getStrikeThrough() != null)
			{
				switch (run.getStrikeThrough().intValue())
				{
					case ElementChar.STRIKE_NONE:
						buffer.Append(@"\strike0\striked0");
						break;

					case ElementChar.STRIKE_SINGLE:
						buffer.Append(@"\strike");
						break;

					case ElementChar.STRIKE_DOUBLE:
						buffer.Append(@"\striked1");
						break;
				}
			}
			if (run.getUnderline() != null)
			{
				switch (run.getUnderline().getType())
				{
					case UnderlineProperty.UNDER_NONE:
						buffer.Append(@"\ul0");
						break;

					case UnderlineProperty.UNDER_SINGLE:
						buffer.Append(@"\ul");
						break;

					case UnderlineProperty.UNDER_DOUBLE:
						buffer.Append(@"\uldb");
						break;

					case UnderlineProperty.UNDER_THICK:
						buffer.Append(@"\ulth");
						break;

					case UnderlineProperty.UNDER_WORDS:
						buffer.Append(@"\ulw");
						break;
				}
			}
			if (buffer.Length > 0)
			{
				outStream.write(buffer.ToString());
				return true;
			}
			return false;
		}

		/// <summary> Close the open character run, if any.</summary>
		private void closeCharRun()
		{
			if (!stateOn().inCharRun)
				return;
			outStream.write("}");
			stateOn().inCharRun = false;
		}

		/// <summary> Write out the section's columns.
		/// 
		/// </summary>
		/// <param name="ps">the section contains the columns to use.
		/// </param>
		/// <throws>  IOException on any write error. </throws>
		private void writeSectColumns(ElementSection ps)
		{
			if (ps.getColumns().isColumns())
			{
				outStream.write("\\cols" + ps.getColumns().getNumColumns() + "\\colsx" + ps.getColumns().getColumn(0).getSpace());
				if (!ps.getColumns().isColumnsEqual())
				{
					for (int i = 0; i < ps.getColumns().getNumColumns() - 1; i++)
					{
						outStream.write("\\colno" + (i + 1) + "\\colw" + ps.getColumns().getColumn(i).getWidth() + "\\colsr" + ps.getColumns().getColumn(i).getSpace());
					}
					outStream.write("\\colno" + ps.getColumns().getNumColumns() + "\\colw" + ps.getColumns().getColumn(ps.getColumns().getNumColumns() - 1).getWidth());
				}
			}
		}

		/// <summary> Write out the page border (if it exists) for the passed in section.
		/// 
		/// </summary>
		/// <throws>  IOException on any write error. </throws>
		private void buildPageBorder(ElementSection sect)
		{
			if (!sect.getCalculatedBorder().getLeft().isNil() || !sect.getCalculatedBorder().getTop().isNil() || !sect.getCalculatedBorder().getRight().isNil() || !sect.getCalculatedBorder().getBottom().isNil())
			{
				outStream.write(@"\pgbrdropt32");
				_doBorder(@"pgbrdrt", sect.getCalculatedBorder().getTop());
				_doBorder(@"pgbrdrl", sect.getCalculatedBorder().getLeft());
				_doBorder(@"pgbrdrb", sect.getCalculatedBorder().getBottom());
				_doBorder(@"pgbrdrr", sect.getCalculatedBorder().getRight());
				outStream.write("\r\n");
			}
		}

		/// <summary> Find all the colors used in a background and add to the color pallete.
		/// 
		/// </summary>
		/// <param name="background">the background to examine.
		/// </param>
		/// <param name="colorTable">result: set of colors.
		/// </param>
		private void backgroundColors(Background background, java.util.Map colorTable)
		{
			// A back pattern of -1 means the background is skipped entirely.
			if ((background == null) || ((background.getBackPattern() != null) && (background.getBackPattern().intValue() == -1)))
				return;
			if (background.getColorBackground() != null)
				colorTable.put(background.getRgbBackground(null), null); // add or replace existing
			if (background.getColorPattern() != null)
				colorTable.put(background.getRgbPattern(null), null); // add or replace existing
		}

		/// <summary> Write a paragraph in RTF. Call this once you have the para element.
		/// 
		/// </summary>
		/// <param name="para">the para to write.
		/// </param>
		/// <param name="tableDepth">the table depth to use. if -1, not in a table.
		/// </param>
		/// <param name="inSection">must be in a section (no eof).
		/// </param>
		/// <throws>  IOException on any write error. </throws>
		internal virtual void doPara(ElementPara para, int tableDepth, bool inSection)
		{
			if (!inSection && para.isCollapsed())
				return;
			// Marks the enclosing cell (depth-1 in the table stack) as holding a paragraph so
			// buildCellEnd does not add one.
			if (tableDepth > 0)
				setCellWritten(tableDepth - 1, true);
			outStream.write(@"\pard\plain");
			if ((para.getProps().getStyle() != null) && (para.getProps().getStyle().Length > 0))
				outStream.write(@"\s" + doc.getHeader().getStyle(para.getProps().getStyle()).getNum());
			buildStylePara(para.getProps());
			stateOn().firstCharInPara = true;
			if ((tableDepth > 0) && isTable())
			{
				outStream.write(@"\intbl");
				// Nesting depth 1 is the default, so \itap is written only for nested tables.
				if (tableDepth != 1)
					outStream.write(@"\itap" + tableDepth);
			}

			if (para.getProps().isList())
				outStream.write(@"\ls" + para.getProps().getCalculatedListIndex().getIndex() + @"\ilvl" + para.getProps().getCalculatedListLevel());
			// The character state resets to plain at each paragraph, matching \plain written
			// above.
			stateOn().charState.assign(stateOn().charPlain);
			stateOn().charState.ltr = java.lang.Boolean.valueOf(!para.getProps().getCalculatedBidi());
			stateOn().paraState.assign(para);
			stateOn().paraState.setParent(para.getParent());
			stateOn().prevPara = para;
		}

		/// <summary> Write out the RTF field lands to make the passed in border properties.
		/// 
		/// </summary>
		/// <param name="name">the field type of a border.
		/// </param>
		/// <param name="border">a border to draw.
		/// </param>
		private void _doBorder(string name, Border border)
		{
			if (border.isNil())
				return;
			switch (border.getType())
			{
				case Border.NONE:
				case Border.NIL:
					// None and nil borders write \brdrnone and return without width or colour.
					buffer.Append(@"\" + name + @"\brdrnone");
					return;

				case Border.type_single:
					buffer.Append(@"\" + name + @"\brdrs");
					break;

				case Border.type_thick:
					buffer.Append(@"\" + name + @"\brdrth");
					break;

				case Border.type_double:
					buffer.Append(@"\" + name + @"\brdrdb");
					break;

				case Border.type_inset:
					buffer.Append(@"\" + name + @"\brdrinset");
					break;

				case Border.type_outset:
					buffer.Append(@"\" + name + @"\brdroutset");
					break;

				case Border.type_triple:
					buffer.Append(@"\" + name + @"\brdrtriple");
					break;

				case Border.type_dotted:
					buffer.Append(@"\" + name + @"\brdrdot");
					break;

				case Border.type_dashSmallGap:
					buffer.Append(@"\" + name + @"\brdrdashsm");
					break;

				case Border.type_dashed:
					buffer.Append(@"\" + name + @"\brdrdash");
					break;

				// Unknown border types write nothing.
				default:
					return;
			}
			if ((border.isShadow() != null) && border.isShadow().booleanValue())
				buffer.Append(@"\brdrsh");
			if ((border.getSpace() != null) && (border.getSpace().intValue() > 0))
				buffer.Append(@"\brsp" + border.getSpace());
			if (border.getColor() != null)
				buffer.Append(@"\brdrcf" + doc.getHeader().getColor(border.getColor().getRgbColor(null, null)));
			buffer.Append(@"\brdrw" + border.getWidthTwips());
		}

		/// <summary> This does any paragraph ending. The second+ time (without a para or table start/end between) it is called,
		/// it does nothing. This allows a paragraph only to be defined if used.
		/// </summary>
		/// <throws>  IOException on any write error. </throws>
		internal virtual void doPrevPara()
		{
			if (stateOn().prevPara == null)
				return;
			buildStyleChar(stateOn().charState, stateOn().charParaStart, false, false, false);
			outStream.write(@"\par" + "\r\n");
			stateOn().prevPara = null;
		}

		private void doTable(ElementTable table, ElementRow row, bool inTableEnd)
		{
			setWritten(true);
			int rowNum;
			if (!inTableEnd)
				rowNum = rowNumOn() - 1;
			else
				rowNum = (((TablePos)getObject(getDepth() - 2)).rowOn) - 1;

			// \trleft subtracts the left padding and twice the cell spacing from the row start.
			outStream.write(@"\trowd\irow" + rowNum + @"\irowband" + rowNum + (table.getProps().ltr != null && !table.getProps().ltr.booleanValue() ? @"\rtlrow" : "") + @"\trgaph" + table.getProps().getCalculatedPadding().getLeft() + @"\trleft" + (table.getProps().getCalculatedLeftMargin() + row.getProps().getTwipsBefore() - table.getProps().getCalculatedPadding().getLeft() - table.getProps().getCalculatedCellSpacing() * 2));
			if (row.getProps().getCalculatedHeight() != 0)
				outStream.write(@"\trrh" + row.getProps().getCalculatedHeight());
			if (table.getProps().getCalculatedAlignment().getValue() != '*')
				outStream.write(@"\trq" + table.getProps().getCalculatedAlignment().getValue());

			if (table.isAbsPositioned())
			{
				switch (table.getPositionVerticalRelative().getValue())
				{
					case 2: // page
						outStream.write(@"\tpvpg");
						break;

					case 20: // paragraph
						outStream.write(@"\tpvpara");
						break;

					default:
						outStream.write(@"\tpvmrg");
						break;
				}
				switch (table.getPositionHorizontalRelative().getValue())
				{
					case 2: // page
						outStream.write(@"\tphpg");
						break;

					case 10: // column
						outStream.write(@"\tphcol");
						break;

					default:
						outStream.write(@"\tphmrg");
						break;
				}
				switch (table.getPositionHorizontal().getValue())
				{
					case 'l':
						net.obteren.env.TRAP.trap();
						outStream.write(@"\tposxl");
						break;

					case 'c':
						outStream.write(@"\tposxc");
						break;

					case 'r':
						net.obteren.env.TRAP.trap();
						outStream.write(@"\tposxr");
						break;

					default:
						outStream.write(@"\tposx" + table.getLeft());
						break;
				}
				switch (table.getPositionVertical().getValue())
				{
					case 't':
						outStream.write(@"\tposyt");
						break;

					case 'j':
						net.obteren.env.TRAP.trap();
						outStream.write(@"\tposyc");
						break;

					case 'b':
						net.obteren.env.TRAP.trap();
						outStream.write(@"\tposyb");
						break;

					default:
						outStream.write(@"\tposy" + table.getTop());
						break;
				}
				if (table.getProps().getCalculatedPadding().getLeft() != 0)
					outStream.write(@"\tdfrmtxtLeft" + table.getProps().getCalculatedPadding().getLeft());
				if (table.getProps().getCalculatedPadding().getTop() != 0)
					outStream.write(@"\tdfrmtxtTop" + table.getProps().getCalculatedPadding().getTop());
				if (table.getProps().getCalculatedPadding().getRight() != 0)
					outStream.write(@"\tdfrmtxtRight" + table.getProps().getCalculatedPadding().getRight());
				if (table.getProps().getCalculatedPadding().getBottom() != 0)
					outStream.write(@"\tdfrmtxtBottomt" + table.getProps().getCalculatedPadding().getBottom());
			}

			doTableProps(row, row.getProps(), table.getProps());

			int leftEdge = table.getProps().getCalculatedLeftMargin() + row.getProps().getTwipsBefore();
			int cellSpacing = table.getProps().getCalculatedCellSpacing();
			for (int i = 0; i < row.getNumCells(); i++)
			{
				ElementCell cell = row.getCell(i);
				// Outer cells carry three spacings and inner ones two, subtracted from their width
				// in doCell.
				doCell(leftEdge, cell, (cell.isFirstCell() || cell.isLastCell()) ? 3 * cellSpacing : 2 * cellSpacing);
				// Cell right edges accumulate; widths 2000 and 3000 from leftEdge 0 give
				// \cellx2000 and \cellx5000.
				leftEdge += cell.getProps().getCalculatedWidth().getWidth().intValue();
			}
		}

		private void setWritten(bool value)
		{
			((RtfOutputBuilder.TablePos)getObject()).rowWritten = value;
		}

		private void incRow()
		{
			RtfOutputBuilder.TablePos pos = (RtfOutputBuilder.TablePos)getObject();
			pos.rowOn = pos.rowOn + 1;
		}

		private void setCellWritten(bool value)
		{
			((RtfOutputBuilder.TablePos)getObject()).cellWritten = value;
		}

		private bool isWritten()
		{
			return ((RtfOutputBuilder.TablePos)getObject()).rowWritten;
		}

		private bool isCellWritten()
		{
			return ((RtfOutputBuilder.TablePos)getObject()).cellWritten;
		}

		/// <summary> Add a paragraph before if one exists in this cell.
		/// 
		/// </summary>
		/// <param name="body">the body to check.
		/// </param>
		/// <param name="depth">the ident to use for the table.
		/// </param>
		/// <throws>  IOException on any write error. </throws>
		private void addPrevPara(ListBody body, int depth)
		{
			java.util.ListIterator it = body.listIterator(body.size());
			while (it.hasPrevious())
			{
				Element ce = (Element)it.previous();
				if (ce.getType() == Element.TYPE_PARA)
				{
					doPara((ElementPara)ce, depth, true);
					return;
				}
			}
			// With no paragraph in the cell, the in-table marker alone still places the cell at
			// the right depth.
			outStream.write(@"\intbl\itap" + depth + " ");
		}

		/// <summary> Convert a string to rtf text. This involves replacing various special characters with their rtf escaped
		/// equivalent.
		/// 
		/// </summary>
		/// <param name="codepage">the character set.
		/// </param>
		/// <param name="str">the string to convert.
		/// </param>
		/// <returns> the string converted.
		/// </returns>
		private string convertToRtfText(int codepage, string str)
		{
			StringBuilder s = new StringBuilder();
			bool needsSpace = false;
			for (int i = 0; i < str.Length; i++)
			{
				switch (str[i])
				{
					case '\\':
						s.Append(@"\\");
						break;

					case '{':
						s.Append(@"\{");
						break;

					case '}':
						s.Append(@"\}");
						break;

					case '\u00a0': // nbsp
						s.Append(@"\~");
						break;

					case '\u00ad': // softhyphen
						s.Append(@"\-");
						break;

					case '\u2002': // enspace
						s.Append(@"\enspace ");
						break;

					case '\u2003': // emspace
						s.Append(@"\emspace ");
						break;

					case '\u2009': // thin space
						s.Append(@"\qmspace ");
						break;

					case '\u2011': // non breaking hyphen
						s.Append(@"\_");
						break;

					case '\u2013': // endash
						s.Append(@"\endash ");
						break;

					case '\u2014': // emdash
						s.Append(@"\emdash ");
						break;

					case '\u2018': // opening single quote
						s.Append(@"\lquote ");
						break;

					case '\u2019': // closing single quote
						s.Append(@"\rquote ");
						break;

					case '\u201c': // opening double quote
						s.Append(@"\ldblquote ");
						break;

					case '\u201d': // closing double quote
						s.Append(@"\rdblquote ");
						break;

					case '\u2022':
						s.Append(@"\bullet ");
						break;

					default:
						if (str[i] <= 127)
							s.Append(str[i]);
						else
						{
							string uni = @"\u" + ((short)str[i]);
							if (codepage == 0)
							{
								if (needsSpace)
								{
									s.Append(@"\uc0 ");
									needsSpace = false;
								}

								s.Append(uni).Append(' ');
							}
							else
							{
								int charCode = CharsetTranslate.charToInt(str[i], codepage);
								if ((charCode == 0) || (charCode == 63))
								{
									// Masks to 0..65535 so the value is the unsigned code unit
									// regardless of char-to-int conversion.
									charCode = str[i] & 65535;
									if (charCode <= 255)
									{
										s.Append(@"\'" + charCode.ToString("x"));
									}
									else
									{
										if (needsSpace)
										{
											s.Append(@"\uc0 ");
											needsSpace = false;
										}

										s.Append(uni).Append(' ');
									}
								}
								else if (charCode <= 255)
								{
									s.Append(@"\uc1" + uni + @"\'" + charCode.ToString("x"));
									needsSpace = true;
								}
								else
								{
									s.Append(@"\uc2" + uni + @"\'" + (charCode >> 8).ToString("x") + @"\'" + (charCode & 255).ToString("x"));
									needsSpace = true;
								}
							}
						}
						break;
				}
			}
			if (needsSpace)
				s.Append(@"\uc0 ");

			return s.ToString();
		}

		/// <summary> Sets the cell of table level '<code>depth</code>' as written or not.
		/// 
		/// </summary>
		/// <param name="depth">the table level.
		/// </param>
		/// <param name="value">true or false
		/// </param>
		private void setCellWritten(int depth, bool value)
		{
			((RtfOutputBuilder.TablePos)getObject(depth)).cellWritten = value;
		}

		private int rowNumOn()
		{
			return ((RtfOutputBuilder.TablePos)getObject()).rowOn;
		}

		/// <summary> Write out the RTF lands for the passed in cell.
		/// 
		/// </summary>
		/// <param name="leftEdge">the x position of the cells left edge.
		/// </param>
		/// <param name="cell">the cell; never null.
		/// </param>
		/// <param name="padding">padding horizontal (left+right+spacing).
		/// </param>
		/// <throws>  IOException on any write error. </throws>
		private void doCell(int leftEdge, ElementCell cell, int padding)
		{
			if (cell.getNumVertMerged() > 0)
				buffer.Append(@"\clvmgf");
			if (cell.getVertMergeParent() != null)
				buffer.Append(@"\clvmrg");
			switch (cell.getProps().getCalculatedVerticalAlignment().getValue())
			{
				case 'b':
					buffer.Append(@"\clvertalb");
					break;

				case 'c':
					buffer.Append(@"\clvertalc");
					break;

				case 't':
					buffer.Append(@"\clvertalt");
					break;
			}

			// no bidi in RTF cell format

			_doBorder(@"clbrdrt", cell.getProps().getCalculatedBorder().getTop());
			_doBorder(@"clbrdrl", cell.getProps().getCalculatedBorder().getLeft());
			_doBorder(@"clbrdrr", cell.getProps().getCalculatedBorder().getRight());
			_doBorder(@"clbrdrb", cell.getProps().getCalculatedBorder().getBottom());

			if ((cell.getProps().getCalculatedBackground().getShadingPercent() != null) && (cell.getProps().getCalculatedBackground().getShadingPercent().intValue() != 0))
				buffer.Append(@"\clshdng" + cell.getProps().getCalculatedBackground().getShadingPercent());
			if (cell.getProps().getCalculatedBackground().getBackPattern() != null)
			{
				switch (cell.getProps().getCalculatedBackground().getBackPattern().intValue())
				{
					case Background.HORZ:
						buffer.Append(@"\clbghoriz");
						break;

					case Background.VERT:
						buffer.Append(@"\clbgvert");
						break;

					case Background.FWD_DIAG:
						buffer.Append(@"\clbgfdiag");
						break;

					case Background.BACK_DIAG:
						buffer.Append(@"\clbgbdiag");
						break;

					case Background.CROSS:
						buffer.Append(@"\clbgcross");
						break;

					case Background.DIAG_CROSS:
						buffer.Append(@"\clbgdcross");
						break;

					case Background.DK_HORZ:
						buffer.Append(@"\clbgdkhoriz");
						break;

					case Background.DK_VERT:
						buffer.Append(@"\clbgdkvert");
						break;

					case Background.DK_FWD_DIAG:
						buffer.Append(@"\clbgdkfdiag");
						break;

					case Background.DK_BACK_DIAG:
						buffer.Append(@"\clbgdkbdiag");
						break;

					case Background.DK_CROSS:
						buffer.Append(@"\clbgdkcross");
						break;

					case Background.DK_DIAG_CROSS:
						buffer.Append(@"\clbgdkdcross");
						break;
				}
			}
			if ((cell.getProps().getCalculatedBackground() != null) && (cell.getProps().getCalculatedBackground().getColorPattern() != null))
			{
				if (!cell.getProps().getCalculatedBackground().getColorPattern().getRgbProperty().isAuto())
					buffer.Append(@"\clcfpat" + doc.getHeader().getColor(cell.getProps().getCalculatedBackground().getColorPattern().getRgbColor(null, null)));

				if ((cell.getProps().getCalculatedBackground().getColorBackground() != null) && !cell.getProps().getCalculatedBackground().getColorBackground().getRgbProperty().isAuto())
					buffer.Append(@"\clcbpat" + doc.getHeader().getColor(cell.getProps().getCalculatedBackground().getColorBackground().getRgbColor(null, null)));
			}
			if (cell.getProps().getTextDirection() != null)
			{
				switch (cell.getProps().getTextDirection().getWordMLDirection())
				{
					case 0:
						buffer.Append(@"\cltxlrtb");
						break;

					case 1:
						buffer.Append(@"\cltxbtlr");
						break;

					case 2:
						buffer.Append(@"\cltxlrtbv");
						break;

					case 3:
					case 4:
						buffer.Append(@"\cltxtbrl");
						break;

					case 5:
						buffer.Append(@"\cltxtbrlv");
						break;

					default:
						net.obteren.util.AssertException._assert(false);
						buffer.Append(@"\cltxlrtb");
						break;
				}
			}
			else
				buffer.Append(@"\cltxlrtb");

			buffer.Append(@"\clftsWidth" + cell.getProps().getCalculatedWidth().getRtfType() + @"\clwWidth" + (cell.getProps().getCalculatedWidth().getWidth().intValue() - padding));
			// don't write is default:
			if (cell.getProps().getCalculatedPadding().getLeft() != 108)
				buffer.Append(@"\clpadt" + cell.getProps().getCalculatedPadding().getLeft());
			// yes - top and left are switched:
			if (cell.getProps().getCalculatedPadding().getTop() != 0)
				buffer.Append(@"\clpadl" + cell.getProps().getCalculatedPadding().getTop());
			// don't write is default:
			if (cell.getProps().getCalculatedPadding().getRight() != 108)
				buffer.Append(@"\clpadr" + cell.getProps().getCalculatedPadding().getRight());
			if (cell.getProps().getCalculatedPadding().getBottom() != 0)
				buffer.Append(@"\clpadb" + cell.getProps().getCalculatedPadding().getBottom());
			if (cell.getProps().getCalculatedPadding().getLeft() != 108)
				buffer.Append(@"\clpadft3");
			if (cell.getProps().getCalculatedPadding().getTop() != 0)
				buffer.Append(@"\clpadfl3");
			if (cell.getProps().getCalculatedPadding().getRight() != 108)
				buffer.Append(@"\clpadfr3");
			if (cell.getProps().getCalculatedPadding().getBottom() != 0)
				buffer.Append(@"\clpadfb3");
			if (cell.getProps().getCalculatedWidth().getType().charValue() == 'a')
				buffer.Append(@"\cellx" + (cell.getProps().getWidthTwips() + leftEdge));
			else
				buffer.Append(@"\cellx" + (cell.getProps().getCalculatedWidth().getWidth().intValue() + leftEdge));
			buffer.Append("\r\n");
			outStream.write(buffer.ToString());
			buffer.Length = 0;
		}

		/// <summary> Write image data as a hex stream. This assumes an RTF picture type has been written.
		/// 
		/// </summary>
		/// <param name="data">image data array.
		/// </param>
		/// <param name="offset">offset of first byte in 'data' containing image data.
		/// </param>
		private void writeBitmapImage(byte[] data, int offset)
		{
			char[] sbuf = sdata;
			int wlen = 64;
			for (int i = offset, cnt = 0; i < data.Length; i++, cnt++)
			{
				// A line break every 64 bytes (128 hex characters) keeps lines short.
				if (cnt > 0 && cnt % wlen == 0)
					outStream.write("\r\n");
				// Each byte is written as two lowercase hex digits, high nibble first.
				outStream.write(sbuf[(data[i] >> 4) & 0xF]);
				outStream.write(sbuf[data[i] & 0xF]);
			}
		}

		/// <summary> Convert twips to EMUs, rounded.
		/// 
		/// </summary>
		/// <param name="twips">a measurement in Twips
		/// </param>
		/// <returns> a measurement in EMUs
		/// </returns>
		public static string TwipsToEmu(int twips)
		{
			// 914400 EMUs per inch over 1440 twips per inch gives 635 EMUs per twip; 1440 twips
			// (one inch) becomes 914400, and adding 0.5 before truncation rounds positive values
			// to nearest.
			float emu = twips * 914400f / 1440f;
			return new StringBuilder().Append((int)(emu + 0.5f)).ToString();
		}

		/// <summary> Write out the passed in element.
		/// 
		/// </summary>
		/// <param name="elem">element to serialize out.
		/// </param>
		/// <throws>  IOException on any write error. </throws>
		/// <throws>  OutputLimitationException if feature (file size, etc) is used in free version. </throws>
		/// <throws>  TinyException on postprocessing error. </throws>
		public override void preProcess(net.obteren.document.element.Element elem)
		{
			base.preProcess(elem);

			if (stateOn().newPage)
			{
				// A page break is followed by a repeated paragraph start only when the next
				// element is not itself a paragraph.
				stateOn().newPage = false; //only want new page if first char written
				if (!(elem is ElementPara))
				{
					// A table element starting right after the break belongs to the level outside
					// it, hence one level less.
					int tablePara = isTable() ? !(elem is ElementTable) ? getTable().getLevel() : getTable().getLevel() - 1 : -1;
					doPara(stateOn().paraState, tablePara, false);
					buildStyleChar(stateOn().charParaStart, stateOn().charPlain, true, true, false);
					stateOn().charState.assign(stateOn().charParaStart);
				}
				else
					stateOn().prevPara = null;
			}
			if ((elem is ElementEoln) && ((ElementEoln)elem).getBreak() != ElementEoln.BREAK_LINE)
				return;
			if ((elem is ElementBreak) && ((ElementBreak)elem).getBreakType() != ElementBreak.PAGE_BREAK)
				return;
			// Text, tabs and bodies other than paragraphs need an open character group; a group
			// already open is reused.
			if ((elem is ElementText) || (elem is ElementTab) || ((elem is IElementBody) && !(elem is ElementPara)))
			{
				if (stateOn().inCharRun)
					return;
				outStream.write("{");
				if (buildStyleChar(stateOn().charState, stateOn().charParaStart, true, false, true))
					outStream.write(" ");
				stateOn().inCharRun = true;
			}
			else if (!(elem is ElementParaEnd))
				closeCharRun();
		}

		/// <summary> Start a new section.
		/// 
		/// </summary>
		/// <param name="elem">the section element.
		/// </param>
		/// <throws>  IOException on any write error. </throws>
		public override void buildSection(ElementSection elem)
		{
			inSection = true;
			int pageBreaks = elem.getNumPageBreaksOutput();
			sectOn = elem;
			fieldData.sectionBreak(elem, -1);
			while (pageBreaks-- > 0)
				fieldData.pageBreak(true);

			outStream.write("\r\n\\sect\\sectd");
			switch (elem.getPageBreak())
			{
				case ElementSection.PAGEBREAK_NONE:
					outStream.write("\\sbknone");
					break;

				case ElementSection.PAGEBREAK_NEW_PAGE:
					outStream.write("\\sbkpage");
					break;

				case ElementSection.PAGEBREAK_EVEN_PAGE:
					outStream.write("\\sbkeven");
					break;

				case ElementSection.PAGEBREAK_ODD_PAGE:
					outStream.write("\\sbkodd");
					break;
			}
			writeSectColumns(elem);
			if (elem.getTitlePage().getValue())
				outStream.write("\\titlepg");
			if (elem.getPrintBinFirstPage().isSet())
				outStream.write("\\binfsxn" + elem.getPrintBinFirstPage().getValue());
			if (elem.getPrintBinPages().isSet())
				outStream.write("\\binsxn" + elem.getPrintBinPages().getValue());
			ElementSection p = doc.getHeader().getSection();
			if (elem.getPaperWidth().getValue() != p.getPaperWidth().getValue())
				outStream.write("\\pgwsxn" + elem.getPaperWidth().getValue());
			if (elem.getPaperHeight().getValue() != p.getPaperHeight().getValue())
				outStream.write("\\pghsxn" + elem.getPaperHeight().getValue());
			if (elem.getMarginTop() != p.getMarginTop())
				outStream.write("\\margtsxn" + elem.getMarginTop());
			if (elem.getMarginLeft() != p.getMarginLeft())
				outStream.write("\\marglsxn" + elem.getMarginLeft());
			if (elem.getMarginRight() != p.getMarginRight())
				outStream.write("\\margrsxn" + elem.getMarginRight());
			if (elem.getMarginBottom() != p.getMarginBottom())
				outStream.write("\\margbsxn" + elem.getMarginBottom());
			if (elem.getGutterWidth().getValue() != p.getGutterWidth().getValue())
				outStream.write("\\guttersxn" + elem.getGutterWidth().getValue());
			if (elem.getLandscape().getValue() && !p.getLandscape().getValue())
				outStream.write("\\lndscpsxn");

			// The header margin is written when it differs from the first section or from 720
			// twips.
			if (elem.getMarginHeader() != p.getMarginHeader() || elem.getMarginHeader() != 720)
				outStream.write("\\headery" + elem.getMarginHeader());
			if (elem.getMarginFooter() != p.getMarginFooter() || elem.getMarginFooter() != 720)
				outStream.write("\\footery" + elem.getMarginFooter());
			if (elem.getPageRestart().getValue())
				outStream.write("\\pgnrestart\\pgnstarts" + elem.getPageStartNum().getValue());
			buildPageBorder(elem);
			// A \sectd resets paragraph state, so the current paragraph properties are written
			// again.
			doPara(stateOn().paraState, -1, true);
			outStream.write("\r\n");
			stateOn().wasSection = true;
		}

		/// <summary> Start a new header.
		/// 
		/// </summary>
		/// <param name="elem">the header to start.
		/// </param>
		/// <throws>  IOException on any write error. </throws>
		public override void buildHeader(ElementHeader elem)
		{
			pushState();
			outStream.write("{\\" + hdrNames[elem.getHeaderInd()] + " ");
		}

		/// <summary> End a header.
		/// 
		/// </summary>
		/// <param name="hdrEnd">the end of the header.
		/// </param>
		/// <throws>  IOException on any write error. </throws>
		public override void buildHeaderEnd(ElementHeaderEnd hdrEnd)
		{
			switch (stateOn().prevElem.getType())
			{
				case net.obteren.document.element.Element.TYPE_PARA:
				case net.obteren.document.element.Element.TYPE_SECTION:
					break;
				default:
					buildStyleChar(stateOn().charState, stateOn().charParaStart, false, false, false);
					outStream.write("\\par");
					break;
			}
			outStream.write("}\r\n");
			popState();
		}

		/// <summary> Start a new table. For tables in the body, each table binds outside the current row, as tables can exist
		/// outside cells and rows. This means a table must been associated with a position, such that the table can be
		/// split between pages. Tables within rows are just a single cell in the outer table.
		/// 
		/// </summary>
		/// <param name="elem">the table to write.
		/// </param>
		/// <throws>  IOException on any write error. </throws>
		public override void buildTable(ElementTable elem)
		{
			if (!loggedTableWidthError && elem.getNumColumnAutoWidths() > 63)
			{
				// see https://stackoverflow.com/a/7256709
				loggedTableWidthError = true;
				log.warn("table sized[" + elem.getNumColumnAutoWidths() + "," + elem.getNumRows() + "] is over 63 columns. Word cannot read a document with tables over 63 columns wide");
			}

			setObject(new TablePos());
			doPrevPara();
		}

		/// <summary> Finsish a table. For nested tables it can also end a cell and a row.
		/// 
		/// </summary>
		/// <param name="elem">the element to write.
		/// </param>
		/// <throws>  IOException on any write error. </throws>
		public override void buildTableEnd(ElementTableEnd elem)
		{
			checkEmptyCell = true;
			net.obteren.env.TRAP.trap(getDepth() > 2);
			if (getDepth() == 2)
			{
				doTable(getTable(getDepth() - 1), getRow(getDepth() - 1), true);
				doPara(stateOn().paraState, getDepth() - 1, false);
				stateOn().prevPara = null;
			}
		}

		/// <summary> Start a new row. This is only called for the first cell, and only for nested tables.
		/// 
		/// </summary>
		/// <param name="elem">the row to write.
		/// </param>
		/// <throws>  IOException on any write error. </throws>
		public override void buildRow(ElementRow elem)
		{
			// Nested rows are flagged written since buildRowEnd writes their properties; top-level
			// rows still wait for doTable.
			setWritten(getTable().getLevel() != 1); // base tables will call doTable themselves

			// in extra tables, we want the rowNum to be 1 on both levels, else each extra
			// nested table adds another row to the outer table's list of rowspecs.
			incRow();
		}

		/// <summary> End a row. It must write the doTable to write the table for the row, and must end the cell for nested
		/// tables.
		/// 
		/// </summary>
		/// <param name="elem">the element to write.
		/// </param>
		/// <throws>  IOException on any write error. </throws>
		public override void buildRowEnd(ElementRowEnd elem)
		{
			// Nested rows wrap their properties in \nesttableprops after the cells, unlike
			// top-level rows.
			if (getTable().getLevel() == 1)
				outStream.write("\r\n{");
			else // can't accurately translate what we found for tables in the spacing field as they just don't exist in RTF
				// so use 0 spacing
				outStream.write("\r\n{{\\*\\nesttableprops");
			doTable(getTable(), elem.getRow(), false);

			// doPara uses \intbl, so don't need here
			if (getTable().getLevel() == 1)
				outStream.write("\\row}\\pard\r\n");
			else
				outStream.write("\\nestrow}{\\nonesttables\\par}}\\pard\r\n");
		}

		/// <summary> Start a new cell.
		/// 
		/// </summary>
		/// <param name="elem">the cell to write.
		/// </param>
		/// <throws>  IOException on any write error. </throws>
		public override void buildCell(ElementCell elem)
		{
			setCellWritten(false);
		}

		/// <summary> End a cell. It must write out a paragraph if it is the first cell, must write out a table if that has not
		/// occurred (the table is split), and must call doTable to write out the computed cell properties.
		/// 
		/// </summary>
		/// <param name="elem">the element to write.
		/// </param>
		/// <throws>  IOException on any write error. </throws>
		public override void buildCellEnd(ElementCellEnd elem)
		{
			if (isTable())
			{
				if (!isWritten())
					doTable(getTable(), getRow(), false);
				if (!isCellWritten())
					addPrevPara(getCell().getBody(), getTable().getLevel());
			}

			if (getTable().getLevel() == 1)
				outStream.write("\\cell\r\n");
			else
				outStream.write("\\nestcell{\\nonesttables\\par}\r\n");

			stateOn().prevPara = null;
		}

		/// <summary> Start a new field.
		/// 
		/// </summary>
		/// <param name="elem">the element to write.
		/// </param>
		/// <throws>  IOException on any write error. </throws>
		public override void buildField(ElementField elem)
		{
			stateOn().fields.Add(new FieldStack(this, elem));
			closeCharRun();
			// don't rewrite if first character of field did not change format!
			if ((elem.getElementBody().size() > 0) && (elem.getElementBody().getFirst() is ElementChar))
			{
				ElementChar ec = (ElementChar)elem.getElementBody().getFirst();
				if (!ec.Equals(stateOn().charState))
				{
					stateOn().charState.assign(ec);
					outStream.write("{");
					if (buildStyleChar(stateOn().charState, stateOn().charParaStart, false, false, true))
						outStream.write(" ");
					((FieldStack)stateOn().fields[stateOn().fields.Count - 1]).inFieldCharRun = true;
					stateOn().inCharRun = true;
				}
			}

			if (elem is ElementFieldIndexEntry)
			{
				ElementFieldIndexEntry entry = (ElementFieldIndexEntry)elem;
				StringBuilder field = new StringBuilder(@"{\v\xe{" + entry.getWord());
				if (entry.isSubEntry())
					field.Append(@"\:" + entry.getSubEntry());
				if (entry.isBold())
					field.Append(@"\bxe");
				if (entry.isItalic())
					field.Append(@"\ixe");
				field.Append('}');
				if (entry.getReferenceText() != null)
					field.Append(@"{\txe " + entry.getReferenceText() + "}");
				field.Append('}');

				outStream.write(field.ToString());
				return;
			}

			elem.setResult(fieldData, stateOn().charState, doc);
			// Field instructions are escaped with the code page of the current ASCII font.
			int cp = doc.getHeader().getFont(stateOn().charState.getFullyPopulatedFont().getAscii()).getCodepage();
			string en = convertToRtfText(cp, elem.getInstrText());
			outStream.write(@"{\field{\*\fldinst " + en + @" }{\fldrslt ");
			if (stateOn().inCharRun)
				outStream.write("{");
		}

		/// <summary> End a field.
		/// 
		/// </summary>
		/// <param name="elem">the field end element.
		/// </param>
		/// <throws>  IOException on any write error. </throws>
		public override void buildFieldEnd(ElementFieldEnd elem)
		{
			try
			{
				closeCharRun();
				if (elem.getField() is ElementFieldIndexEntry)
					return;
				// Closes the group opened for the field's first run before closing the result and
				// field groups.
				if (((FieldStack)stateOn().fields[stateOn().fields.Count - 1]).inFieldCharRun)
					outStream.write("}");
				outStream.write("}}");
				if (elem.getField() is ElementFieldTOC)
					outStream.write("\\pard\\plain");
				outStream.write("\r\n");
			}
			finally
			{
				// The field entry is always popped, even when writing fails or for index entries.
				stateOn().fields.RemoveAt(stateOn().fields.Count - 1);
			}
		}

		/// <summary> Start a new text run. All characters are new runs, and thus always changed.
		/// 
		/// </summary>
		/// <param name="elem">the character element to write.
		/// </param>
		/// <throws>  IOException on any write error. </throws>
		public override void buildChar(ElementChar elem)
		{
			if (stateOn().firstCharInPara)
			{
				// only want properties of first run
				buildStyleChar(elem, stateOn().charPlain, true, true, false);
				stateOn().charParaStart.assign(elem);
				stateOn().charParaStart.setEngrave(java.lang.Boolean.valueOf(false));
				stateOn().charParaStart.setVertAlign(java.lang.Integer.valueOf(0));
				stateOn().firstCharInPara = false;
			}
			stateOn().charState.assign(elem);
			stateOn().charState.setParent(elem.getParent());
			outStream.write("{");
			if (buildStyleChar(stateOn().charState, stateOn().charParaStart, false, false, true))
				outStream.write(" ");
			stateOn().inCharRun = true;
		}

		/// <summary> Start a new paragraph. This could be the first para in the header or the first para in the body - no other
		/// paras start a paragraph; they're just ended.
		/// 
		/// </summary>
		/// <param name="elem">the paragraph start element to write.
		/// </param>
		/// <throws>  IOException on any write error. </throws>
		public override void buildPara(ElementPara elem, ElementChar nextChar)
		{
			if (stateOn().wasSection)
			{
				stateOn().wasSection = false;
				// Right after a section the paragraph was already started by buildSection, so it
				// must not be ended again.
				stateOn().prevPara = null; // don't end para, as no para written
			}

			doPrevPara();
			if (elem.isCollapsed())
				return;
			if (isTable() && !isWritten())
				doTable(getTable(), getRow(), false);

			doPara(elem, isTable() ? getTable().getLevel() : -1, false);
		}

		/// <summary> Start a new line break.
		/// 
		/// </summary>
		/// <param name="elem">the line break element to write.
		/// </param>
		/// <throws>  IOException on any write error. </throws>
		public override void buildEoln(ElementEoln elem)
		{
			if (elem.getBreak() == ElementEoln.BREAK_LINE)
				outStream.write(@"\line ");
		}

		/// <summary> Write a picture.
		/// 
		/// </summary>
		/// <param name="pict">the element defining the picture; never null.
		/// </param>
		/// <throws>  IOException on any write error. </throws>
		public override void buildPict(ElementPict pict)
		{
			FullImage image = pict.getTransformedImage(doc.getHeader());
			if (image == null)
				return;
			int offset = 0;
			// skip the placeable metafile header
			if ((image.getFormat() == HtmlImage.BITMAP_WMF) && (image.getData()[0] == 0xd7) && (image.getData()[1] == 0xcd) && (image.getData()[2] == 0xc6) && (image.getData()[3] == 0x9a))
				offset = 22;
			bool isMetafile = (image.getFormat() == HtmlImage.BITMAP_EMF) || (image.getFormat() == HtmlImage.BITMAP_WMF);
			if (pict.getWrap().getType() == WrapProperty.TYPE_INLINE)
			{
				// write it using the old non-shape tags
				if (!isMetafile)
					outStream.write("\r\n{\\*\\shppict{\\pict");
				else
					outStream.write("\r\n{{\\pict");
			}
			else
			{
				net.obteren.env.TRAP.trap(image.getFormat() == HtmlImage.BITMAP_WMF);
				outStream.write("\r\n{\\shp{\\*\\shpinst\\shpleft" + pict.getLeft()
					+ "\\shptop" + pict.getTop() + "\\shpright"
					+ (pict.getLeft() + pict.getWidth())
					+ "\\shpbottom" + (pict.getTop() + pict.getHeight())
					+ "\\shpfhdr0\\shpbxcolumn\\shpbxignore\\shpbypara\\shpbyignore\\shpwr" + pict.getWrap()
					+ "\\shpwrk0\\shpfblwtxt" + ((pict.getBehindDoc().getValue()) ? "1" : "0")
					+ "\\shpz" + doc.getHeader().getZorder(pict.getZIndex(), pict.getBehindDoc().getValue(), ProcessReportAPI.TYP_RTF)
					+ "\r\n{\\sp{\\sn shapeType}{\\sv 75}}{\\sp{\\sn fFlipH}{\\sv 0}}{\\sp{\\sn fFlipV}{\\sv 0}}"
					+ "{\\sp{\\sn fBehindDocument}{\\sv " + ((pict.getBehindDoc().getValue()) ? "1" : "0") + "}}\r\n"
					+ "{\\sp{\\sn pib}{\\sv{\\pict");
			}

			net.obteren.document.RectangleInt rect = pict.getBlockPosition();
			StringBuilder htWt = new StringBuilder();
			if (isMetafile)
			{
				// 176.38889 is 2540/14.4: hundredths of a millimetre per twip, the unit metafile
				// \picw and \pich use.
				float scale = 176.38889f;
				net.obteren.env.TRAP.trap();
				htWt.Append(@"\picw" + (int)(rect.getWidth() * scale * pict.getxScale()) + @"\pich" + (int)(rect.getHeight() * scale * pict.getyScale()));
			}
			else
				htWt.Append(@"\picw" + (rect.getWidth()) + @"\pich" + (rect.getHeight()));
			htWt.Append(@"\picwgoal" + (rect.getWidth()) + @"\pichgoal" + (rect.getHeight()));
			outStream.write(htWt.ToString());
			switch (image.getFormat())
			{
				case HtmlImage.BITMAP_PNG:
					outStream.write(@"\pngblip");
					break;

				case HtmlImage.BITMAP_JPG:
					outStream.write(@"\jpegblip");
					break;

				case HtmlImage.BITMAP_WMF:
					outStream.write(@"\wmetafile8\blipupi72");
					break;

				case HtmlImage.BITMAP_EMF:
					outStream.write(@"\emfblip");
					break;
			}

			outStream.write("\r\n");
			writeBitmapImage(image.getData(), offset);

			if (pict.getWrap().getType() != WrapProperty.TYPE_INLINE)
			{
				// Padding is in twips and 635 is EMUs per twip, so a 144-twip wrap distance is
				// written as 91440.
				outStream.write("}}}\r\n{\\sp{\\sn dxWrapDistLeft}{\\sv " + (pict.getPadding().getLeft() * 635)
					+ "}}{\\sp{\\sn dyWrapDistTop}{\\sv " + (pict.getPadding().getTop() * 635)
					+ "}}{\\sp{\\sn dxWrapDistRight}{\\sv " + (pict.getPadding().getRight() * 635)
					+ "}}{\\sp{\\sn dyWrapDistBottom}{\\sv " + (pict.getPadding().getBottom() * 635) + "}}");
			}
			if (pict.getPositionHorizontalRelative().getValue() != HorzPositionRelativeProperty.POSITION_HORZ_COLUMN)
			{
				outStream.write("{\\sp{\\sn posrelh}{\\sv " + (int)pict.getPositionHorizontalRelative().getValue() + "}}");
			}
			if (pict.getPositionVerticalRelative().getValue() != VertPositionRelativeProperty.POSITION_VERT_PARAGRAPH)
			{
				outStream.write("{\\sp{\\sn posrelv}{\\sv " + (int)pict.getPositionVerticalRelative().getValue() + "}}");
			}

			switch (pict.getPositionHorizontal().getValue())
			{
				case 'l':
					outStream.write("{\\sp{\\sn posh}{\\sv 1}}");
					break;
				case 'c':
					outStream.write("{\\sp{\\sn posh}{\\sv 2}}");
					break;
				case 'r':
					outStream.write("{\\sp{\\sn posh}{\\sv 3}}");
					break;
			}
			switch (pict.getPositionVertical().getValue())
			{
				case 'c':
					outStream.write("{\\sp{\\sn posv}{\\sv 2}}");
					break;
			}

			if (pict.getZIndex() != 0)
				outStream.write("{\\sp{\\sn dhgt}{\\sv " + pict.getZIndex() + "}}");
			outStream.write("}}");
			if (nonShipPict && !isMetafile)
			{
				outStream.write("\r\n{\\nonshppict{\\pict");
				outStream.write(htWt.ToString());
				outStream.write("\\wmetafile8\\blipupi72\r\n");
				// The WMF built here is also skipped past its 22-byte placeable header.
				writeBitmapImage(net.obteren.env.image.ImageHandler.bitmapToWmf(image, rect.getWidth(), rect.getHeight()), 22);
				outStream.write("}}");
			}
			outStream.write("\r\n");
		}

		/// <summary> Write the textbox.
		/// 
		/// </summary>
		/// <param name="textbox">the textbox element.
		/// </param>
		public override void buildTextbox(ElementTextbox textbox)
		{
			stateOn().prevPara = null;
			outStream.write("\r\n{\\shp{\\*\\shpinst\\shpleft" + textbox.getLeft()
				+ "\\shptop" + textbox.getTop() + "\\shpright"
				+ (textbox.getLeft() + textbox.getWidth())
				+ "\\shpbottom" + (textbox.getTop() + textbox.getHeight())
				+ "\\shpfhdr0\\shpbxcolumn\\shpbxignore\\shpbypara\\shpbyignore\\shpwr" + textbox.getWrap()
				+ "\\shpwrk0\\shpfblwtxt0\\shpz" + doc.getHeader().getZorder(textbox.getZIndex(), false,
						ProcessReportAPI.TYP_RTF)
				+ "\r\n{\\sp{\\sn shapeType}{\\sv 202}}{\\sp{\\sn fFlipH}{\\sv 0}}{\\sp{\\sn fFlipV}{\\sv 0}}\r\n");

			if (textbox.getInset().isLeftSet())
				outStream.write("{\\sp{\\sn dxTextLeft}{\\sv " + TwipsToEmu(textbox.getInset().getLeft()) + "}}");

			if (textbox.getBackground() != null)
			{
				RgbColor bkground = textbox.getBackground().getRgbBackground(null);
				outStream.write("{\\sp{\\sn fillColor}{\\sv "
					+ (bkground.getRed() + (bkground.getGreen() << 8) + (bkground.getBlue() << 16))
					+ "}}");
			}
			else
				outStream.write("{\\sp{\\sn fFilled}{\\sv 0}}");

			if (!textbox.border.isNil())
			{
				RgbColor borderColor = textbox.border.getColor().getRgbColor(null, null);
				outStream.write("{\\sp{\\sn lineColor}{\\sv "
					+ (borderColor.getRed() + (borderColor.getGreen() << 8) + (borderColor.getBlue() << 16))
					+ "}}");
				outStream.write("{\\sp{\\sn lineWidth}{\\sv " + TwipsToEmu(textbox.border.getWidthTwips())
					+ "}}\r\n{\\sp{\\sn fLine}{\\sv 1}}");
			}
			else
				outStream.write("{\\sp{\\sn fLine}{\\sv 0}}");

			if (textbox.getWrap().getType() != WrapProperty.TYPE_INLINE)
			{
				if (textbox.getPadding().getLeft() != 0)
					outStream.write("{\\sp{\\sn dxWrapDistLeft}{\\sv " + TwipsToEmu(textbox.getPadding().getLeft()) + "}}");
				if (textbox.getPadding().getTop() != 0)
					outStream.write("{\\sp{\\sn dyWrapDistTop}{\\sv " + TwipsToEmu(textbox.getPadding().getTop()) + "}}");
				if (textbox.getPadding().getRight() != 0)
					outStream.write("{\\sp{\\sn dxWrapDistRight}{\\sv " + TwipsToEmu(textbox.getPadding().getRight()) + "}}");
				if (textbox.getPadding().getBottom() != 0)
					outStream.write("{\\sp{\\sn dyWrapDistBottom}{\\sv " + TwipsToEmu(textbox.getPadding().getBottom()) + "}}");
			}

			if (textbox.getPositionHorizontalRelative().getValue() != HorzPositionRelativeProperty.POSITION_HORZ_COLUMN)
			{
				outStream.write("{\\sp{\\sn posrelh}{\\sv " + (int)textbox.getPositionHorizontalRelative().getValue() + "}}");
			}
			if (textbox.getPositionVerticalRelative().getValue() != VertPositionRelativeProperty.POSITION_VERT_PARAGRAPH)
			{
				outStream.write("{\\sp{\\sn posrelv}{\\sv " + (int)textbox.getPositionVerticalRelative().getValue() + "}}");
			}

			if (textbox.getWrap().getType() != WrapProperty.TYPE_NONE)
			{
				switch (textbox.getPositionHorizontal().getValue())
				{
					case 'l':
						outStream.write("{\\sp{\\sn posh}{\\sv 1}}");
						break;
					case 'c':
						outStream.write("{\\sp{\\sn posh}{\\sv 2}}");
						break;
					case 'r':
						net.obteren.env.TRAP.trap();
						outStream.write("{\\sp{\\sn posh}{\\sv 3}}");
						break;
				}
				switch (textbox.getPositionVertical().getValue())
				{
					case 't':
						net.obteren.env.TRAP.trap();
						break;
					case 'c':
						outStream.write("{\\sp{\\sn posv}{\\sv 2}}");
						break;
					case 'b':
						net.obteren.env.TRAP.trap();
						break;
				}
			}

			if (textbox.getZIndex() != 0)
				outStream.write("{\\sp{\\sn dhgt}{\\sv " + textbox.getZIndex() + "}}");
			outStream.write("\r\n{\\shptxt ");
			// Text inside a text box starts with no open group; buildTextboxEnd marks one open
			// again to match the outer run.
			stateOn().inCharRun = false;
		}

		/// <summary> Write a text box end.
		/// 
		/// </summary>
		/// <param name="elem">the element to write.
		/// </param>
		/// <throws>  IOException on any write error. </throws>
		public override void buildTextboxEnd(ElementTextboxEnd elem)
		{
			outStream.write("}}}\r\n");
			stateOn().inCharRun = true;
		}

		/// <summary> Write a break.
		/// 
		/// </summary>
		/// <param name="elem">the element to write.
		/// </param>
		/// <throws>  IOException on any write error. </throws>
		public override void buildBreak(ElementBreak elem)
		{
			if (elem.getBreakType() == ElementBreak.PAGE_BREAK)
			{
				outStream.write(@"\page" + "\r\n");
				stateOn().newPage = true;
			}
			fieldData.pageBreak(false);
		}

		/// <summary> Write a tab.
		/// 
		/// </summary>
		/// <param name="elem">the element to write.
		/// </param>
		/// <throws>  IOException on any write error. </throws>
		public override void buildTab(ElementTab elem)
		{
			outStream.write(@"\tab ");
		}

		/// <summary> Write the passed in text out to the RTF file with the properties of the last RTF-Region.
		/// 
		/// </summary>
		/// <param name="elem">all information about this text.
		/// </param>
		/// <throws>  IOException on any write error. </throws>
		public override void buildText(ElementDisplay elem)
		{
			stateOn().wasSection = false;
			int cp = doc.getHeader().getFont(stateOn().charState.getFullyPopulatedFont().getAscii()).getCodepage();
			outStream.write(convertToRtfText(cp, elem.getText()));
		}

		/// <summary> Start a link.
		/// 
		/// </summary>
		/// <param name="elem">the element to write.
		/// </param>
		/// <throws>  IOException on any write error. </throws>
		public override void buildLink(ElementLink elem)
		{
			if (elem.getLinkType() != ElementLink.LINK_INTERNAL)
			{
				outStream.write(@"{\field{\*\fldinst { HYPERLINK """ + elem.getUrl() + @""" }}{\fldrslt {");
			}
			else
				outStream.write(@"{\field{\*\fldinst { HYPERLINK \\l """ + elem.getUrl() + @""" }}{\fldrslt {");
		}

		/// <summary> End a link.
		/// 
		/// </summary>
		/// <param name="elem">the element to write.
		/// </param>
		/// <throws>  IOException on any write error. </throws>
		public override void buildLinkEnd(ElementLinkEnd elem)
		{
			outStream.write("}}}");
		}

		/// <summary> Write the "secret" mark.  USED ONLY FOR BOOKMARKS, NOT Mark DRAWING.
		/// 
		/// </summary>
		/// <param name="elem">the element to write.
		/// </param>
		/// <throws>  IOException on any write error. </throws>
		public override void buildMark(Mark elem)
		{
			outStream.write("{\\*\\bkmkstart " + elem.getName() + "}");
		}

		/// <summary> Write an end secret mark.  USED ONLY FOR BOOKMARKS, NOT Mark DRAWING.
		/// 
		/// </summary>
		/// <param name="elem">the element to write.
		/// </param>
		/// <throws>  IOException on any write error. </throws>
		public override void buildMarkEnd(ElementMarkEnd elem)
		{
			outStream.write("{\\*\\bkmkend " + elem.getMark().getName() + "}");
		}

		/// <summary> Update variables that will indicate what the state is after this element.
		/// 
		/// </summary>
		/// <param name="elem">the element to post process.
		/// </param>
		public override void postProcess(net.obteren.document.element.Element elem)
		{
			base.postProcess(elem);
			stateOn().prevElem = elem;
		}

		/// <summary> Write out the RTF ending items; this is not automatically called.
		/// 
		/// </summary>
		public override void buildEof()
		{
			net.obteren.util.AssertException._assert(!isTable());
			if (stateOn().inCharRun)
				outStream.write("}");
			outStream.write("\\par}\r\n");
			outStream.flush();
			base.buildEof();
		}

		public override bool build(net.obteren.document.element.Element elem)
		{
			// Outside sections, header bodies are skipped by depth count because the first
			// section's headers were written in the constructor.
			if (!inSection)
			{
				if (elem is ElementHeader)
				{
					headerDepth++;
					return false;
				}
				if (elem is ElementHeaderEnd)
				{
					headerDepth--;
					net.obteren.util.AssertException._assert(headerDepth >= 0);
					return false;
				}
				if (headerDepth > 0)
					return false;
			}

			if (!inSection && (getDocIterator().getStory() == DocIterator.STORY_HEADER))
				return false;

			// After a nested table ends, a cell continuing with anything but a table or paragraph
			// first gets a paragraph.
			if (checkEmptyCell && isTable())
			{
				//we need a para or nested table at the end of each cell
				if ((elem.getType() != Element.TYPE_TABLE) && (elem.getType() != Element.TYPE_PARA))
				{
					ListBody bd = getCell().getBody();
					addPrevPara(bd, getTable().getLevel());
				}
				checkEmptyCell = false;
			}

			//certain items do NOT output
			return getDocIterator().getStory() != DocIterator.STORY_FOOTNOTE;
		}

		/// <summary> The writing state of one body (the document body or a header/footer).</summary>
		private class BodyState
		{
			internal Element prevElem;
			internal bool inCharRun;
			internal ArrayList fields;
			internal bool newPage;
			internal bool wasSection;
			internal bool firstCharInPara;
			internal ElementChar charPlain;
			internal ElementPara paraState;
			internal ElementChar charState;
			internal ElementPara prevPara;
			internal ElementChar charParaStart;

			internal BodyState(RtfOutputBuilder owner)
			{
				charPlain = new ElementChar(owner.doc.getHeader());
				paraState = new ElementPara();
				charState = new ElementChar(charPlain);
				prevPara = null;
				prevElem = null;
				inCharRun = false;
				fields = new ArrayList();
				newPage = false;
				wasSection = false;
				firstCharInPara = false;
				charParaStart = new ElementChar(owner.doc.getHeader());
			}
		}

		/// <summary> A field that is open while writing.</summary>
		private class FieldStack
		{
			public IElementBody field;
			public bool inFieldCharRun;

			public FieldStack(RtfOutputBuilder owner, IElementBody field)
			{
				this.field = field;
				inFieldCharRun = false;
			}
		}

		/// <summary> Per table state: what has been written for the current row and cell.</summary>
		private class TablePos
		{
			internal bool rowWritten;
			internal bool cellWritten;
			internal int rowOn;

			internal TablePos()
			{
				rowWritten = false;
				cellWritten = false;
				rowOn = 0;
			}
		}
	}
}
