/*
 * Handles WordML elements through a set of controls that the parser calls on an element's start or
 * end. Each control changes the parser's shared state. Character toggles such as double strike and
 * emboss write to the current character properties in the paragraph status. The extent controls
 * convert EMU sizes to twips and store them on the open block item or element block. The embed
 * controls load fonts embedded in the package and register them in the document header. The
 * drawing end handler attaches the finished item and then pops the block stack, and the fallback
 * and extension-list controls open fragments that capture nested XML.
 */
using com.itextpdf.text.pdf;
using java.io;
using java.lang;
using net.obteren.document;
using net.obteren.document.element;
using net.obteren.document.element.drawing;
using net.obteren.document.element.word;
using net.obteren.env;
using net.obteren.format;
using net.obteren.tags;
using net.obteren.util;

namespace net.obteren.format.wordml
{
	public partial class WordMLParser
	{
		internal partial class drawingControl : net.obteren.format.wordml.WordMLParser.WordMLControl
		{
			/// <summary>
			/// Closes the current block item by taking the first kind that matches: a chart goes to
			/// endChart, a drawing goes to endDrawing, and a shape or picture is added to the body
			/// of the current paragraph status. An IOException or TagException from either stage is
			/// rethrown as a TemplateParseException that carries the stack path and line number.
			/// </summary>
			internal override void endElement(WordMLParser wordMLParser, string text)
			{
				BlockItem blockItem;
				try
				{
					blockItem = WordMLParser.getBlockItem(wordMLParser);
					// With no block item there is nothing to close, so the method returns without
					// popping the block stack.
					if (blockItem == null)
					{
						TRAP.trap();
						return;
					}
				}
				catch (IOException ex)
				{
					string stackPath = wordMLParser.getStackPath();
					int paraAt = WordMLParser.getLineNumber(wordMLParser);
					throw new TemplateParseException(ex, TemplateParseException.TYPE_PARSE_ERROR, stackPath, paraAt);
				}
				catch (TagException ex)
				{
					string stackPath = wordMLParser.getStackPath();
					int paraAt = WordMLParser.getLineNumber(wordMLParser);
					throw new TemplateParseException(ex, TemplateParseException.TYPE_PARSE_ERROR, stackPath, paraAt);
				}
				try
				{
					if (blockItem.isChart())
					{
						this.endChart(wordMLParser, blockItem.chartOn);
					}
					else
					{
						if (blockItem.isDrawing())
						{
							this.endDrawing(wordMLParser, blockItem.drawingOn);
						}
						else
						{
							if (blockItem.shapeOn != null)
							{
								// The shape and picture branches close the parser's fragment
								// themselves before adding the item to the body; the chart and
								// drawing branches do not call closeFragment here.
								WordMLParser.getFragment(wordMLParser).closeFragment();
								WordMLParser.ParaStatus.getBodyOn(WordMLParser.getParaStatus(wordMLParser)).add(blockItem.shapeOn);
							}
							else
							{
								WordMLParser.getFragment(wordMLParser).closeFragment();
								// A picture that fails isLegit is dropped. Its fragment is still
								// closed and the block is still popped.
								if (blockItem.pictOn.isLegit())
								{
									WordMLParser.ParaStatus.getBodyOn(WordMLParser.getParaStatus(wordMLParser)).add(blockItem.pictOn);
								}
							}
						}
					}
					// The pop is reached for every kind of block item, but it is skipped if
					// closing the item threw, because that exception is converted and rethrown.
					WordMLParser.popBlock(wordMLParser);
				}
				catch (IOException ex)
				{
					string stackPath = wordMLParser.getStackPath();
					int paraAt = WordMLParser.getLineNumber(wordMLParser);
					throw new TemplateParseException(ex, TemplateParseException.TYPE_PARSE_ERROR, stackPath, paraAt);
				}
				catch (TagException ex)
				{
					string stackPath = wordMLParser.getStackPath();
					int paraAt = WordMLParser.getLineNumber(wordMLParser);
					throw new TemplateParseException(ex, TemplateParseException.TYPE_PARSE_ERROR, stackPath, paraAt);
				}
			}
		}

