/*
 * Handles the end of an alternate-content fallback, font-table entries, complex and simple fields,
 * and form-field data while a WordprocessingML part is read; each control reacts to one element's
 * start or end. Field controls share FieldStatus: a begin character or simple field pushes the
 * current field and paragraph status, starts a fresh instruction buffer and body, and sets the
 * mode, and readField consumes that state at the field's end. Font entries go through the shared
 * fontOn reference, which each w:font sets, its family child changes and its end clears.
 * IOExceptions become TemplateParseExceptions carrying the element stack path and element count.
 */
namespace net.obteren.format.wordml
{
	public partial class WordMLParser
	{
		internal partial class FallbackControl : WordMLParser.WordMLControl
		{
			/// <summary>
			/// Completes the captured fallback XML and stores it on the fallback, then re-reads
			/// that XML to collect relationship ids: hyperlink ids go to the choice, and drawing
			/// image ids, with their image index, go to the fallback.
			/// </summary>
			internal override void endElement(WordMLParser parser, string qName)
			{
				try
				{
					net.obteren.document.element.word.ElementFallback elementFallback = parser.alternateContentOn.getFallback();
					net.obteren.document.element.word.ElementChoice choice = parser.alternateContentOn.getChoice();
					// The paragraph state startElement pushed for a fallback read in place of the
					// choice is popped.
					if (!choice.isRecognizedChoice())
						WordMLParser.restoreParaStatus(parser);
					if (!choice.isRecognizedChoice())
					{
						parser.warnUnrecognizedChoice();
					}
					// The same completed string is both stored and parsed below, so both see
					// identical markup.
					string xml = parser.reader.completeFragment();
					elementFallback.setXml(xml);
					net.obteren.env.xml.TinyDocument tinyDocument = net.obteren.env.xml.TinyDocument.load(new java.io.ByteArrayInputStream(java.lang.String.instancehelper_getBytes(xml, "UTF8")));
					// The XPath searches the whole fragment, so hyperlinks nested at any depth
					// inside the fallback are found.
					java.util.Iterator iterator = tinyDocument.selectNodes("w", "http://schemas.openxmlformats.org/wordprocessingml/2006/main", "//w:hyperlink").iterator();
					while (iterator.hasNext())
					{
						net.obteren.env.xml.TinyElement tinyElement = (net.obteren.env.xml.TinyElement)iterator.next();
						string id = tinyElement.getAttribute("id", "http://schemas.openxmlformats.org/officeDocument/2006/relationships");
						// A hyperlink with no r:id, or an empty one, has no relationship to
						// resolve and is skipped.
						if (id == null)
							continue;
						if (java.lang.String.instancehelper_length(id) == 0)
							continue;
						Relationship relationship = parser.docxFile.getPartRelationship(id);
						string target = relationship.getTarget();
						// A relationship without a target is not recorded, so the choice only
						// holds ids that resolve to a target.
						if (target == null)
							continue;
						choice.addId(id, new net.obteren.document.element.word.ElementChoice.Relationship(relationship.getType(), target));
					}
					java.util.Iterator imageIterator = parser.parseDrawings(xml).iterator();
					while (imageIterator.hasNext())
					{
						net.obteren.document.element.drawing.ElementDrawing.DrawingImage drawingImage = (net.obteren.document.element.drawing.ElementDrawing.DrawingImage)imageIterator.next();
						Relationship imageRelationship = parser.docxFile.getPartRelationship(drawingImage.get_rId());
						elementFallback.addId(drawingImage.get_rId(), new net.obteren.document.element.word.ElementChoice.Relationship(imageRelationship.getType(), imageRelationship.getTarget(), drawingImage.getImageIndex()));
					}
				}
				catch (java.io.IOException ioe)
				{
					// Any read failure is rethrown with the stack path and element count of the
					// element being read.
					throw new TemplateParseException(ioe, TemplateParseException.TYPE_PARSE_ERROR, parser.getStackPath(), parser.numElements);
				}
			}
		}

		internal class familyControl : WordMLParser.WordMLControl
		{
			internal override void startElement(WordMLParser parser, string qName, OfficeMLParserBase.OfficeMLAttributes officeAtts)
			{
				// The value is lowercased first, so "Swiss" and "SWISS" both reach the "swiss"
				// case and set family 4.
				string text = java.lang.String.instancehelper_toLowerCase(officeAtts.getValue("w:val"));
				switch (text)
				{
					// "decorative" and "decor" share code 2, as "nil" and "tech" share 7; any name
					// not listed trips the assertion.
					case "decorative":
					case "decor":
						// fontOn is the font that fontControl added for the enclosing w:font.
						parser.fontOn.setFamily(2);
						break;
					case "modern":
						parser.fontOn.setFamily(3);
						break;
					case "roman":
						parser.fontOn.setFamily(6);
						break;
					case "script":
						parser.fontOn.setFamily(5);
						break;
					case "swiss":
						parser.fontOn.setFamily(4);
						break;
					case "nil":
					case "tech":
						parser.fontOn.setFamily(7);
						break;
					case "auto":
						parser.fontOn.setFamily(8);
						break;
					default:
						net.obteren.util.AssertException._assert(false);
						break;
				}
			}
		}

