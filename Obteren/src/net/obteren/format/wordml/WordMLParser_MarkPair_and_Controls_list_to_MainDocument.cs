/*
 * Turns WordML start and end element events into list, style, section, drawing and document
 * objects, with one nested control class for each element. Each startElement reads the element's
 * attributes and either writes into state held on the parser, such as listOn, subListOn,
 * listIndexOn, styleOn or the current section, or calls setProcessControl so that child elements
 * go to the handlers in another control map. The matching endElement finishes or clears that
 * state. The handlers depend on nesting: the list name and style link need listOn from an
 * enclosing list definition, and the level handlers need subListOn. Imported list definitions and
 * list instances are added to the document header, and their WordML numbers are mapped to the
 * header indices that addImport returns.
 */
using System;
using System.Collections;
using System.Text;
using net.obteren.document;
using net.obteren.document.element;
using net.obteren.document.element.drawing;
using net.obteren.document.element.word;

namespace net.obteren.format.wordml
{
    public partial class WordMLParser
    {
		internal partial class listControl : WordMLControl
		{
            internal override void startElement(WordMLParser paramWordMLParser, String paramString, net.obteren.format.OfficeMLParserBase.OfficeMLAttributes paramOfficeMLAttributes)
			{
				// Child elements of this list instance are handled by the listMap controls until
				// the element ends.
				paramWordMLParser.setProcessControl(listMap);
				paramWordMLParser.listIndexOn = new ParaListIndex();
				// The w:ilfo attribute must be present and numeric, or parseInt throws before
				// anything is added to the header.
				int ilfo = java.lang.Integer.parseInt(paramOfficeMLAttributes.getValue("w:ilfo"));
				paramWordMLParser.listIndexOn.setIndex(ilfo);
				int index = paramWordMLParser.doc.getHeader().addImportListIndex(paramWordMLParser.listIndexOn, false);
				// Maps the WordML ilfo number to the header's own index, so later references by
				// ilfo can be resolved to the imported entry.
				WordMLParser.getListIlfoMap(paramWordMLParser).put(java.lang.Integer.valueOf(ilfo), java.lang.Integer.valueOf(index));
			}

            internal override void endElement(WordMLParser paramWordMLParser, String paramString)
			{
				// Cleared so that no later element writes into an instance that has already
				// closed.
				paramWordMLParser.listIndexOn = null;
			}
		}

		internal class listDefControl : WordMLControl
		{ 
			internal listDefControl() : base(null)
			{
			}

            internal override void startElement(WordMLParser paramWordMLParser, String paramString, net.obteren.format.OfficeMLParserBase.OfficeMLAttributes paramOfficeMLAttributes)
			{
				paramWordMLParser.setProcessControl(listDefMap);
                // A fresh list is bound to the document header before it is imported.
                paramWordMLParser.listOn = new ParaList(paramWordMLParser.doc.getHeader());
				int listDefId = java.lang.Integer.parseInt(paramOfficeMLAttributes.getValue("w:listDefId"));
				paramWordMLParser.listOn.setId(listDefId);
				int index = paramWordMLParser.doc.getHeader().addImportList(paramWordMLParser.listOn, false);
                WordMLParser.getListIdMap(paramWordMLParser).put(java.lang.Integer.valueOf(listDefId), java.lang.Integer.valueOf(index)); //could be a conflict but we don't care we store the wordml number and when we need to match it we use that
				// Children such as the name and style link edit whatever list the header holds at
				// the returned index, not necessarily the local object built above.
				paramWordMLParser.listOn = paramWordMLParser.doc.getHeader().getList(index);
			}

            internal override void endElement(WordMLParser paramWordMLParser, String paramString)
			{
				paramWordMLParser.listOn = null;
			}
		}

		internal class listPicBulletControl : WordMLControl
		{
			internal listPicBulletControl() : base(null)
			{
			}

            internal override void startElement(WordMLParser paramWordMLParser, String paramString, net.obteren.format.OfficeMLParserBase.OfficeMLAttributes paramOfficeMLAttributes)
			{
				// Only changes routing; there is no endElement override here, so nothing is reset
				// when the element closes.
				paramWordMLParser.setProcessControl(listPicBulletMap);
			}
		}

		internal class listPrControl : WordMLControl
		{
			internal listPrControl() : base(null)
			{
			}

            internal override void startElement(WordMLParser paramWordMLParser, String paramString, net.obteren.format.OfficeMLParserBase.OfficeMLAttributes paramOfficeMLAttributes)
			{
				paramWordMLParser.setProcessControl(listPrMap);
			}