		/// <summary>
		/// Applies the double strike-through toggle to the current character properties, using
		/// strike-through value 2 to mean double.
		/// </summary>
		internal class dstrikeControl : net.obteren.format.wordml.WordMLParser.WordMLControl
		{
			internal dstrikeControl(SyntheticAccess marker) : this()
			{
			}

			private dstrikeControl() : base(null)
			{
			}

			internal override void startElement(WordMLParser wordMLParser, string text, OfficeMLParserBase.OfficeMLAttributes officeMLAttributes)
			{
				string value = officeMLAttributes.getValue("w:val");
				// A missing w:val counts as on. Only "off", "0" or "false" turns it off.
				bool turnedOff = value != null && (value.Equals("off") || value.Equals("0") || value.Equals("false"));
				if (!turnedOff)
				{
					WordMLParser.ParaStatus.getCharOn(WordMLParser.getParaStatus(wordMLParser)).setStrikeThrough(Integer.valueOf(2));
				}
				else
				{
					// Turning double strike off resets the value only when it is currently 2. For
					// example, a value of 2 with w:val "false" becomes 0, but any other
					// strike-through set earlier is left unchanged.
					if (WordMLParser.ParaStatus.getCharOn(WordMLParser.getParaStatus(wordMLParser)).getStrikeThrough() != null && WordMLParser.ParaStatus.getCharOn(WordMLParser.getParaStatus(wordMLParser)).getStrikeThrough().intValue() == 2)
					{
						WordMLParser.ParaStatus.getCharOn(WordMLParser.getParaStatus(wordMLParser)).setStrikeThrough(Integer.valueOf(0));
					}
				}
			}
		}

		/// <summary>
		/// Reads l, t, r and b, converts each from EMU to twips, and stores them as an EdgeProperty
		/// on the open block item's blockOn. A block item must be open when this element starts.
		/// </summary>
		internal class effectExtentControl : net.obteren.format.wordml.WordMLParser.WordMLControl
		{
			internal effectExtentControl(SyntheticAccess marker) : this()
			{
			}

			private effectExtentControl() : base(null)
			{
			}

			internal override void startElement(WordMLParser wordMLParser, string text, OfficeMLParserBase.OfficeMLAttributes officeMLAttributes)
			{
				WordMLParser.getBlockItem(wordMLParser).blockOn.setEffectExtent(new EdgeProperty(Integer.valueOf(Convert.emuToTwips(officeMLAttributes.getValue("l"))), Integer.valueOf(Convert.emuToTwips(officeMLAttributes.getValue("t"))), Integer.valueOf(Convert.emuToTwips(officeMLAttributes.getValue("r"))), Integer.valueOf(Convert.emuToTwips(officeMLAttributes.getValue("b")))));
			}
		}

		/// <summary>
		/// Marks the current font as having an embedded bold face, registered under style number 1.
		/// </summary>
		internal class embedBoldControl : net.obteren.format.wordml.WordMLParser.embedRegularControl
		{
			internal embedBoldControl(SyntheticAccess marker) : this()
			{
			}

			private embedBoldControl() : base(null)
			{
			}

			protected internal override void setFontEmbedded(WordMLParser parser, EmbeddedFont font)
			{
				WordMLParser.getFontOn(parser).setBoldEmbedded(true);
				WordMLParser.getFontOn(parser).setBoldEmbeddedDetails(font);
			}

			protected internal override int getFontStyle()
			{
				return 1;
			}
		}

		/// <summary>
		/// Marks the current font as having an embedded bold italic face, registered under style
		/// number 3.
		/// </summary>
		internal class embedBoldItalicControl : net.obteren.format.wordml.WordMLParser.embedRegularControl
		{
			internal embedBoldItalicControl(SyntheticAccess marker) : this()
			{
			}

