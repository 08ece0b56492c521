/*
 * Nested WordMLControl subclasses that each handle one WordML element by turning its attributes or
 * text into parser state. The parser calls startElement, endElement or addText on the matching
 * control. Each control writes into a shared target: the current paragraph or character
 * formatting, the border slots, the current block item or picture, the open field, or the document
 * header. The inline and latentStyles controls also swap the child control map, which changes how
 * nested elements are dispatched. The inside-border controls store their border during
 * startElement and then copy every border slot to the border stack in endElement.
 */
using java.lang;
using java.util;
using net.obteren.document.element.drawing;
using net.obteren.document.element.word;
using net.obteren.format;
using net.obteren.util;

namespace net.obteren.format.wordml
{
	public partial class WordMLParser
	{
		/// <summary>
		/// Sets the engrave flag on the current character formatting from an on/off w:val.
		/// </summary>
		internal class imprintControl : WordMLControl
		{
			/// <summary>
			/// Constructors taking a SyntheticAccess marker only delegate to the parameterless one; the marker
			/// is not used.
			/// </summary>
			internal imprintControl(SyntheticAccess marker) : this()
			{
			}

			/// <summary>
			/// Passes null to the WordMLControl base; the SyntheticAccess overload reaches the base
			/// only through this constructor.
			/// </summary>
			imprintControl() : base(null)
			{
			}

			internal override void startElement(WordMLParser parser, string name, OfficeMLParserBase.OfficeMLAttributes attributes)
			{
				string text = attributes.getValue("w:val");
				if (text != null)
				{
					// A missing w:val means on; otherwise only "off", "0" and "false" turn the setting off,
					// so any other value counts as on.
					WordMLParser.ParaStatus.getCharOn(WordMLParser.getParaStatus(parser)).setEngrave(Boolean.valueOf(!"off".Equals(text) && !"0".Equals(text) && !"false".Equals(text)));
				}
				else
				{
					// A bare element with no w:val turns engraving on.
					WordMLParser.ParaStatus.getCharOn(WordMLParser.getParaStatus(parser)).setEngrave(Boolean.valueOf(true));
				}
			}
		}

		/// <summary>
		/// Adds a textbox to the current shape's body and records its place in a linked-textbox
		/// chain.
		/// </summary>
		internal class linkedTxbxControl : WordMLControl
		{
			internal linkedTxbxControl(SyntheticAccess marker) : this()
			{
			}

			internal override void startElement(WordMLParser parser, string name, OfficeMLParserBase.OfficeMLAttributes attributes)
			{
				ElementShape eltShape = WordMLParser.getShape(parser);
				ElementTextbox textbox = new ElementTextbox(eltShape);
				// Both id and seq must be present and must be integers, since Integer.parseInt
				// throws on anything else.
				textbox.setFirstInChainId(Integer.parseInt(attributes.getValue("id")));
				textbox.setSequence(Integer.parseInt(attributes.getValue("seq")));
				// The textbox gets the shape in its constructor and is also added to that shape's
				// body.
				eltShape.getElementBody().add(textbox);
			}

			linkedTxbxControl() : base(null)
			{
			}
		}

		internal partial class listControl : WordMLControl
		{
			listControl() : base(null)
			{
			}
		}

		/// <summary>
		/// Builds the paragraph indent from the w:left, w:right, w:firstLine and w:hanging twip
		/// attributes.
		/// </summary>
		internal class indControl : WordMLControl
		{
			internal indControl(SyntheticAccess marker) : this()
			{
			}

