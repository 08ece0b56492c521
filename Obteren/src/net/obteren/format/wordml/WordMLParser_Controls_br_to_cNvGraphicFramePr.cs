/*
 * Element handlers for a WordML parser: each WordMLControl reacts to one XML element in
 * startElement, and some also in endElement, by updating state shared through the parser. That
 * state includes the paragraph status with its body, row, cell and character properties, the
 * current block item, shape, font, theme and alternate content. Most handlers read one or a few
 * attributes and set a property. ChoiceControl and cNvCnPrControl start a fragment on entry and
 * complete it on exit to capture the element's raw XML, so their start and end calls must pair.
 * ChoiceControl also redirects parsing into the choice's own body and afterwards scans the
 * captured XML for hyperlink and image relationships.
 */
using IKVM.Attributes;
using IKVM.Runtime;
using java.io;
using java.lang;
using net.obteren.document;
using net.obteren.document.element;
using net.obteren.document.element.drawing;
using net.obteren.document.element.word;
using net.obteren.env;
using net.obteren.env.xml;
using net.obteren.format;
using net.obteren.format.drawingml;
using System;
using System.Runtime.CompilerServices;

namespace net.obteren.format.wordml
{
    /// <summary>
    /// XDocument; WordML (docx) output from Microsoft Word 2007 and 2010 parser
    /// </summary>
    public partial class WordMLParser
	{
		internal partial class brControl : WordMLParser.WordMLControl
		{
			/// <summary>
			/// Handles a break element by its w:type. A missing type, or either spelling of text
			/// wrapping, becomes a line end; page and column types become break elements; any other
			/// type reaches TRAP.trap().
			/// </summary>
			[MethodImpl(MethodImplOptions.NoInlining)]
			internal override void startElement(WordMLParser parser, string name, OfficeMLParserBase.OfficeMLAttributes attrs)
			{
				// A null type is handled the same as "textWrapping", so a bare break becomes a
				// line end.
				string type = attrs.getValue("w:type");
				if (type == null || type == "textWrapping" || type == "text-wrapping")
				{
					ElementEoln eoln = new ElementEoln(1);
					// The w:clear values map to codes: "none" to 0, "all" to 1, "left" to 2 and
					// "right" to 3. An unrecognized value, or no attribute, leaves whatever the
					// ElementEoln constructor set.
					string clear = attrs.getValue("w:clear");
					if (clear != null)
					{
						switch (clear)
						{
							case "all":
								eoln.setClear(1);
								break;
							case "none":
								eoln.setClear(0);
								break;
							case "left":
								eoln.setClear(2);
								break;
							case "right":
								eoln.setClear(3);
								break;
						}
					}
					// The line end is appended to the body that the current paragraph status
					// points at, which may be a redirected body such as a choice's.
					WordMLParser.ParaStatus.getBodyOn(WordMLParser.getParaStatus(parser)).add(eoln);
					return;
				}
				if (type == "page")
				{
					// A page break inside nested content or inside an open block item is dropped
					// entirely, with nothing recorded and no pending flag set.
					if (WordMLParser.getNestedDepth(parser) > 0 || WordMLParser.getBlockItem(parser) != null)
						return;
					// At the start of a paragraph no element is added; the break is only
					// remembered through the pending flag.
					if (WordMLParser.isAtParagraphStart(parser))
					{
						WordMLParser.setPendingPageBreak(parser, true);
						return;
					}
					// Page breaks mid-paragraph are added as ElementBreak(1), while column breaks
					// below use ElementBreak(6). Unlike page breaks, column breaks are added
					// whatever the nesting depth or block item.
					WordMLParser.ParaStatus.getBodyOn(WordMLParser.getParaStatus(parser)).add(new ElementBreak(1));
					return;
				}
				if (type == "column")
				{
					WordMLParser.ParaStatus.getBodyOn(WordMLParser.getParaStatus(parser)).add(new ElementBreak(6));
					return;
				}
				TRAP.trap();
			}
		}

