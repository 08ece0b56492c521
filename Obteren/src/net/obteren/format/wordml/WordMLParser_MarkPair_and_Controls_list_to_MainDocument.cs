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
				paramWordMLParser.setProcessControl(listMap);
				// Each w:ilfo number is mapped to the index the header assigned, so later
				// references in the WordML numbering can be resolved.
				paramWordMLParser.listIndexOn = new ParaListIndex();
				int num = java.lang.Integer.parseInt(paramOfficeMLAttributes.getValue("w:ilfo"));
				paramWordMLParser.listIndexOn.setIndex(num);
				int index = paramWordMLParser.doc.getHeader().addImportListIndex(paramWordMLParser.listIndexOn, false);
				WordMLParser.getListIlfoMap(paramWordMLParser).put(java.lang.Integer.valueOf(num), java.lang.Integer.valueOf(index));
			}

            internal override void endElement(WordMLParser paramWordMLParser, String paramString)
			{
				// Cleared so that nothing after the list element writes into it.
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
                // The new list is created against the document header that it is then added to.
                paramWordMLParser.listOn = new ParaList(paramWordMLParser.doc.getHeader());
				int num = java.lang.Integer.parseInt(paramOfficeMLAttributes.getValue("w:listDefId"));
				paramWordMLParser.listOn.setId(num);
				int index = paramWordMLParser.doc.getHeader().addImportList(paramWordMLParser.listOn, false);
                WordMLParser.getListIdMap(paramWordMLParser).put(java.lang.Integer.valueOf(num), java.lang.Integer.valueOf(index)); //could be a conflict but we don't care we store the wordml number and when we need to match it we use that
				// Re-reads the list from the header by its returned index, so child elements write
				// into whatever the header holds at that slot. That need not be the object created
				// above.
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
				// Closing the list properties hands off to the parser, which finishes whatever
				// they set.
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
					// Captures the element's raw XML. completeFragment returns it, and it is
					// stored verbatim on the current section.
					paramWordMLParser.reader.startFragment();
				}
				catch (java.io.IOException ioexception)
				{
					// I/O failures are rethrown with the element path and line number to locate
					// the fault in the template.
					throw new TemplateParseException(ioexception, 2, paramWordMLParser.getStackPath(), paramWordMLParser.numElements);
				}
			}

            internal override void endElement(WordMLParser paramWordMLParser, String paramString)
			{
				try
				{
					String text1 = paramWordMLParser.reader.completeFragment();
					paramWordMLParser.currentSection.getLnNumType().setValue(text1);
				}
				catch (java.io.IOException ioexception)
				{
					throw new TemplateParseException(ioexception, 2, paramWordMLParser.getStackPath(), paramWordMLParser.numElements);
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
				// The line-to operation is appended before its children are handled, so they apply
				// to the path's last operation.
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
				String text1 = paramOfficeMLAttributes.getValue("w:name");
				// w:locked and w:semiHidden stay null when absent, keeping "not given" distinct
				// from false. The other three attributes are stored as raw strings.
				java.lang.Boolean flag1 = null;
				String text2 = paramOfficeMLAttributes.getValue("w:locked");
				if (text2 != null)
				{
					flag1 = java.lang.Boolean.valueOf(isOnValue(text2));
				}
				java.lang.Boolean flag2 = null;
				String text3 = paramOfficeMLAttributes.getValue("w:semiHidden");
				if (text3 != null)
				{
					flag2 = java.lang.Boolean.valueOf(isOnValue(text3));
				}
				String text4 = paramOfficeMLAttributes.getValue("w:uiPriority");
				String text5 = paramOfficeMLAttributes.getValue("w:unhideWhenUsed");
				String text6 = paramOfficeMLAttributes.getValue("w:qFormat");
				LsdException lsdException = new LsdException();
				lsdException.setName(text1);
				lsdException.setLocked(flag1);
                lsdException.setSemiHidden(flag2);
				lsdException.setUiPriority(text4);
				lsdException.setUnhideWhenUsed(text5);
				lsdException.setqFormat(text6);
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
				// Integer.parseInt throws NumberFormatException when w:ilvl is absent or not
				// numeric.
				int num = java.lang.Integer.parseInt(paramOfficeMLAttributes.getValue("w:ilvl"));
				paramWordMLParser.setCurrentLevel(num);
				paramWordMLParser.setProcessControl(lvlMap);
				// subListOn must already be set when a level starts. The number format is
				// reset here before any child element may replace it.
				paramWordMLParser.subListOn.numFmt = new NumberFormatProperty(2);
                paramWordMLParser.getCurParaStatus().setChars(paramWordMLParser.subListOn.getChar());
				// Runs inside a level go to a scratch paragraph instead of the body.
				paramWordMLParser.getCurParaStatus().paraOn = new ElementPara();
				// Pushes a property frame that endElement pops. The two must stay paired or the
				// property stack drifts.
				paramWordMLParser.getCurParaStatus().borderStack.addFirst(paramWordMLParser.getCurParaStatus().paraOn.getProps());
			}

            internal override void endElement(WordMLParser paramWordMLParser, String paramString)
			{
				// The level's paragraph properties are copied before the frame is removed, because
				// removing it first would lose what the children set.
				paramWordMLParser.subListOn.getParaProps().assign(paramWordMLParser.getCurParaStatus().paraOn.getProps());
				paramWordMLParser.subListOn = null;
				paramWordMLParser.getCurParaStatus().paraOn = null;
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
                String text1 = paramOfficeMLAttributes.getValue("w:ilvl");
                // Stays the active override level until the element ends. -1 means no override is
                // open.
                paramWordMLParser.listOverideOn = java.lang.Integer.parseInt(text1);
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
				String text1 = paramOfficeMLAttributes.getValue("w:val");
				// Records the style name against the level now being read.
				paramWordMLParser.listStyle.put(text1, paramWordMLParser.subListOn);
			}
		}

		internal class lvlRestartControl : WordMLControl
		{
			internal lvlRestartControl() : base(null)
			{
			}

            internal override void startElement(WordMLParser paramWordMLParser, String paramString, net.obteren.format.OfficeMLParserBase.OfficeMLAttributes paramOfficeMLAttributes)
			{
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

				// A missing w:val yields an empty bullet and an empty numbers array.
				if (text == null)
				{
					text = "";
				}

				var stringBuilder1 = new StringBuilder();
				var arrayList = new ArrayList();

				// A '%' that is the last character is kept literally. Otherwise '%' and the next
				// character are consumed together.
				for (int index1 = 0; index1 < text.Length; index1++)
				{
                    if ((text[index1] != '%') || (index1 == text.Length - 1))
					{
						stringBuilder1.Append(text[index1]);
					}
					else
					{
						index1++;
                        int num1 = text[index1];

						if (!char.IsDigit((char)num1))
						{
							// A non-digit after '%' is kept as both characters, so "%%" stays
							// "%%".
							stringBuilder1.Append('%').Append((char)num1);
						}
						else
						{
							// Subtracting 49 (the code of '1') maps the placeholder digit to a
							// zero-based level: '%1' is level 0, '%2' is level 1.
							int num3 = num1 - 49;

							// Grows the list with -1 up to the referenced level, so levels with no
							// placeholder keep -1. "%3." alone gives positions [-1, -1, 0].
							while (true)
							{
								if (arrayList.Count > num3)
								{
									break;
								}

								arrayList.Add(-1);
							}

							// Records where the level's digit sits in the output string. For
							// "%1.%2." the bullet becomes "1.2." and the numbers become [0, 2].
							arrayList[num3] = stringBuilder1.Length;
							stringBuilder1.Append((char)num1);
						}
					}
				}

				int[] array1 = new int[arrayList.Count];

                for (int index1 = 0; index1 < array1.Length; index1++)
				{
                    array1[index1] = (int)arrayList[index1];
				}

				paramWordMLParser.subListOn.setBullet(stringBuilder1.ToString());
				paramWordMLParser.subListOn.setNumbers(array1);
			}
		}

		internal class MainDocumentControl : WordMLControl
		{
			internal MainDocumentControl() : base(null)
			{
			}

            internal override void startElement(WordMLParser paramWordMLParser, String paramString, net.obteren.format.OfficeMLParserBase.OfficeMLAttributes paramOfficeMLAttributes)
			{
				// The base handling runs first, then the document begins, and only then are body
				// children accepted.
				base.startElement(paramWordMLParser, paramString, paramOfficeMLAttributes);
				paramWordMLParser.beginDocument();
				paramWordMLParser.setProcessControl(word12DocumentMap);
                // Paragraphs from here on are added straight to the document body.
                paramWordMLParser.getCurParaStatus().bodyOn = paramWordMLParser.doc.getBody();
				// Footnotes are taken from the header's section.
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