			internal override void startElement(WordMLParser parser, string name, OfficeMLParserBase.OfficeMLAttributes attributes)
			{
				// A null side means the attribute was absent.
				Integer left = null;
				Integer right = null;
				Integer hanging = null;
				Integer firstLine = null;
				string value = attributes.getValue("w:left");
				if (value != null)
				{
					left = Integer.valueOf(value);
				}
				value = attributes.getValue("w:right");
				if (value != null)
				{
					right = Integer.valueOf(value);
				}
				value = attributes.getValue("w:firstLine");
				if (value != null)
				{
					firstLine = Integer.valueOf(value);
				}
				value = attributes.getValue("w:hanging");
				if (value != null)
				{
					hanging = Integer.valueOf(value);
					// Hanging wins over first-line: with w:firstLine="720" w:hanging="360",
					// firstLine ends up null and hanging is 360.
					firstLine = null;
				}
				// A new IndentProperty is built from this element's attributes alone and set on
				// the current paragraph's props.
				WordMLParser.ParaStatus.getParaOn(WordMLParser.getParaStatus(parser)).getProps().setIndent(new net.obteren.document.IndentProperty(left, right, firstLine, hanging));
			}

			indControl() : base(null)
			{
			}
		}

		/// <summary>
		/// Reads the inside-horizontal border and applies the full set of border slots when the
		/// element closes.
		/// </summary>
		internal class insideHControl : WordMLControl
		{
			internal insideHControl(SyntheticAccess marker) : this()
			{
			}

			internal override void startElement(WordMLParser parser, string name, OfficeMLParserBase.OfficeMLAttributes attributes)
			{
				// Only the horizontal slot changes here; the other six slots keep what earlier
				// border elements stored.
				WordMLParser.setBrdrHorizontal(parser, WordMLParser.readBorder(parser, attributes));
			}

			/// <summary>
			/// Runs the base endElement first, then copies all seven slots to the border props at
			/// the head of the border stack.
			/// </summary>
			internal override void endElement(WordMLParser parser, string name)
			{
				base.endElement(parser, name);
				net.obteren.document.IBorderProps iBorderProps = (net.obteren.document.IBorderProps)WordMLParser.ParaStatus.getBorderStack(WordMLParser.getParaStatus(parser)).getFirst();
				iBorderProps.setBorder(WordMLParser.getBrdrLeft(parser), WordMLParser.getBrdrTop(parser), WordMLParser.getBrdrRight(parser), WordMLParser.getBrdrBottom(parser), WordMLParser.getBrdrHorizontal(parser), WordMLParser.getBrdrVertical(parser), WordMLParser.getBrdrBetween(parser));
			}

			insideHControl() : base(null)
			{
			}
		}

		/// <summary>
		/// Same as insideHControl but for the inside-vertical slot.
		/// </summary>
		internal class insideVControl : WordMLControl
		{
			internal insideVControl(SyntheticAccess marker) : this()
			{
			}

			internal override void startElement(WordMLParser parser, string name, OfficeMLParserBase.OfficeMLAttributes attributes)
			{
				WordMLParser.setBrdrVertical(parser, WordMLParser.readBorder(parser, attributes));
			}

			/// <summary>
			/// Same ordering as insideHControl: base endElement first, then all seven slots are
			/// applied to the head of the border stack.
			/// </summary>
			internal override void endElement(WordMLParser parser, string name)
			{
				base.endElement(parser, name);
				net.obteren.document.IBorderProps iBorderProps = (net.obteren.document.IBorderProps)WordMLParser.ParaStatus.getBorderStack(WordMLParser.getParaStatus(parser)).getFirst();
				iBorderProps.setBorder(WordMLParser.getBrdrLeft(parser), WordMLParser.getBrdrTop(parser), WordMLParser.getBrdrRight(parser), WordMLParser.getBrdrBottom(parser), WordMLParser.getBrdrHorizontal(parser), WordMLParser.getBrdrVertical(parser), WordMLParser.getBrdrBetween(parser));
			}

			insideVControl() : base(null)
			{
			}
		}

		/// <summary>
		/// Reads wrap distances for an inline drawing and switches child dispatch to the inline
		/// map.
		/// </summary>
		internal class inlineControl : WordMLControl
		{
			internal inlineControl(SyntheticAccess marker) : this()
			{
			}