		[InnerClass((string) null, (Modifiers)10)]
		internal class cantSplitControl : WordMLParser.WordMLControl
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			internal override void startElement(WordMLParser parser, string name, OfficeMLParserBase.OfficeMLAttributes attrs)
			{
				// The result is boxed into a java.lang.Boolean before being stored as the row's
				// keep-together property, so a table row must already be open when this element is
				// read.
				string val = attrs.getValue("w:val");
				// A missing w:val is handed to isOnValue as null, so the result for a bare
				// element depends on that helper.
				WordMLParser.ParaStatus.getRowOn(WordMLParser.getParaStatus(parser)).getProps().setKeepTogether(java.lang.Boolean.valueOf(WordMLParser.isOnValue(val)));
			}

			[ModifiersAttribute((Modifiers)4096)]
			[LineNumberTable((ushort)7851)]
			[MethodImpl(MethodImplOptions.NoInlining)]
			internal cantSplitControl(WordMLParser.AccessMarker marker)
				: this()
			{
			}

			[LineNumberTable((ushort)7851)]
			[MethodImpl(MethodImplOptions.NoInlining)]
			private cantSplitControl()
				: base(null)
			{
			}
		}

		[InnerClass((string) null, (Modifiers)10)]
		internal class capsControl : WordMLParser.WordMLControl
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			internal override void startElement(WordMLParser parser, string name, OfficeMLParserBase.OfficeMLAttributes attrs)
			{
				// Only a null check happens here; the string comparisons below use C# string
				// equality, so they are case-sensitive and "False" counts as on.
				string val = attrs.getValue("w:val");
				if (val != null)
				{
					ElementChar charProps = WordMLParser.ParaStatus.getCharOn(WordMLParser.getParaStatus(parser));
					// Only "off", "0" and "false" turn caps off; any other value turns
					// it on. A bare element with no w:val also means on.
					charProps.setAllCaps(new ToggleProp(!(val == "off" || val == "0" || val == "false")));
				}
				else
					WordMLParser.ParaStatus.getCharOn(WordMLParser.getParaStatus(parser)).setAllCaps(new ToggleProp(true));
			}

			[ModifiersAttribute((Modifiers)4096)]
			[LineNumberTable((ushort)3845)]
			[MethodImpl(MethodImplOptions.NoInlining)]
            internal capsControl(WordMLParser.AccessMarker marker)
				: this()
			{
			}