		/// <summary>
		/// Captures the whole w:ffData element as raw XML: the fragment starts at its start tag and
		/// is completed at its end tag, giving the string that an end field character passes to
		/// readField.
		/// </summary>
		internal class ffDataControl : WordMLParser.WordMLControl
		{
			internal override void startElement(WordMLParser parser, string qName, OfficeMLParserBase.OfficeMLAttributes atts)
			{
				try
				{
					parser.reader.startFragment();
				}
				catch (java.io.IOException iOException)
				{
					throw new TemplateParseException(iOException, TemplateParseException.TYPE_PARSE_ERROR, parser.getStackPath(), parser.numElements);
				}
			}

			internal override void endElement(WordMLParser parser, string qName)
			{
				try
				{
					// The captured string replaces any earlier ffData on the current field status.
					parser.fieldStatus.ffData = parser.reader.completeFragment();
				}
				catch (java.io.IOException iOException)
				{
					throw new TemplateParseException(iOException, TemplateParseException.TYPE_PARSE_ERROR, parser.getStackPath(), parser.numElements);
				}
			}
		}

		internal partial class FieldStatus : java.lang.Object
		{
			/// <summary>
			/// Mode values: 0 no field, 1 a simple field, 2 between the begin and separate
			/// characters, 3 after separate; the field controls set these as literal numbers.
			/// </summary>
			private const int MODE_FIELD_NONE = 0;

			private const int MODE_FIELD_SIMPLE = 1;

			private const int MODE_FIELD_CHAR_BEGIN = 2;

			private const int MODE_FIELD_CHAR_SEPARATE = 3;

			internal int mode;

			/// <summary>
			/// A complex field starts this buffer empty; a simple field starts it from w:instr.
			/// </summary>
			internal java.lang.StringBuffer fieldInstr;

			/// <summary>The run properties of the field (those of the run holding its begin character).</summary>
			internal net.obteren.document.element.ElementChar fieldCharFormatting;

			/// <returns> the instruction text of the field read so far. </returns>
			internal static java.lang.StringBuffer getFieldInstr(FieldStatus s) { return s.fieldInstr; }
			/// <returns> the run properties of the field. </returns>
			internal static net.obteren.document.element.ElementChar getFieldCharFormatting(FieldStatus s) { return s.fieldCharFormatting; }
			internal static net.obteren.document.LangProperty setLang(FieldStatus s, net.obteren.document.LangProperty v) { s.lang = v; return v; }

			/// <summary>
			/// Raw w:ffData XML set by ffDataControl; null until then.
			/// </summary>
			internal string ffData;

			/// <summary>
			/// Passed to readField at the end character; the copy constructor does not carry it
			/// over.
			/// </summary>
			internal net.obteren.document.LangProperty lang;

			/// <summary>
			/// Copies references, so the copy and the source share the same instruction buffer and
			/// formatting object, while lang stays null.
			/// </summary>
			internal FieldStatus(WordMLParser.FieldStatus src)
			{
				this.mode = src.mode;
				this.fieldInstr = src.fieldInstr;
				this.fieldCharFormatting = src.fieldCharFormatting;
				this.ffData = src.ffData;
			}

			internal FieldStatus()
			{
				this.mode = 0;
			}
		}

		internal class fillRectControl : WordMLParser.WordMLControl
		{
			internal override void startElement(WordMLParser parser, string qName, OfficeMLParserBase.OfficeMLAttributes atts)
			{
				net.obteren.env.TRAP.trap(atts.getCount() > 0);
				// The stretch is built from the element's attributes together with the top block's
				// current block and set on that block's picture.
				parser.getTopBlock().pictOn.setStretch(new net.obteren.document.element.ElementPict.ElementStretch(WordMLParser.stretchFromAtts(parser.getTopBlock().blockOn, atts)));
			}
		}

		internal class fitTextControl : WordMLParser.WordMLControl
		{
			internal override void startElement(WordMLParser parser, string qName, OfficeMLParserBase.OfficeMLAttributes atts)
			{
				net.obteren.env.TRAP.trap();
				string id = atts.getValue("w:id");
				string val = atts.getValue("w:val");
				// A missing w:val gives 0; a non-numeric value makes parseInt throw
				// NumberFormatException.
				parser.getCurParaStatus().charFormatting.fitText = new net.obteren.document.element.word.FitTextProperty(id, val != null ? java.lang.Integer.parseInt(val) : 0);
			}
		}