			internal override void startElement(WordMLParser parser, string name, OfficeMLParserBase.OfficeMLAttributes attributes)
			{
				string value = attributes.getValue("distL");
				// Each dist attribute is in EMU and is converted to twips; a missing one stays
				// null.
				Integer left = (value == null) ? null : Integer.valueOf(Convert.emuToTwips(value));
				value = attributes.getValue("distR");
				Integer right = (value == null) ? null : Integer.valueOf(Convert.emuToTwips(value));
				value = attributes.getValue("distT");
				Integer top = (value == null) ? null : Integer.valueOf(Convert.emuToTwips(value));
				value = attributes.getValue("distB");
				Integer bottom = (value == null) ? null : Integer.valueOf(Convert.emuToTwips(value));
				// Padding is set only when at least one distance is given, and absent sides are
				// passed as null.
				if (left != null || top != null || right != null || bottom != null)
				{
					WordMLParser.getBlockItem(parser).blockOn.setPadding(left, top, right, bottom);
				}
				// Nested elements of the inline drawing are looked up in the inline control map
				// from here on.
				WordMLParser.setChildControls(parser, WordMLParser.getInlineMap());
			}

			inlineControl() : base(null)
			{
			}
		}

		/// <summary>
		/// Sets the legal-numbering flag on the sub-list being read; attributes are not consulted.
		/// </summary>
		internal class isLglControl : WordMLControl
		{
			internal isLglControl(SyntheticAccess marker) : this()
			{
			}

			internal override void startElement(WordMLParser parser, string name, OfficeMLParserBase.OfficeMLAttributes attributes)
			{
				WordMLParser.getSubListOn(parser).isLegal().setValue(true);
			}

			isLglControl() : base(null)
			{
			}
		}

		/// <summary>
		/// Sets keep-lines-together on the current paragraph from an on/off w:val.
		/// </summary>
		internal class keepLinesControl : WordMLControl
		{
			internal keepLinesControl(SyntheticAccess marker) : this()
			{
			}

			internal override void startElement(WordMLParser parser, string name, OfficeMLParserBase.OfficeMLAttributes attributes)
			{
				string text = attributes.getValue("w:val");
				// A missing w:val means on.
				if (text == null)
				{
					WordMLParser.ParaStatus.getParaOn(WordMLParser.getParaStatus(parser)).getProps().setKeepTogether(Boolean.valueOf(true));
				}
				else
				{
					// Only "off", "0" and "false" count as false; every other value sets the flag.
					WordMLParser.ParaStatus.getParaOn(WordMLParser.getParaStatus(parser)).getProps().setKeepTogether(Boolean.valueOf(!"off".Equals(text) && !"0".Equals(text) && !"false".Equals(text)));
				}
			}

			keepLinesControl() : base(null)
			{
			}
		}

		/// <summary>
		/// Sets keep-with-next on the current paragraph. The on/off rule is the same as in
		/// keepLinesControl: no value means true, and only "off", "0" and "false" mean false.
		/// </summary>
		internal class keepNextControl : WordMLControl
		{
			internal keepNextControl(SyntheticAccess marker) : this()
			{
			}

			internal override void startElement(WordMLParser parser, string name, OfficeMLParserBase.OfficeMLAttributes attributes)
			{
				string text = attributes.getValue("w:val");
				if (text == null)
				{
					WordMLParser.ParaStatus.getParaOn(WordMLParser.getParaStatus(parser)).getProps().setKeepWithNext(Boolean.valueOf(true));
				}
				else
				{
					WordMLParser.ParaStatus.getParaOn(WordMLParser.getParaStatus(parser)).getProps().setKeepWithNext(Boolean.valueOf(!"off".Equals(text) && !"0".Equals(text) && !"false".Equals(text)));
				}
			}

			keepNextControl() : base(null)
			{
			}
		}

		/// <summary>
		/// Sets character kerning from w:val.
		/// </summary>
		internal class kernControl : WordMLControl
		{
			internal kernControl(SyntheticAccess marker) : this()
			{
			}

			internal override void startElement(WordMLParser parser, string name, OfficeMLParserBase.OfficeMLAttributes attributes)
			{
				string value = attributes.getValue("w:val");
				// An absent or empty w:val leaves kerning untouched; a non-numeric value makes
				// parseInt throw.
				if (value != null && value.Length > 0)
				{
					WordMLParser.ParaStatus.getCharOn(WordMLParser.getParaStatus(parser)).setKern(Integer.valueOf(Integer.parseInt(value)));
				}
			}