			private embedBoldItalicControl() : base(null)
			{
			}

			protected internal override void setFontEmbedded(WordMLParser parser, EmbeddedFont font)
			{
				WordMLParser.getFontOn(parser).setBoldItalicsEmbedded(true);
				WordMLParser.getFontOn(parser).setBoldItalicsEmbeddedDetails(font);
			}

			protected internal override int getFontStyle()
			{
				return 3;
			}
		}

		/// <summary>
		/// Marks the current font as having an embedded italic face, registered under style number
		/// 2.
		/// </summary>
		internal class embedItalicControl : net.obteren.format.wordml.WordMLParser.embedRegularControl
		{
			internal embedItalicControl(SyntheticAccess marker) : this()
			{
			}

			private embedItalicControl() : base(null)
			{
			}

			protected internal override void setFontEmbedded(WordMLParser parser, EmbeddedFont font)
			{
				WordMLParser.getFontOn(parser).setItalicsEmbedded(true);
				WordMLParser.getFontOn(parser).setItalicsEmbeddedDetails(font);
			}

			protected internal override int getFontStyle()
			{
				return 2;
			}
		}

		/// <summary>
		/// Base for the embed controls: startElement loads and registers the font. The subclasses
		/// change only the style number and which embedded setters are called on the current font.
		/// </summary>
		internal class embedRegularControl : net.obteren.format.wordml.WordMLParser.WordMLControl
		{
			internal embedRegularControl(SyntheticAccess marker) : this()
			{
			}

			private embedRegularControl() : base(null)
			{
			}

			/// <summary>
			/// The style number becomes the suffix of the header key. With regular 0, bold 1,
			/// italic 2 and bold italic 3, a font named Serif registers its bold face as "Serif:1".
			/// </summary>
			protected internal virtual int getFontStyle()
			{
				return 0;
			}

			protected internal virtual void setFontEmbedded(WordMLParser parser, EmbeddedFont font)
			{
				WordMLParser.getFontOn(parser).setRegularEmbedded(true);
				WordMLParser.getFontOn(parser).setRegularEmbeddedDetails(font);
			}

			internal override void startElement(WordMLParser wordMLParser, string text, OfficeMLParserBase.OfficeMLAttributes officeMLAttributes)
			{
				string value = officeMLAttributes.getValue("r:id");
				string fontKey = officeMLAttributes.getValue("w:fontKey");
				// Nothing happens unless embedded-font parsing is on. The font is looked up by its
				// r:id relationship and given its w:fontKey before its bytes are read.
				if (WordMLParser.isParseEmbeddedFonts(wordMLParser))
				{
					EmbeddedFont embedFont = wordMLParser.getEmbedFont(value);
					embedFont.setFontKey(fontKey);
					byte[] data = embedFont.getData();
					// The name comes from the parser's current font. It is used both for the
					// header key and, with ".ttf" added, as the file name passed when building the
					// BaseFont.
					string fontName = WordMLParser.getFontOn(wordMLParser).getName();
					try
					{
						BaseFont fontFromObfuBytes = DeObfuFontUtils.getFontFromObfuBytes(data, fontKey, fontName + ".ttf");
						wordMLParser.doc.getHeader().addEmbedFont(fontName + ":" + this.getFontStyle(), fontFromObfuBytes);
						this.setFontEmbedded(wordMLParser, embedFont);
					}
					catch (System.Exception)
					{
						WordMLParser.getLogger().error(string.Format("Error parsing embedded font [{0}].", new object[]
						{
							fontName
						}));
					}
				}
			}
		}

		internal class embossControl : net.obteren.format.wordml.WordMLParser.WordMLControl
		{
			internal embossControl(SyntheticAccess marker) : this()
			{
			}

			private embossControl() : base(null)
			{
			}