			[LineNumberTable((ushort)3845)]
			[MethodImpl(MethodImplOptions.NoInlining)]
            private capsControl()
				: base(null)
			{
			}
		}

		[InnerClass((string) null, (Modifiers)10)]
		internal class cellStylePrControl : WordMLParser.WordMLControl
		{
			/// <summary>
			/// Returns false, never null, when the attribute is absent. So every flag passed to
			/// ConditionalStyleProps is a definite value, and a missing attribute cannot be told
			/// apart from an explicit false.
			/// </summary>
			private static java.lang.Boolean readFlag(OfficeMLParserBase.OfficeMLAttributes attrs, string attrName)
			{
				string val = attrs.getValue(attrName);
				if (val != null)
					return java.lang.Boolean.valueOf(OfficeMLParserBase.isTrueAttribute(val));
				return java.lang.Boolean.valueOf(false);
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			internal override void startElement(WordMLParser parser, string name, OfficeMLParserBase.OfficeMLAttributes attrs)
			{
				java.lang.Boolean firstRow = readFlag(attrs, "w:firstRow");
				java.lang.Boolean lastRow = readFlag(attrs, "w:lastRow");
				java.lang.Boolean firstColumn = readFlag(attrs, "w:firstColumn");
				java.lang.Boolean lastColumn = readFlag(attrs, "w:lastColumn");
				java.lang.Boolean oddVBand = readFlag(attrs, "w:oddVBand");
				java.lang.Boolean evenVBand = readFlag(attrs, "w:evenVBand");
				java.lang.Boolean oddHBand = readFlag(attrs, "w:oddHBand");
				java.lang.Boolean evenHBand = readFlag(attrs, "w:evenHBand");
				java.lang.Boolean firstRowFirstColumn = readFlag(attrs, "w:firstRowFirstColumn");
				java.lang.Boolean firstRowLastColumn = readFlag(attrs, "w:firstRowLastColumn");
				java.lang.Boolean lastRowFirstColumn = readFlag(attrs, "w:lastRowFirstColumn");
				java.lang.Boolean lastRowLastColumn = readFlag(attrs, "w:lastRowLastColumn");
				// w:val is kept as the raw string, and may be null, with no parsing.
				string val = attrs.getValue("w:val");

				// The constructor takes firstColumn before firstRow, and lastColumn before
				// lastRow, which differs from the order the flags were read in above.
				ConditionalStyleProps props = new ConditionalStyleProps(firstColumn, firstRow, lastColumn, lastRow, oddVBand, evenVBand,
					oddHBand, evenHBand, firstRowFirstColumn, firstRowLastColumn, lastRowFirstColumn, lastRowLastColumn, val);
				// A row in progress takes precedence over a cell. If neither is open, the props
				// are built and then discarded without error.
				if (WordMLParser.ParaStatus.getRowOn(WordMLParser.getParaStatus(parser)) != null)
					WordMLParser.ParaStatus.getRowOn(WordMLParser.getParaStatus(parser)).getProps().setConditionalStyleProps(props);
				else if (WordMLParser.ParaStatus.getCellOn(WordMLParser.getParaStatus(parser)) != null)
					WordMLParser.ParaStatus.getCellOn(WordMLParser.getParaStatus(parser)).getProps().setConditionalStyleProps(props);
			}

			[ModifiersAttribute((Modifiers)4096)]
			[LineNumberTable((ushort)7362)]
			[MethodImpl(MethodImplOptions.NoInlining)]
			internal cellStylePrControl(WordMLParser.AccessMarker marker)
				: this()
			{
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			[LineNumberTable((ushort)7362)]
			private cellStylePrControl()
				: base(null)
			{
			}
		}

		[InnerClass((string) null, (Modifiers)10)]
		internal class charsetControl : WordMLParser.WordMLControl
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			internal override void startElement(WordMLParser parser, string name, OfficeMLParserBase.OfficeMLAttributes attrs)
			{
				// w:val is parsed as base 16, so "CC" gives 204 and "80" gives 128. A missing
				// attribute hands null to Integer.parseInt, which throws NumberFormatException,
				// and a non-hex value throws the same way.
				WordMLParser.getFontOn(parser).setCharset(java.lang.Integer.parseInt(attrs.getValue("w:val"), 16));
			}

			[LineNumberTable((ushort)2098)]
			[MethodImpl(MethodImplOptions.NoInlining)]
			[ModifiersAttribute((Modifiers)4096)]
			internal charsetControl(WordMLParser.AccessMarker marker)
				: this()
			{
			}

			[LineNumberTable((ushort)2098)]
			[MethodImpl(MethodImplOptions.NoInlining)]
			private charsetControl()
				: base(null)
			{
			}
		}

		[InnerClass((string) null, (Modifiers)10)]
		internal class chartControl : WordMLParser.WordMLControl
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			internal override void startElement(WordMLParser parser, string name, OfficeMLParserBase.OfficeMLAttributes attrs)
			{
				// A block item must already be open, because the chart is parsed into its pictOn
				// and the result is written back onto it.
				WordMLParser.BlockItem block = WordMLParser.getBlockItem(parser);
				ElementChartBase chart = parser.chartParser.parseChart(WordMLParser.getBlockItem(parser).pictOn, attrs);
				// The same chart object is stored both as chartOn and as blockOn, so code reading
				// either field sees this chart.
				block.chartOn = chart;
				block.blockOn = chart;
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			[LineNumberTable((ushort)5666)]
			[ModifiersAttribute((Modifiers)4096)]
			internal chartControl(WordMLParser.AccessMarker marker)
				: this()
			{
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			[LineNumberTable((ushort)5666)]
			private chartControl()
				: base(null)
			{
			}
		}

		[InnerClass((string) null, (Modifiers)10)]
		internal class chartDgmRelIdsControl : WordMLParser.WordMLControl
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			internal override void startElement(WordMLParser parser, string name, OfficeMLParserBase.OfficeMLAttributes attrs)
			{
				// A fresh DrawingMLParser over the same package collects four related parts, each
				// named by a relationship id attribute, in a fixed order before the combined
				// drawing is taken.
				DrawingMLParser drawingParser = new DrawingMLParser(parser.docxFile);
				drawingParser.addFile(attrs.getValue("r:dm"), parser.doc.getHeader(), true);
				drawingParser.addFile(attrs.getValue("r:lo"), parser.doc.getHeader(), true);
				drawingParser.addFile(attrs.getValue("r:qs"), parser.doc.getHeader(), true);
				drawingParser.addFile(attrs.getValue("r:cs"), parser.doc.getHeader(), true);
				// The drawing replaces any earlier drawingOn on the current block item, which must
				// exist.
				WordMLParser.getBlockItem(parser).drawingOn = drawingParser.getDrawing();
			}

			[ModifiersAttribute((Modifiers)4096)]
			[LineNumberTable((ushort)5674)]
			[MethodImpl(MethodImplOptions.NoInlining)]
			internal chartDgmRelIdsControl(WordMLParser.AccessMarker marker)
				: this()
			{
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			[LineNumberTable((ushort)5674)]
			private chartDgmRelIdsControl()
				: base(null)
			{
			}
		}

		[InnerClass((string) null, (Modifiers)10)]
		internal class char_shdControl : WordMLParser.WordMLControl
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			internal override void startElement(WordMLParser parser, string name, OfficeMLParserBase.OfficeMLAttributes attrs)
			{
				// The shading parsed from this element's attributes replaces the background of the
				// character properties currently being built.
				WordMLParser.ParaStatus.getCharOn(WordMLParser.getParaStatus(parser)).setBackground(WordMLParser.parseShading(parser, attrs));
			}

			[ModifiersAttribute((Modifiers)4096)]
			[LineNumberTable((ushort)4088)]
			[MethodImpl(MethodImplOptions.NoInlining)]
			internal char_shdControl(WordMLParser.AccessMarker marker)
				: this()
			{
			}

			[LineNumberTable((ushort)4088)]
			[MethodImpl(MethodImplOptions.NoInlining)]
			private char_shdControl()
				: base(null)
			{
			}
		}

		[InnerClass((string) null, (Modifiers)10)]
		internal class ChoiceControl : WordMLParser.WordMLControl
		{
			/// <summary>
			/// Adds a new choice to the current alternate content and starts capturing its XML.
			/// Only a recognized choice also has its content parsed into the document model.
			/// </summary>
			[MethodImpl(MethodImplOptions.NoInlining)]
			internal override void startElement(WordMLParser parser, string name, OfficeMLParserBase.OfficeMLAttributes attrs)
			{
				ElementChoice choice = WordMLParser.getAlternateContent(parser).addChoice();
				// Requires is set only when present, so a choice without it is judged by
				// isRecognizedChoice on whatever state addChoice left.
				string requires = attrs.getValue("Requires");
				if (requires != null)
					choice.setChoiceRequires(requires);
				if (choice.isRecognizedChoice())
				{
					// The current paragraph status is saved before its body is pointed at the
					// choice's body, so content parsed next lands inside the choice. endElement
					// restores the saved status.
					WordMLParser.pushParaStatus(parser, WordMLParser.getParaStatus(parser));
					WordMLParser.ParaStatus.setBodyOn(WordMLParser.getParaStatus(parser), choice.getElementBody());
					// The control map is switched to the one from getRMap for the choice's
					// content.
					WordMLParser.setControls(parser, WordMLParser.getRMap());
				}
				try
				{
					// The fragment is started for every choice, recognized or not, so endElement
					// can always complete it and store the XML.
					WordMLParser.getFragment(parser).startFragment();
				}
				catch (IOException ex)
				{
					// An I/O failure is rethrown as a parse error carrying the parser's stack path
					// and current line number.
					throw new TemplateParseException(ex, TemplateParseException.TYPE_PARSE_ERROR, parser.getStackPath(), WordMLParser.getLineNumber(parser));
				}
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			internal override void endElement(WordMLParser parser, string name)
			{
				try
				{
					// The recognition test repeats the one in startElement, so a restore happens
					// in the case where a push was made and the status stack stays balanced.
					ElementChoice choice = WordMLParser.getAlternateContent(parser).getChoice();
					if (choice.isRecognizedChoice())
						WordMLParser.restoreParaStatus(parser);
					// The fragment is completed after the restore, and its XML is stored on the
					// choice whether or not the choice was recognized.
					string xml = WordMLParser.getFragment(parser).completeFragment();
					choice.setXml(xml);

					// The captured XML is turned into UTF-8 bytes and reparsed so hyperlinks
					// inside the choice can be found with an XPath query in the WordprocessingML
					// namespace.
					TinyDocument xmlDoc = TinyDocument.load(new ByteArrayInputStream(System.Text.Encoding.UTF8.GetBytes(xml)));
					TinyList links = xmlDoc.selectNodes("w", "http://schemas.openxmlformats.org/wordprocessingml/2006/main", "//w:hyperlink");
					java.util.Iterator linkIt = links.iterator();
					while (linkIt.hasNext())
					{
						TinyElement link = (TinyElement)linkIt.next();
						// The id is read in the relationships namespace. Empty or missing ids are
						// skipped, as are relationships with no target, so only resolvable links
						// are recorded on the choice.
						string id = link.getAttribute("id", "http://schemas.openxmlformats.org/officeDocument/2006/relationships");
						if (id == null || id.Length == 0)
							continue;
						Relationship rel = parser.docxFile.getPartRelationship(id);
						string target = rel.getTarget();
						if (target == null)
							continue;
						choice.addId(id, new ElementChoice.Relationship(rel.getType(), target));
					}

					// Each image reference found in the choice's drawing XML is recorded with its
					// relationship type, target and image index. Unlike hyperlinks, these are not
					// checked for a null target.
					java.util.List images = WordMLParser.getDrawingImages(parser, xml);
					java.util.Iterator imageIt = images.iterator();
					while (imageIt.hasNext())
					{
						ElementDrawing.DrawingImage image = (ElementDrawing.DrawingImage)imageIt.next();
						Relationship rel = parser.docxFile.getPartRelationship(image.get_rId());
						choice.addId(image.get_rId(), new ElementChoice.Relationship(rel.getType(), rel.getTarget(), image.getImageIndex()));
					}
				}
				catch (IOException ex)
				{
					// Failures while completing the fragment or reparsing its XML are reported the
					// same way as in startElement.
					throw new TemplateParseException(ex, TemplateParseException.TYPE_PARSE_ERROR, parser.getStackPath(), WordMLParser.getLineNumber(parser));
				}
			}

			[LineNumberTable((ushort)3435)]
			[ModifiersAttribute((Modifiers)4096)]
			[MethodImpl(MethodImplOptions.NoInlining)]
			internal ChoiceControl(WordMLParser.AccessMarker marker)
				: this()
			{
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			[LineNumberTable((ushort)3435)]
			private ChoiceControl()
				: base(null)
			{
			}
		}

		[InnerClass((string) null, (Modifiers)10)]
		internal class closeControl : WordMLParser.WordMLControl
		{
			[ModifiersAttribute((Modifiers)4096)]
			[LineNumberTable((ushort)9501)]
			[MethodImpl(MethodImplOptions.NoInlining)]
			internal closeControl(WordMLParser.AccessMarker marker)
				: this()
			{
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			internal override void startElement(WordMLParser parser, string name, OfficeMLParserBase.OfficeMLAttributes attrs)
			{
				// Appends a close operation to the path currently being built on the shape, which
				// must already have a current path.
				WordMLParser.getShape(parser).currentPath().add(new ElementShape.Path.CloseOp());
			}

			[LineNumberTable((ushort)9501)]
			[MethodImpl(MethodImplOptions.NoInlining)]
			private closeControl()
				: base(null)
			{
			}
		}

		[InnerClass((string) null, (Modifiers)10)]
		internal class clrSchemeMappingControl : WordMLParser.WordMLControl
		{
			/// <summary>
			/// Drops everything up to and including the first colon, then prefixes "a:". So "w:bg1"
			/// becomes "a:bg1" and "light1" becomes "a:light1". A value with several colons keeps
			/// everything after the first one.
			/// </summary>
			[MethodImpl(MethodImplOptions.NoInlining)]
			private static string adjustPrefix(string value)
			{
				int colon = value.IndexOf(':');
				if (colon != -1)
					value = value.Substring(colon + 1);
				return "a:" + value;
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			internal override void startElement(WordMLParser parser, string name, OfficeMLParserBase.OfficeMLAttributes attrs)
			{
				// Every attribute becomes a theme override. Both its qualified name and its value
				// are normalized to the "a:" prefix, and an element with no attributes adds
				// nothing.
				for (int index = 0; index < attrs.getCount(); index++)
				{
					string key = adjustPrefix(attrs.getQName(index));
					string value = adjustPrefix(attrs.getValue(index));
					parser.doc.getHeader().getTheme().addThemeOverride(key, value);
				}
			}

			[LineNumberTable((ushort)4378)]
			[ModifiersAttribute((Modifiers)4096)]
			[MethodImpl(MethodImplOptions.NoInlining)]
			internal clrSchemeMappingControl(WordMLParser.AccessMarker marker)
				: this()
			{
			}

			[LineNumberTable((ushort)4378)]
			[MethodImpl(MethodImplOptions.NoInlining)]
			private clrSchemeMappingControl()
				: base(null)
			{
			}
		}

		[InnerClass((string) null, (Modifiers)10)]
		internal class cNvCnPrControl : WordMLParser.WordMLControl
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			internal override void startElement(WordMLParser parser, string name, OfficeMLParserBase.OfficeMLAttributes attrs)
			{
				// New connector properties are attached to the shape before the fragment starts,
				// so endElement can store the captured XML on that same object.
				WordMLParser.getShape(parser).setNVConnectorProperties(new NVConnectorProperties());
				startFragment(parser);
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			internal override void endElement(WordMLParser parser, string name)
			{
				// Stores the raw XML captured since startElement; this relies on the shape still
				// holding the properties set on entry.
				WordMLParser.getShape(parser).getNVConnectorProperties().setXml(completeFragment(parser));
			}

			[ModifiersAttribute((Modifiers)4096)]
			[MethodImpl(MethodImplOptions.NoInlining)]
			[LineNumberTable((ushort)9198)]
			internal cNvCnPrControl(WordMLParser.AccessMarker marker)
				: this()
			{
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			[LineNumberTable((ushort)9198)]
			private cNvCnPrControl()
				: base(null)
			{
			}
		}

		[InnerClass((string) null, (Modifiers)10)]
		internal partial class cNvGraphicFramePrControl : WordMLParser.WordMLControl
		{
			/// <summary>
			/// Chains to the parameterless constructor, with the marker parameter unused.
			/// </summary>
			[ModifiersAttribute((Modifiers)4096)]
			[MethodImpl(MethodImplOptions.NoInlining)]
			[LineNumberTable((ushort)9292)]
			internal cNvGraphicFramePrControl(WordMLParser.AccessMarker marker)
				: this()
			{
			}
		}
	}
}