			kernControl() : base(null)
			{
			}
		}

		/// <summary>
		/// Sets the character language from the default, bidi and East Asian locale codes.
		/// </summary>
		internal class langControl : WordMLControl
		{
			internal langControl(SyntheticAccess marker) : this()
			{
			}

			internal override void startElement(WordMLParser parser, string name, OfficeMLParserBase.OfficeMLAttributes attributes)
			{
				string value = attributes.getValue("w:val");
				Locale locale = (value == null) ? null : CharsetTranslate.getLocale(value);
				value = attributes.getValue("w:bidi");
				Locale bidiLocale = (value == null) ? null : CharsetTranslate.getLocale(value);
				value = attributes.getValue("w:fareast");
				// w:fareast is read first, and w:eastAsia is used only when w:fareast is absent.
				if (value == null)
				{
					value = attributes.getValue("w:eastAsia");
				}
				Locale eastAsiaLocale = (value == null) ? null : CharsetTranslate.getLocale(value);
				// A new LangProperty is always set, even if all three locales are null.
				WordMLParser.ParaStatus.getCharOn(WordMLParser.getParaStatus(parser)).setLang(new net.obteren.document.LangProperty(locale, bidiLocale, eastAsiaLocale));
			}

			langControl() : base(null)
			{
			}
		}

		/// <summary>
		/// Stores latent-style defaults in the document header and switches child dispatch to the
		/// latent-styles map.
		/// </summary>
		internal class latentStylesControl : WordMLControl
		{
			internal latentStylesControl(SyntheticAccess marker) : this()
			{
			}

			internal override void startElement(WordMLParser parser, string name, OfficeMLParserBase.OfficeMLAttributes attributes)
			{
				string defLockedState = attributes.getValue("w:defLockedState");
				string defUIPriority = attributes.getValue("w:defUIPriority");
				// Only these two defaults are reduced to booleans through isOnValue; the lock
				// state, UI priority and q-format stay raw strings.
				bool defSemiHidden = WordMLParser.isOnValue(attributes.getValue("w:defSemiHidden"));
				bool defUnhideWhenUsed = WordMLParser.isOnValue(attributes.getValue("w:defUnhideWhenUsed"));
				string defQFormat = attributes.getValue("w:defQformat");
				net.obteren.document.LatentStyles latentStyles = new net.obteren.document.LatentStyles();
				latentStyles.setDeflockedState(defLockedState);
				latentStyles.setDefUIPriority(defUIPriority);
				latentStyles.setDefSemiHidden(Boolean.valueOf(defSemiHidden));
				latentStyles.setDefUnhideWhenUsed(Boolean.valueOf(defUnhideWhenUsed));
				latentStyles.setDefQFormat(defQFormat);
				parser.doc.getHeader().setLatentStyles(latentStyles);
				// The latent style exceptions nested in this element are handled by the controls
				// in the latent-styles map.
				WordMLParser.setChildControls(parser, WordMLParser.getLatentStylesMap());
			}

			/// <summary>
			/// Empty override, so the base endElement does not run for this element.
			/// </summary>
			internal override void endElement(WordMLParser parser, string name)
			{
			}

			latentStylesControl() : base(null)
			{
			}
		}

		internal class linkControl : WordMLControl
		{
			internal linkControl(SyntheticAccess marker) : this()
			{
			}

			internal override void startElement(WordMLParser parser, string name, OfficeMLParserBase.OfficeMLAttributes attributes)
			{
				// Copies w:val unchanged to the current style's linked-style name, including null
				// when the attribute is absent.
				WordMLParser.getCurrentStyle(parser).setLinkStyle(attributes.getValue("w:val"));
			}

			linkControl() : base(null)
			{
			}
		}

		internal class lineToControl : WordMLControl
		{
			lineToControl() : base(null)
			{
			}
		}