			internal override void startElement(WordMLParser wordMLParser, string text, OfficeMLParserBase.OfficeMLAttributes officeMLAttributes)
			{
				// Unlike dstrike, emboss writes an explicit off value when w:val says off, rather
				// than only clearing an earlier setting.
				string value = officeMLAttributes.getValue("w:val");
				if (value != null)
				{
					// Any w:val other than "off", "0" or "false" turns emboss on.
					bool on = (value.Equals("off") || value.Equals("0") || value.Equals("false")) ? false : true;
					WordMLParser.ParaStatus.getCharOn(WordMLParser.getParaStatus(wordMLParser)).setEmboss(new ToggleProp(on));
				}
				else
				{
					// When w:val is missing, the shared ToggleProp.ON is used instead of a new
					// instance.
					WordMLParser.ParaStatus.getCharOn(WordMLParser.getParaStatus(wordMLParser)).setEmboss(ToggleProp.ON);
				}
			}
		}

		/// <summary>
		/// Sets facing pages in the document header. A bare element means true; otherwise isOnValue
		/// decides.
		/// </summary>
		internal class evenAndOddHeadersControl : net.obteren.format.wordml.WordMLParser.WordMLControl
		{
			internal evenAndOddHeadersControl(SyntheticAccess marker) : this()
			{
			}

			private evenAndOddHeadersControl() : base(null)
			{
			}

			internal override void startElement(WordMLParser wordMLParser, string text, OfficeMLParserBase.OfficeMLAttributes officeMLAttributes)
			{
				string value = officeMLAttributes.getValue("w:val");
				if (value == null)
				{
					wordMLParser.doc.getHeader().setFacingPages(true);
				}
				else
				{
					wordMLParser.doc.getHeader().setFacingPages(WordMLParser.isOnValue(value));
				}
			}
		}

		/// <summary>
		/// Sets the element block's extent from cx and cy only when none is set yet, or the
		/// existing one reports not set. An extent stored earlier is therefore kept.
		/// </summary>
		internal class extControl : net.obteren.format.wordml.WordMLParser.WordMLControl
		{
			internal extControl(SyntheticAccess marker) : this()
			{
			}

			private extControl() : base(null)
			{
			}

			internal override void startElement(WordMLParser wordMLParser, string text, OfficeMLParserBase.OfficeMLAttributes officeMLAttributes)
			{
				ElementBlock elementBlock = WordMLParser.getElementBlockOn(wordMLParser);
				if (elementBlock != null && (elementBlock.getExtent() == null || !elementBlock.getExtent().isSet()))
				{
					// The attribute is parsed to an int before conversion, so a missing or
					// non-numeric cx or cy fails here rather than producing a default.
					int width = Convert.emuToTwips(Integer.valueOf(officeMLAttributes.getValue("cx")).intValue());
					int height = Convert.emuToTwips(Integer.valueOf(officeMLAttributes.getValue("cy")).intValue());
					elementBlock.setExtent(new ExtentProperty(Integer.valueOf(width), Integer.valueOf(height)));
				}
			}
		}

		/// <summary>
		/// Unlike extControl, this control always overwrites the open block item's extent with cx
		/// and cy converted to twips.
		/// </summary>
		internal class extentControl : net.obteren.format.wordml.WordMLParser.WordMLControl
		{
			internal extentControl(SyntheticAccess marker) : this()
			{
			}

			private extentControl() : base(null)
			{
			}

			internal override void startElement(WordMLParser wordMLParser, string text, OfficeMLParserBase.OfficeMLAttributes officeMLAttributes)
			{
				int width = Convert.emuToTwips(officeMLAttributes.getValue("cx"));
				int height = Convert.emuToTwips(officeMLAttributes.getValue("cy"));
				WordMLParser.getBlockItem(wordMLParser).blockOn.setExtent(new ExtentProperty(Integer.valueOf(width), Integer.valueOf(height)));
			}
		}

		/// <summary>
		/// Captures the raw XML of an extension list. Start attaches a new ExtensionList to the
		/// current shape, or to the current group shape when there is no shape, and then opens a
		/// fragment. End stores the completed fragment on that same list.
		/// </summary>
		internal class extLstControl : net.obteren.format.wordml.WordMLParser.WordMLControl
		{
			internal extLstControl(SyntheticAccess marker) : this()
			{
			}

