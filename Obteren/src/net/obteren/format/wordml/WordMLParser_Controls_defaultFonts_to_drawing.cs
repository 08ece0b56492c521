/*
 * Turns WordprocessingML settings, style-default and drawing elements into document state. Each
 * control reacts to the parser's startElement, endElement or addText calls and writes into the
 * header of parser.doc or the current paragraph status. Controls for container elements swap in a
 * child control map, so nested elements reach their own handlers. Controls that keep raw XML start
 * a fragment on open and complete it on close, so everything in between is stored as one string. A
 * drawing also pushes a block item whose picture receives its child properties until it closes.
 */
using java.io;
using java.lang;
using net.obteren.document;
using net.obteren.document.element;
using net.obteren.document.element.drawing;
using net.obteren.env;
using net.obteren.env.xml;
using net.obteren.format;
using net.obteren.util;

namespace net.obteren.format.wordml
{
	public partial class WordMLParser
	{
		internal partial class defaultFontsControl : WordMLParser.WordMLControl
		{
			/// <summary>
			/// Each recognised font attribute both registers the font through setFont, which skips
			/// empty names and names already in the header, and is kept for the combined default
			/// font built after the loop.
			/// </summary>
			internal override void startElement(WordMLParser parser, string name, OfficeMLParserBase.OfficeMLAttributes attrs)
			{
				string ascii = null;
				string hAnsi = null;
				string cs = null;
				string eastAsia = null;
				// Stays null unless a w:hint attribute is present.
				Integer hint = null;
				for (int i = 0; i < attrs.getCount(); i++)
				{
					string qName = attrs.getQName(i);
					string value = attrs.getValue(i);
					if (String.instancehelper_equals(qName, "w:ascii"))
					{
						setFont(parser, value);
						ascii = value;
					}
					else if (String.instancehelper_equals(qName, "w:h-ansi") || String.instancehelper_equals(qName, "w:hAnsi"))
					{
						setFont(parser, value);
						hAnsi = value;
					}
					else if (String.instancehelper_equals(qName, "w:fareast") || String.instancehelper_equals(qName, "w:eastAsia"))
					{
						setFont(parser, value);
						eastAsia = value;
					}
					else if (String.instancehelper_equals(qName, "w:cs"))
					{
						setFont(parser, value);
						cs = value;
					}
					else if (String.instancehelper_equals(qName, "w:hint"))
					{
						TRAP.trap();
						// Maps the hint to a number: "ansi" gives 0, "eastAsia" gives 3, "cs"
						// gives 2. So w:hint="cs" stores 2, and any other value fails the
						// assertion.
						switch (attrs.getValue(i))
						{
							case "ansi":
								hint = Integer.valueOf(0);
								break;
							case "eastAsia":
								hint = Integer.valueOf(3);
								break;
							case "cs":
								hint = Integer.valueOf(2);
								break;
							default:
								AssertException._assert(0 != 0);
								break;
						}
					}
					else
						AssertException._assert(0 != 0);
				}
				TRAP.trap();
				// The argument order is ascii, hAnsi, cs, eastAsia, which is not the order the
				// attributes are read in. Any attribute that was absent is passed as null.
				parser.doc.getHeader().getCharProps().setFont(new FontProperty(ascii, hAnsi, cs, eastAsia, null, null, null, null, hint));
			}
		}

		internal class defaultTabStopControl : WordMLParser.WordMLControl
		{
			internal override void startElement(WordMLParser parser, string name, OfficeMLParserBase.OfficeMLAttributes attrs)
			{
				// w:val is required; parseInt throws when it is missing or not a number.
				int defTab = Integer.parseInt(attrs.getValue("w:val"));
				parser.doc.getHeader().setDefTab(defTab);
			}
		}

		internal class DescriptionControl : WordMLParser.WordMLControl
		{
			internal override void addText(WordMLParser parser, string name, string text)
			{
				// Text can arrive in several chunks, so each chunk is appended to the description
				// stored so far rather than replacing it.
				parser.doc.getHeader().setDescription(new StringBuilder().append(parser.doc.getHeader().getDescription()).append(text).toString());
			}
		}

		internal class displayBackgroundShapeControl : WordMLParser.WordMLControl
		{
			internal override void startElement(WordMLParser parser, string name, OfficeMLParserBase.OfficeMLAttributes attrs)
			{
				string val = attrs.getValue("w:val");
				// A bare element with no w:val turns the background display on.
				if (val != null)
					parser.doc.getHeader().getDisplayBackground().setValue(WordMLParser.isOnValue(val));
				else
					parser.doc.getHeader().getDisplayBackground().setValue(true);
			}
		}

		internal class docDefaultsControl : WordMLParser.WordMLControl
		{
			internal override void startElement(WordMLParser parser, string name, OfficeMLParserBase.OfficeMLAttributes attrs)
			{
				// The flag stays set until endElement, and children are routed through
				// docDefaultsMap.
				WordMLParser.setInDocDefaults(parser, true);
				WordMLParser.setControls(parser, WordMLParser.docDefaultsMap);
			}