		internal class fldCharControl : WordMLParser.WordMLControl
		{
			internal override void startElement(WordMLParser parser, string qName, OfficeMLParserBase.OfficeMLAttributes atts)
			{
				string value = atts.getValue("w:fldCharType");
				if (java.lang.String.instancehelper_equals(value, "begin"))
				{
					// The outer field and paragraph status are pushed before anything is reset, so
					// the assignments below start this field fresh.
					parser.pushFieldStatus(parser.fieldStatus);
					parser.pushParaStatus(parser.getCurParaStatus());
					parser.getCurParaStatus().fieldStatus = parser.fieldStatus;
					parser.fieldStatus.fieldInstr = new java.lang.StringBuffer();
					// A new body collects the runs read while the field is open, apart from the
					// paragraph's own body.
					parser.getCurParaStatus().bodyOn = new net.obteren.document.ListBody();
					parser.fieldStatus.mode = 2;
					parser.fieldStatus.fieldCharFormatting = new net.obteren.document.element.ElementChar();
				}
				else if (java.lang.String.instancehelper_equals(value, "separate"))
				{
					net.obteren.util.AssertException._assert(parser.fieldStatus.mode == 2);
					// Clearing at separate drops what was collected during the instruction part,
					// so the body then holds only the field result.
					parser.getCurParaStatus().bodyOn.clear();
					parser.fieldStatus.mode = 3;
				}
				else if (java.lang.String.instancehelper_equals(value, "end"))
				{
					net.obteren.util.AssertException._assert(parser.fieldStatus.mode == 2 || parser.fieldStatus.mode == 3);
					// End is accepted from mode 2 or 3, so a field without a separate character is
					// read too; false here and true in fldSimpleControl tell the two field forms
					// apart.
					parser.readField(false, parser.fieldStatus.fieldCharFormatting, parser.fieldStatus.lang, parser.fieldStatus.ffData);
				}
				else
				{
					net.obteren.util.AssertException._assert(false);
				}
				// Every fldCharType that passes its assertion leaves curControl on fldCharMap.
				parser.curControl = fldCharMap;
			}
		}

		internal class fldSimpleControl : WordMLParser.WordMLControl
		{
			internal override void startElement(WordMLParser parser, string qName, OfficeMLParserBase.OfficeMLAttributes atts)
			{
				parser.pushFieldStatus(parser.fieldStatus);
				parser.pushParaStatus(parser.getCurParaStatus());
				parser.getCurParaStatus().fieldStatus = parser.fieldStatus;
				// The whole instruction comes from the w:instr attribute, so there is no separate
				// step to collect.
				parser.fieldStatus.fieldInstr = new java.lang.StringBuffer(atts.getValue("w:instr"));
				parser.getCurParaStatus().bodyOn = new net.obteren.document.ListBody();
				parser.fieldStatus.mode = 1;
				parser.curControl = fldSimpleMap;
			}

			internal override void endElement(WordMLParser parser, string qName)
			{
				// The field is read with the paragraph's current character formatting and with no
				// language or form data.
				parser.readField(true, parser.getCurParaStatus().charFormatting, null, null);
			}
		}

		internal class fontControl : WordMLParser.WordMLControl
		{
			internal override void startElement(WordMLParser parser, string qName, OfficeMLParserBase.OfficeMLAttributes atts)
			{
				net.obteren.document.FontAttributes fa = new net.obteren.document.FontAttributes();
				fa.setName(atts.getValue("w:name"));
				// The font returned by addImportFont, not fa, becomes fontOn, so family changes
				// reach the font the header holds.
				parser.fontOn = parser.doc.getHeader().addImportFont(fa);
				parser.curControl = fontMap;
			}

			internal override void endElement(WordMLParser parser, string qName)
			{
				// fontOn is cleared at the end of each font entry so family settings cannot reach
				// a font outside w:font.
				parser.fontOn = null;
			}
		}

		internal class FontTableControl : WordMLParser.WordMLControl
		{
			internal override void startElement(WordMLParser parser, string qName, OfficeMLParserBase.OfficeMLAttributes atts)
			{
				base.startElement(parser, qName, atts);
				// Entries of the table are then dispatched through fontsMap.
				parser.curControl = fontsMap;
			}
		}

		/// <summary>
		/// A footer is read exactly like a header; no behavior is overridden.
		/// </summary>
		internal class FooterControl : WordMLParser.HeaderControl
		{
		}
	}
}