		internal partial class imagedataControl : WordMLControl
		{
			/// <summary>
			/// Loads the picture named by r:id and applies its title and cropping.
			/// </summary>
			internal override void startElement(WordMLParser parser, string name, OfficeMLParserBase.OfficeMLAttributes attributes)
			{
				string text = attributes.getValue("r:id");
				// Without a relationship id no picture is read; a picture already in progress is
				// marked not legit and the method returns.
				if (text == null || text.Length == 0)
				{
					if (WordMLParser.getBlockItem(parser).pictOn != null)
					{
						WordMLParser.getBlockItem(parser).pictOn.setLegit(false);
					}
					return;
				}
				// readPicture comes first, because the title and crop steps below write to the
				// block item's pictOn.
				WordMLParser.readPicture(parser, text);
				text = attributes.getValue("o:title");
				if (text != null && text.Length > 0)
				{
					WordMLParser.getBlockItem(parser).pictOn.setName(text);
				}
				Integer left = null;
				Integer top = null;
				Integer right = null;
				Integer bottom = null;
				// The crop attributes are read in top, left, right, bottom order, but they are
				// passed as left, top, right, bottom.
				string @value = attributes.getValue("croptop");
				if (@value != null)
				{
					top = Integer.valueOf(WordMLParser.parseCrop(@value));
				}
				@value = attributes.getValue("cropleft");
				if (@value != null)
				{
					left = Integer.valueOf(WordMLParser.parseCrop(@value));
				}
				@value = attributes.getValue("cropright");
				if (@value != null)
				{
					right = Integer.valueOf(WordMLParser.parseCrop(@value));
				}
				@value = attributes.getValue("cropbottom");
				if (@value != null)
				{
					bottom = Integer.valueOf(WordMLParser.parseCrop(@value));
				}
				// A crop is computed only if at least one side is given, and cropToTwips also
				// receives the current block.
				if (left != null || top != null || right != null || bottom != null)
				{
					WordMLParser.getBlockItem(parser).pictOn.crop = WordMLParser.cropToTwips(WordMLParser.getBlockItem(parser).blockOn, left, top, right, bottom);
				}
			}
		}

		/// <summary>
		/// Collects the instruction text of the open field.
		/// </summary>
		internal class instrTextControl : WordMLControl
		{
			internal instrTextControl(SyntheticAccess marker) : this()
			{
			}

			internal override void addText(WordMLParser parser, string name, string text)
			{
				// Each chunk refreshes the field language from the calculated language of the
				// field's character formatting.
				WordMLParser.FieldStatus.setLang(WordMLParser.getFieldStatusOn(parser), WordMLParser.FieldStatus.getFieldCharFormatting(WordMLParser.getFieldStatusOn(parser)).getCalculatedLang());
				// An empty instruction buffer marks the first chunk, so the current character
				// formatting is copied into the field only once per instruction.
				if (WordMLParser.FieldStatus.getFieldInstr(WordMLParser.getFieldStatusOn(parser)).length() == 0)
				{
					WordMLParser.FieldStatus.getFieldCharFormatting(WordMLParser.getFieldStatusOn(parser)).assign(WordMLParser.ParaStatus.getCharOn(WordMLParser.getParaStatus(parser)));
				}
				// Chunks are concatenated, so an instruction split across several instrText runs
				// is rebuilt whole.
				WordMLParser.FieldStatus.getFieldInstr(WordMLParser.getFieldStatusOn(parser)).append(text);
			}

			instrTextControl() : base(null)
			{
			}
		}

		internal class KeywordsControl : WordMLControl
		{
			internal KeywordsControl(SyntheticAccess marker) : this()
			{
			}

			/// <summary>
			/// Appends the text to the header's existing keywords with no separator, so repeated
			/// calls concatenate.
			/// </summary>
			internal override void addText(WordMLParser parser, string name, string text)
			{
				parser.doc.getHeader().setKeywords(new StringBuilder().append(parser.doc.getHeader().getKeywords()).append(text).toString());
			}

			KeywordsControl() : base(null)
			{
			}
		}
	}
}