			internal override void endElement(WordMLParser parser, string name)
			{
				WordMLParser.setInDocDefaults(parser, false);
				// Clearing the paragraph and character targets stops later elements from writing
				// into the default properties.
				WordMLParser.ParaStatus.setParaOn(WordMLParser.getParaStatus(parser), null);
				WordMLParser.ParaStatus.setCharOn(WordMLParser.getParaStatus(parser), null);
			}
		}

		internal class documentProtectionControl : WordMLParser.WordMLControl
		{
			internal override void startElement(WordMLParser parser, string name, OfficeMLParserBase.OfficeMLAttributes attrs)
			{
				try
				{
					// The protection element's XML is captured from here until endElement and
					// stored as the setting's value. I/O errors are rethrown with the stack path
					// and line.
					WordMLParser.getFragment(parser).startFragment();
				}
				catch (IOException e)
				{
					throw new TemplateParseException(e, TemplateParseException.TYPE_PARSE_ERROR, parser.getStackPath(), WordMLParser.getLineNumber(parser));
				}
			}

			internal override void endElement(WordMLParser parser, string name)
			{
				try
				{
					parser.doc.getHeader().getDocumentProtection().setValue(WordMLParser.getFragment(parser).completeFragment());
				}
				catch (IOException e)
				{
					throw new TemplateParseException(e, TemplateParseException.TYPE_PARSE_ERROR, parser.getStackPath(), WordMLParser.getLineNumber(parser));
				}
			}
		}

		internal class DocumentSettingsControl : WordMLParser.WordMLControl
		{
			internal override void startElement(WordMLParser parser, string name, OfficeMLParserBase.OfficeMLAttributes attrs)
			{
				base.startElement(parser, name, attrs);
				// The header's global footnotes are given to the parser before the settings
				// children are routed through docPrMap.
				WordMLParser.setGlobalFootnotes(parser, parser.doc.getHeader().getGlobalFootnotes());
				WordMLParser.setControls(parser, WordMLParser.docPrMap);
			}
		}

		internal class docVarControl : WordMLParser.WordMLControl
		{
			internal override void startElement(WordMLParser parser, string name, OfficeMLParserBase.OfficeMLAttributes attrs)
			{
				string varName = attrs.getValue("w:name");
				// The processor version comes from w:val. Only version 2 sets a default
				// data.processor, and only when neither the global properties nor the processor's
				// own properties define one.
				if (String.instancehelper_startsWith(varName, "WR_TAGPROCESSOR"))
				{
					int version = Integer.parseInt(attrs.getValue("w:val"));
					parser.doc.getHeader().setTagProcessorVersion(version);
					bool globalDefined = ObterenWrapper.containsProperty("data.processor");
					bool procDefined = parser.getProc() != null && parser.getProc().getProperties() != null && parser.getProc().getProperties().isCurrentlyDefined("data.processor");
					if (!globalDefined && !procDefined && version == 2)
						parser.getProperties().set("data.processor", "net.obteren.report.data.DataNodeVisitor");
				}
				if (String.instancehelper_startsWith(varName, "WR_EMBED_FONTS"))
				{
					// A use.embedded-fonts property that is already defined globally wins over the
					// document variable.
					if (!ObterenWrapper.containsProperty("use.embedded-fonts"))
					{
						// parseBoolean yields true only for "true", ignoring case, and false for
						// every other value.
						bool embed = Boolean.parseBoolean(attrs.getValue("w:val"));
						parser.getProperties().set("use.embedded-fonts", embed);
						if (embed)
						{
							WordMLParser.setEmbedFonts(parser, true);
							WordMLParser.getLogger().warn("Parsing of Embedded docx Fonts is enabled for PDF output. Users of ObriTro are responsible for knowing if these fonts can be used and distributed in this way.");
						}
					}
				}
				else if (String.instancehelper_startsWith(varName, "WR_TAGS"))
				{
					string tag = attrs.getValue("w:val");
					// The index is the text after the 7-character prefix: "WR_TAGS3" gives 3. The
					// list is padded with empty strings up to index 3, then slot 3 is set.
					int index = Integer.parseInt(String.instancehelper_substring(varName, 7));
					while (index >= WordMLParser.getTags(parser).size())
						WordMLParser.getTags(parser).add("");
					WordMLParser.getTags(parser).set(index, tag);
				}
				else if (String.instancehelper_startsWith(varName, "WR_DATA") && ((parser.parseFlags & 1) != 0) && String.instancehelper_length(attrs.getValue("w:val")) != 0)
				{
					string data = attrs.getValue("w:val");
					// A bare "WR_DATA" is appended. A suffixed name such as "WR_DATA5" fills slot
					// 5, padding earlier slots with empty strings.
					if (String.instancehelper_equals(varName, "WR_DATA"))
						parser.dataBlocks.add(data);
					else
					{
						int index = Integer.parseInt(String.instancehelper_substring(varName, 7));
						while (index >= parser.dataBlocks.size())
							parser.dataBlocks.add("");
						parser.dataBlocks.set(index, data);
					}
					// Runs after every data block is stored.
					parser.completeAutoTagData();
				}
			}
		}