            internal override void endElement(WordMLParser paramWordMLParser, String paramString)
			{
				// endListPr runs once the list properties element closes, after all of its
				// children have been handled.
				paramWordMLParser.endListPr();
			}
		}

		internal class listStyleLinkControl : WordMLControl
		{
			internal listStyleLinkControl() : base(null)
			{
			}

            internal override void startElement(WordMLParser paramWordMLParser, String paramString, net.obteren.format.OfficeMLParserBase.OfficeMLAttributes paramOfficeMLAttributes)
			{
                // listOn is set only between the start and end of a list definition, so this
                // element is valid only inside one.
                paramWordMLParser.listOn.setNumStyleLink(paramOfficeMLAttributes.getValue("w:val"));
			}
		}

		internal class list_nameControl : WordMLControl
		{
			internal list_nameControl() : base(null)
			{
			}

            internal override void startElement(WordMLParser paramWordMLParser, String paramString, net.obteren.format.OfficeMLParserBase.OfficeMLAttributes paramOfficeMLAttributes)
			{
                paramWordMLParser.listOn.setName(paramOfficeMLAttributes.getValue("w:val"));
			}
		}

		internal class lnNumTypeControl : WordMLControl
		{
			internal lnNumTypeControl() : base(null)
			{
			}

            internal override void startElement(WordMLParser paramWordMLParser, String paramString, net.obteren.format.OfficeMLParserBase.OfficeMLAttributes paramOfficeMLAttributes)
			{
				try
				{
					// Starts capturing the raw markup of this element so that endElement can store
					// it as an unparsed string.
					paramWordMLParser.reader.startFragment();
				}
				catch (java.io.IOException ioexception)
				{
					// I/O failures are rethrown as a parse error that carries the element path and
					// element count at the point of failure.
					throw new TemplateParseException(ioexception, TemplateParseException.TYPE_PARSE_ERROR, paramWordMLParser.getStackPath(), paramWordMLParser.numElements);
				}
			}

            internal override void endElement(WordMLParser paramWordMLParser, String paramString)
			{
				try
				{
					// completeFragment returns the text captured since startFragment, and that
					// text becomes the current section's line numbering value.
					String fragment = paramWordMLParser.reader.completeFragment();
					paramWordMLParser.currentSection.getLnNumType().setValue(fragment);
				}
				catch (java.io.IOException ioexception)
				{
					throw new TemplateParseException(ioexception, TemplateParseException.TYPE_PARSE_ERROR, paramWordMLParser.getStackPath(), paramWordMLParser.numElements);
				}
			}
		}

		internal class lnToControl : WordMLControl
		{
			internal lnToControl() : base(null)
			{
			}

            internal override void startElement(WordMLParser paramWordMLParser, String paramString, net.obteren.format.OfficeMLParserBase.OfficeMLAttributes paramOfficeMLAttributes)
			{
				// Adds a line-to operation to the shape's current path; the point children that
				// follow are routed to ptMap so they can supply its coordinates.
				paramWordMLParser.getTopShape().currentPath().add(new ElementShape.Path.LnToOp());
				paramWordMLParser.setProcessControl(ptMap);
			}
		}

		internal class lockedControl : WordMLControl
		{
			internal lockedControl() : base(null)
			{
			}

            internal override void startElement(WordMLParser paramWordMLParser, String paramString, net.obteren.format.OfficeMLParserBase.OfficeMLAttributes paramOfficeMLAttributes)
			{
				// Sets the locked flag on the style being parsed, using isOnValue to read w:val.
				paramWordMLParser.styleOn.setLocked(java.lang.Boolean.valueOf(isOnValue(paramOfficeMLAttributes.getValue("w:val"))));
			}
		}

		internal class lsdExceptionControl : WordMLControl
		{
			internal lsdExceptionControl() : base(null)
			{
			}