			private extLstControl() : base(null)
			{
			}

			internal override void startElement(WordMLParser wordMLParser, string text, OfficeMLParserBase.OfficeMLAttributes officeMLAttributes)
			{
				// Start and end must choose the same target. The getShape check is repeated in
				// endElement, so its result must not change while the list is open.
				if (WordMLParser.getShape(wordMLParser) != null)
				{
					WordMLParser.getShape(wordMLParser).setExtensionList(new ExtensionList());
				}
				else
				{
					WordMLParser.getGroupShapeOn(wordMLParser).setExtensionList(new ExtensionList());
				}
				this.startFragment(wordMLParser);
			}

			internal override void endElement(WordMLParser wordMLParser, string text)
			{
				if (WordMLParser.getShape(wordMLParser) != null)
				{
					// completeFragment runs before setXml, so the list created in startElement
					// receives the XML gathered since startFragment.
					WordMLParser.getShape(wordMLParser).getExtensionList().setXml(this.completeFragment(wordMLParser));
				}
				else
				{
					WordMLParser.getGroupShapeOn(wordMLParser).getExtensionList().setXml(this.completeFragment(wordMLParser));
				}
			}
		}

		/// <summary>
		/// Runs the base start handling first, then switches the child controls to the
		/// app-properties map so that nested elements of this part are handled by those controls.
		/// </summary>
		internal class ExtendedFilePropertiesControl : net.obteren.format.wordml.WordMLParser.WordMLControl
		{
			internal ExtendedFilePropertiesControl(SyntheticAccess marker) : this()
			{
			}

			private ExtendedFilePropertiesControl() : base(null)
			{
			}

			internal override void startElement(WordMLParser wordMLParser, string text, OfficeMLParserBase.OfficeMLAttributes officeMLAttributes)
			{
				base.startElement(wordMLParser, text, officeMLAttributes);
				WordMLParser.setChildControls(wordMLParser, WordMLParser.getAppPropertiesMap());
			}
		}

		internal partial class FallbackControl : net.obteren.format.wordml.WordMLParser.WordMLControl
		{
			internal FallbackControl(SyntheticAccess marker) : this()
			{
			}

			private FallbackControl() : base(null)
			{
			}

			/// <summary>
			/// Adds a fallback to the current alternate-content element and always starts a
			/// fragment. When the choice was not recognized, the fallback's content is parsed into
			/// the document: the current paragraph status is pushed, its body is pointed at the
			/// fallback's element body, and child controls switch to the run map. When the choice
			/// was recognized, the body and child controls are left as they are. An IOException is
			/// rethrown as a TemplateParseException with the stack path and line number.
			/// </summary>
			internal override void startElement(WordMLParser wordMLParser, string text, OfficeMLParserBase.OfficeMLAttributes officeMLAttributes)
			{
				try
				{
					ElementFallback fallback = WordMLParser.getAlternateContent(wordMLParser).addFallback();
					ElementChoice choice = WordMLParser.getAlternateContent(wordMLParser).getChoice();
					if (!choice.isRecognizedChoice())
					{
						WordMLParser.pushParaStatus(wordMLParser, WordMLParser.getParaStatus(wordMLParser));
						WordMLParser.ParaStatus.setBodyOn(WordMLParser.getParaStatus(wordMLParser), fallback.getElementBody());
						WordMLParser.setChildControls(wordMLParser, WordMLParser.getRMap());
					}
					WordMLParser.getFragment(wordMLParser).startFragment();
				}
				catch (IOException ex)
				{
					string stackPath = wordMLParser.getStackPath();
					int paraAt = WordMLParser.getLineNumber(wordMLParser);
					throw new TemplateParseException(ex, TemplateParseException.TYPE_PARSE_ERROR, stackPath, paraAt);
				}
			}
		}
	}
}