		internal class docVarsControl : WordMLParser.WordMLControl
		{
			internal override void startElement(WordMLParser parser, string name, OfficeMLParserBase.OfficeMLAttributes attrs)
			{
				WordMLParser.setControls(parser, WordMLParser.docVarsMap);
			}
		}

		internal class doNotHyphenateCaps : WordMLParser.WordMLControl
		{
			internal override void startElement(WordMLParser parser, string name, OfficeMLParserBase.OfficeMLAttributes attrs)
			{
				string val = attrs.getValue("w:val");
				// A missing w:val counts as on.
				parser.doc.getHeader().getHyphenateNoCaps().setValue(val == null || WordMLParser.isOnValue(val));
			}
		}

		internal class doNotUseHTMLParagraphAutoSpacing : WordMLParser.WordMLControl
		{
			internal override void startElement(WordMLParser parser, string name, OfficeMLParserBase.OfficeMLAttributes attrs)
			{
				// The element's presence alone sets the flag; no attribute is read.
				parser.doc.getHeader().getDoNotUseHTMLParagraphAutoSpacing().setValue(true);
			}
		}

		internal class doNotUseIndentAsNumberingTabStopControl : WordMLParser.WordMLControl
		{
			internal override void startElement(WordMLParser parser, string name, OfficeMLParserBase.OfficeMLAttributes attrs)
			{
				string val = attrs.getValue("w:val");
				// The setting is the inverse of the element: a bare element or any value except
				// "off" stores false, and only w:val="off" stores true.
				if (val == null)
					parser.doc.getHeader().getUseIndentAsNumberingTabStop().setValue(false);
				else
					parser.doc.getHeader().getUseIndentAsNumberingTabStop().setValue(String.instancehelper_equals(val, "off"));
			}
		}

		internal partial class drawingControl : WordMLParser.WordMLControl
		{
			private void endChart(WordMLParser parser, ElementChartBase chart)
			{
				// Completes the fragment opened in startElement, then adds mc:Ignorable before
				// storing the XML on the chart and adding the chart to the body.
				string fragment = WordMLParser.getFragment(parser).completeFragment();
				fragment = addIgnorableAttributes(fragment);
				chart.setOoxmlDrawingElement(fragment);
				WordMLParser.ParaStatus.getBodyOn(WordMLParser.getParaStatus(parser)).add(chart);
			}

			private void endDrawing(WordMLParser parser, ElementDrawing drawing)
			{
				// Same path as endChart without the ignorable step.
				string fragment = WordMLParser.getFragment(parser).completeFragment();
				drawing.setXmlDrawing(fragment);
				WordMLParser.ParaStatus.getBodyOn(WordMLParser.getParaStatus(parser)).add(drawing);
			}

			private string addIgnorableAttributes(string xml)
			{
				// Parses the fragment and finds the root w:drawing. When it declares the w14 or
				// wp14 prefixes, an mc:Ignorable attribute listing them is added and the XML is
				// rebuilt; otherwise the input string is returned unchanged.
				TinyDocument document = TinyDocument.load(new ByteArrayInputStream(String.instancehelper_getBytes(xml, "UTF8")));
				TinyElement drawing = (TinyElement)document.selectSingleNode("w", "http://schemas.openxmlformats.org/wordprocessingml/2006/main", "/w:drawing");
				if (drawing != null)
				{
					string ignorable = "";
					if (drawing.containsAttribute("xmlns:w14"))
						ignorable += "w14 ";
					if (drawing.containsAttribute("xmlns:wp14"))
						ignorable += "wp14 ";
					// Trim removes the trailing space, so declaring both prefixes gives "w14
					// wp14".
					ignorable = String.instancehelper_trim(ignorable);
					if (ignorable.Length > 0)
					{
						drawing.addAttribute("mc:Ignorable", "http://schemas.openxmlformats.org/markup-compatibility/2006", ignorable);
						xml = document.buildString(false);
					}
				}
				return xml;
			}

			internal override void startElement(WordMLParser parser, string name, OfficeMLParserBase.OfficeMLAttributes attrs)
			{
				try
				{
					// The fragment starts before the block is pushed. A new picture serves as both
					// pictOn and blockOn, so child controls such as extent write to it until
					// endElement pops the block.
					WordMLParser.getFragment(parser).startFragment();
					WordMLParser.BlockItem item = WordMLParser.pushBlock(parser);
					ElementPict pict = new ElementPict();
					item.pictOn = pict;
					item.blockOn = pict;
					WordMLParser.setControls(parser, WordMLParser.drawingMap);
				}
				catch (IOException e)
				{
					throw new TemplateParseException(e, TemplateParseException.TYPE_PARSE_ERROR, parser.getStackPath(), WordMLParser.getLineNumber(parser));
				}
			}
		}
	}
}