            internal override void startElement(WordMLParser paramWordMLParser, String paramString, net.obteren.format.OfficeMLParserBase.OfficeMLAttributes paramOfficeMLAttributes)
			{
				String name = paramOfficeMLAttributes.getValue("w:name");
				// locked and semiHidden stay null when their attributes are absent, so "not given"
				// stays distinct from false; the other three attributes are stored as raw strings.
				java.lang.Boolean locked = null;
				String lockedValue = paramOfficeMLAttributes.getValue("w:locked");
				if (lockedValue != null)
				{
					locked = java.lang.Boolean.valueOf(isOnValue(lockedValue));
				}
				java.lang.Boolean semiHidden = null;
				String semiHiddenValue = paramOfficeMLAttributes.getValue("w:semiHidden");
				if (semiHiddenValue != null)
				{
					semiHidden = java.lang.Boolean.valueOf(isOnValue(semiHiddenValue));
				}
				String uiPriority = paramOfficeMLAttributes.getValue("w:uiPriority");
				String unhideWhenUsed = paramOfficeMLAttributes.getValue("w:unhideWhenUsed");
				String qFormat = paramOfficeMLAttributes.getValue("w:qFormat");
				LsdException lsdException = new LsdException();
				lsdException.setName(name);
				lsdException.setLocked(locked);
                lsdException.setSemiHidden(semiHidden);
				lsdException.setUiPriority(uiPriority);
				lsdException.setUnhideWhenUsed(unhideWhenUsed);
				lsdException.setqFormat(qFormat);
				// Each exception element adds one entry to the header's latent styles.
				paramWordMLParser.doc.getHeader().getLatentStyles().addLsdExceptions(lsdException);
			}

            internal override void endElement(WordMLParser paramWordMLParser, String paramString)
			{
			}
		}

		internal class lvlControl : WordMLControl
		{
			internal lvlControl() : base(null)
			{
			}

            internal override void startElement(WordMLParser paramWordMLParser, String paramString, net.obteren.format.OfficeMLParserBase.OfficeMLAttributes paramOfficeMLAttributes)
			{
				int ilvl = java.lang.Integer.parseInt(paramOfficeMLAttributes.getValue("w:ilvl"));
				// The level number from w:ilvl is parsed and passed to setCurrentLevel before the
				// level's children are routed to lvlMap.
				paramWordMLParser.setCurrentLevel(ilvl);
				paramWordMLParser.setProcessControl(lvlMap);
				// subListOn must already be set when a level starts. The number format is
				// reset here before any child element may replace it.
				paramWordMLParser.subListOn.numFmt = new NumberFormatProperty(2);
                // The paragraph status takes the level's characters, and a new paragraph is
                // created whose properties sit at the front of borderStack, so paragraph-property
                // children write into it.
                paramWordMLParser.getCurParaStatus().setChars(paramWordMLParser.subListOn.getChar());
				paramWordMLParser.getCurParaStatus().paraOn = new ElementPara();
				paramWordMLParser.getCurParaStatus().borderStack.addFirst(paramWordMLParser.getCurParaStatus().paraOn.getProps());
			}

            internal override void endElement(WordMLParser paramWordMLParser, String paramString)
			{
				// The collected paragraph properties are copied into the level before subListOn
				// and paraOn are cleared; if the order were reversed, both references would
				// already be null.
				paramWordMLParser.subListOn.getParaProps().assign(paramWordMLParser.getCurParaStatus().paraOn.getProps());
				paramWordMLParser.subListOn = null;
				paramWordMLParser.getCurParaStatus().paraOn = null;
				// Pops the properties pushed in startElement, which keeps borderStack balanced
				// across nested elements.
				paramWordMLParser.getCurParaStatus().borderStack.removeFirst();
			}
		}

		internal class lvlJcControl : WordMLControl
		{
			internal lvlJcControl() : base(null)
			{
			}

            internal override void startElement(WordMLParser paramWordMLParser, String paramString, net.obteren.format.OfficeMLParserBase.OfficeMLAttributes paramOfficeMLAttributes)
			{
                // parseDocxJustify turns the w:val text into the alignment code for this level.
                paramWordMLParser.subListOn.align = new HorzAlignProperty(HorzAlignProperty.parseDocxJustify(paramOfficeMLAttributes.getValue("w:val")));
			}
		}

		internal class lvlOverrideControl : WordMLControl
		{
			internal lvlOverrideControl() : base(null)
			{
			}

            internal override void startElement(WordMLParser paramWordMLParser, String paramString, net.obteren.format.OfficeMLParserBase.OfficeMLAttributes paramOfficeMLAttributes)
			{
				paramWordMLParser.setProcessControl(lvlOverrideMap);
                String level = paramOfficeMLAttributes.getValue("w:ilvl");
                // Holds the level of the open override; endElement sets it back to -1, which means
                // no override is open.
                paramWordMLParser.listOverideOn = java.lang.Integer.parseInt(level);
			}

            internal override void endElement(WordMLParser paramWordMLParser, String paramString)
			{
                paramWordMLParser.listOverideOn = -1;
			}
		}

		internal class lvlpStyleControl : WordMLControl
		{
			internal lvlpStyleControl() : base(null)
			{
			}

            internal override void startElement(WordMLParser paramWordMLParser, String paramString, net.obteren.format.OfficeMLParserBase.OfficeMLAttributes paramOfficeMLAttributes)
			{
				String styleName = paramOfficeMLAttributes.getValue("w:val");
				// Records which list level is attached to the named paragraph style.
				paramWordMLParser.listStyle.put(styleName, paramWordMLParser.subListOn);
			}
		}

		internal class lvlRestartControl : WordMLControl
		{
			internal lvlRestartControl() : base(null)
			{
			}

            internal override void startElement(WordMLParser paramWordMLParser, String paramString, net.obteren.format.OfficeMLParserBase.OfficeMLAttributes paramOfficeMLAttributes)
			{
                // w:val must parse as an integer, or parseInt throws.
                paramWordMLParser.subListOn.getLvlRestart().setValue(java.lang.Integer.parseInt(paramOfficeMLAttributes.getValue("w:val")));
			}
		}

		internal class lvlTextControl : WordMLControl
		{
			internal lvlTextControl() : base(null)
			{
			}

            internal override void startElement(WordMLParser paramWordMLParser, String paramString, net.obteren.format.OfficeMLParserBase.OfficeMLAttributes paramOfficeMLAttributes)
			{
				String text = paramOfficeMLAttributes.getValue("w:val");

				// A missing w:val is treated as an empty template, which gives an empty bullet and
				// no numbers.
				if (text == null)
				{
					text = "";
				}

				// Builds the bullet text, in which each placeholder "%n" becomes the single digit
				// n, and records in arrayList, indexed by level, the offset where that digit
				// stands.
				var bullet = new StringBuilder();
				var arrayList = new ArrayList();

				for (int i = 0; i < text.Length; i++)
				{
                    // A lone '%' as the last character is kept as literal text.
                    if ((text[i] != '%') || (i == text.Length - 1))
					{
						bullet.Append(text[i]);
					}
					else
					{
						i++;
                        int ch = text[i];

						// When '%' is followed by a non-digit, both characters are kept as
						// written; for example "%%" stays "%%".
						if (!char.IsDigit((char)ch))
						{
							bullet.Append('%').Append((char)ch);
						}
						else
						{
							// Subtracting 49, the code of '1', makes digit '1' level 0 and '9'
							// level 8.
							int level = ch - 49;

							// arrayList is padded with -1 until it is long enough for this level,
							// so levels the template skips keep -1. For example "%3)" gives bullet
							// "3)" and numbers [-1, -1, 0].
							while (true)
							{
								if (arrayList.Count > level)
								{
									break;
								}

								arrayList.Add(-1);
							}

							// Traced example: "%1.%2." gives bullet "1.2." and numbers [0, 2], the
							// offsets of the placeholders '1' and '2'. The same level used twice
							// keeps only its last offset.
							arrayList[level] = bullet.Length;
							bullet.Append((char)ch);
						}
					}
				}

				// The boxed values in the ArrayList are unboxed into the int array that setNumbers
				// takes.
				int[] numbers = new int[arrayList.Count];

                for (int i = 0; i < numbers.Length; i++)
				{
                    numbers[i] = (int)arrayList[i];
				}

				paramWordMLParser.subListOn.setBullet(bullet.ToString());
				paramWordMLParser.subListOn.setNumbers(numbers);
			}
		}

		internal class MainDocumentControl : WordMLControl
		{
			internal MainDocumentControl() : base(null)
			{
			}

            internal override void startElement(WordMLParser paramWordMLParser, String paramString, net.obteren.format.OfficeMLParserBase.OfficeMLAttributes paramOfficeMLAttributes)
			{
				// The base handler runs first, and then beginDocument runs before the body and
				// footnotes are read from doc.
				base.startElement(paramWordMLParser, paramString, paramOfficeMLAttributes);
				paramWordMLParser.beginDocument();
				paramWordMLParser.setProcessControl(word12DocumentMap);
                // Top-level body content is written into the document body, and footnotes are
                // written into the header section's footnote collection.
                paramWordMLParser.getCurParaStatus().bodyOn = paramWordMLParser.doc.getBody();
				paramWordMLParser.currentFootnotes = paramWordMLParser.doc.getHeader().getSection().getFootnotes();
			}
		}

		internal partial class MarkPair
		{
            public int id;

            /// <summary>The bookmark start whose end is still to come.</summary>
            public net.obteren.document.element.ElementMark mark;
		}
    }
}
