/*
 * Handlers for individual WordML and VML elements, each a WordMLControl whose startElement and
 * endElement receive the parser, the element name and its attributes. Most write into the parser's
 * current paragraph status (bodyOn, charOn, paraOn) or its top block (pictOn, textboxOn, blockOn).
 * Colour and fill handlers share the parser's fillables and colorables stacks, and
 * solidFillControl pushes in startElement and pops in endElement. shapeControl sets up geometry,
 * border and background on start and derives picture pixel size and scale on end. spPrControl
 * captures a raw markup fragment between its start and end.
 */
using java.io;
using java.lang;
using net.obteren.document;
using net.obteren.document.element;
using net.obteren.document.element.drawing;
using net.obteren.document.element.word;
using net.obteren.env.image;
using net.obteren.env.xml;
using net.obteren.format;
using net.obteren.tags;
using net.obteren.util;

namespace net.obteren.format.wordml
{
	public partial class WordMLParser
	{
		internal partial class separatorControl : WordMLControl
		{
			internal override void startElement(WordMLParser a, string b, OfficeMLAttributes c)
			{
				// Appends a symbol element with code 3 to the current paragraph body;
				// softHyphenControl below does the same with code 1.
				a.getCurParaStatus().bodyOn.add(new ElementSymbol(3));
			}
		}

		internal class shadeControl : WordMLControl
		{
			internal override void startElement(WordMLParser a, string b, OfficeMLAttributes c)
			{
				// Relies on an enclosing element, such as solidFillControl, having pushed a
				// Colorable; the cast throws if the top item is anything else.
				net.obteren.document.element.drawing.Colorable colorable =
					(net.obteren.document.element.drawing.Colorable)a.colorables.peek();
				// Unlike the other handlers this reads the unprefixed val attribute, and a
				// non-numeric value makes Integer.valueOf throw NumberFormatException.
				string text = c.getValue("val");
				colorable.getColor().setShade(Integer.valueOf(text).intValue());
			}
		}

		internal class shadowControl : WordMLControl
		{
			internal override void startElement(WordMLParser a, string b, OfficeMLAttributes c)
			{
				string value = c.getValue("w:val");
				// Any value other than off, 0 or false turns shadow on; with no value, shadow is on.
				if (value != null)
					a.getCurParaStatus().charOn.setShadow(new ToggleProp(value != "off" && value != "0" && value != "false"));
				else
					a.getCurParaStatus().charOn.setShadow(ToggleProp.ON);
			}
		}

		internal class shapeControl : WordMLControl
		{
			internal override void startElement(WordMLParser a, string b, OfficeMLAttributes c)
			{
				// Child elements are routed through shapeMap from here on.
				a.setProcessControl(shapeMap);
				string text = c.getValue("alt");
				// pictOn is read here before the type check, so the top block must already hold a
				// picture when a shape starts.
				if (text != null && text.Length > 0 &&
				    (text.StartsWith("<wr:", System.StringComparison.Ordinal) ||
				     text.StartsWith("</wr:", System.StringComparison.Ordinal)) && !a.isIgnoreTags())
				{
					try
					{
						BaseTag baseTag = BaseTag.factory(text, 0, true);
						baseTag.reduceToObjectAttributes();
						a.getTopBlock().pictOn.setTag(baseTag);
					}
					catch (TagException)
					{
						// alt text that is not a valid tag leaves the picture untagged
					}
				}
				// Border defaults are width 0, style code 1 and no colour; the textbox type raises
				// them to 20 and black, stroked="f" changes the code to 26, and strokecolor or
				// strokeweight override colour and width.
				int borderWidth = 0;
				int horz = 1;
				RgbProperty rgbProperty = null;
				string value = c.getValue("type");
				if (value != null)
				{
					if (value == "#_x0000_t75")
						a.getTopBlock().pictOn.setLegit(true);
					else if (value == "#_x0000_t202")
					{
						// The textbox wraps the current picture and replaces it as blockOn, and
						// pictOn is cleared, so the rest of this method and endElement treat the
						// block as a textbox.
						ElementTextbox textboxOn = new ElementTextbox(a.getTopBlock().pictOn);
						a.getTopBlock().textboxOn = textboxOn;
						a.getTopBlock().blockOn = textboxOn;
						a.getTopBlock().pictOn = null;
						borderWidth = 20;
						rgbProperty = RgbProperty.BLACK;
					}
				}
				// The id is copied whenever the top block has a textbox, including one set before
				// this shape element.
				if (a.getTopBlock().textboxOn != null)
				{
					string shapeId = c.getValue("id");
					if (shapeId != null)
						a.getTopBlock().textboxOn.getId().setValue(shapeId);
				}
				string stroked = c.getValue("stroked");
				if (stroked != null && stroked == "f")
					horz = 26;
				string filled;
				// Because fillcolor is handled later, a valid fillcolor replaces this empty
				// background with a solid one.
				if ((filled = c.getValue("filled")) != null && filled == "f")
					a.getTopBlock().blockOn.background = new Background("none", null, null);
				string strokeColor;
				if ((strokeColor = c.getValue("strokecolor")) != null && strokeColor.Length > 0)
					rgbProperty = new RgbProperty(strokeColor);
				string strokeWeight;
				if ((strokeWeight = c.getValue("strokeweight")) != null && strokeWeight.Length > 0)
					borderWidth = WordMLParser.twipsFromPoints(strokeWeight);
				// A border is always assigned, even with width 0 and a ColorProperty wrapping a
				// null colour.
				a.getTopBlock().blockOn.border = Border.fromTwips(horz, borderWidth, new ColorProperty(rgbProperty));
				string fillColor;
				if ((fillColor = c.getValue("fillcolor")) != null && fillColor.Length > 0)
				{
					ColorProperty colorProperty;
					try
					{
						colorProperty = new ColorProperty(new RgbProperty(fillColor));
					}
					catch (NumberFormatException)
					{
						// An unparseable fillcolor leaves whatever background was set earlier.
						colorProperty = null;
					}
					if (colorProperty != null)
						a.getTopBlock().blockOn.background = new Background("solid", null, colorProperty);
				}
				// The style is applied after border and background, and the width and height it
				// sets feed the size and scale arithmetic in endElement.
				a.vmlStyle(a.getTopBlock().blockOn, c.getValue("style"));
				string gfxdata;
				if ((gfxdata = c.getValue("o:gfxdata")) != null && gfxdata.Length > 0)
					a.getTopBlock().blockOn.getGfxdata().setValue(gfxdata);
			}

			internal override void endElement(WordMLParser a, string b)
			{
				// Textboxes and other non-picture blocks skip all picture sizing.
				if (a.getTopBlock().blockOn is ElementPict)
				{
					ElementPict pictOn = a.getTopBlock().pictOn;
					// A picture inside a paragraph with no vertical reference defaults to relative
					// code 20.
					if (pictOn.getPositionVerticalRelative() == null && a.getCurParaStatus().paraOn != null)
						pictOn.positionVerticalRelative = new VertPositionRelativeProperty(20);
					// A top margin stands in for a zero top offset: top 0 and margin top 360
					// become top 360 with margin top 0; the left side below works the same way.
					if (pictOn.getTop() == 0 && pictOn.getMargin().getTop() != 0)
					{
						pictOn.top = Integer.valueOf(pictOn.getMargin().getTop());
						pictOn.setMargin(null, Integer.valueOf(0), null, null);
					}
					if (pictOn.getLeft() == 0 && pictOn.getMargin().getLeft() != 0)
					{
						pictOn.left = Integer.valueOf(pictOn.getMargin().getLeft());
						pictOn.setMargin(Integer.valueOf(0), null, null, null);
					}
					// A picture without an image index is marked not legit, and any non-legit
					// picture returns before pixel sizes or scales are set.
					if (pictOn.getImageIndex() == -1)
						pictOn.setLegit(false);
					if (!pictOn.isLegit())
						return;
					if (a.getTopBlock().blockOn.getWrap().getType() == WrapProperty.TYPE_NONE)
						a.getTopBlock().blockOn.setPadding(Integer.valueOf(0), null, Integer.valueOf(0), null);
					try
					{
						DocHeader.PictData picture = a.doc.getHeader().getPicture(pictOn.getImageIndex());
						if (picture.getBitmapType() == net.obteren.format.htm.HtmlImage.BITMAP_EMZ || picture.getBitmapType() == net.obteren.format.htm.HtmlImage.BITMAP_WMZ)
						{
							// Bitmap types 9 and 7 skip header decoding: pixel size comes from the
							// block size in twips, scaled by defaultDPI and rounded to nearest
							// (the +720 is half of 1440). E.g. width 2880 at 96 gives
							// (276480+720)/1440 = 192.
							pictOn.setPixelWidth((a.getTopBlock().blockOn.getWidth() * a.defaultDPI + 720) /
							                     1440);
							pictOn.setPixelHeight((a.getTopBlock().blockOn.getHeight() * a.defaultDPI + 720) /
							                      1440);
							return;
						}
						ImageInfo imageInfo = ImageHandler.readBitmapHeader(picture.getData(), picture.getBitmapType(),
						                                                    a.defaultDPI, a.defaultDPI);
						pictOn.setPixelWidth(imageInfo.getSizeX());
						pictOn.setPixelHeight(imageInfo.getSizeY());
						// Scale compares the uncropped extent (shown size plus both crop margins)
						// with the bitmap's pixel count at its own DPI, falling back to
						// defaultDPI when the header reports -1.
						int uncroppedSize = pictOn.getWidth() + pictOn.getCrop().getLeft() +
						          pictOn.getCrop().getRight();
						// Example: width 1440 twips, no crop, DPI 96 and 96 pixels wide gives
						// 1440/1440*96/96 = 1.0; the vertical case below takes its height from the
						// block rather than the picture.
						float xScale = uncroppedSize / 1440f *
						               ((imageInfo.getDpiX() != -1)
							                ? imageInfo.getDpiX()
							                : a.defaultDPI) / imageInfo.getSizeX();
						pictOn.setxScale(xScale);
						uncroppedSize = a.getTopBlock().blockOn.getHeight() + pictOn.getCrop().getTop() +
						      pictOn.getCrop().getBottom();
						xScale = uncroppedSize / 1440f *
						         ((imageInfo.getDpiY() != -1)
							          ? imageInfo.getDpiY()
							          : a.defaultDPI) / imageInfo.getSizeY();
						// The reused variable holds the vertical scale at this point.
						pictOn.setyScale(xScale);
						// Crop mode 1 is set only when the element name is exactly v:shape.
						if (b == "v:shape")
							pictOn.setCropMode(1);
					}
					catch (IOException ex)
					{
						// I/O errors while reading the picture are rethrown as parse errors
						// carrying the element stack path and element count.
						throw new TemplateParseException(ex, TemplateParseException.TYPE_PARSE_ERROR, a.getStackPath(), a.getNumElements());
					}
				}
			}
		}

		/// <summary>
		/// Declares no overrides, so this element gets only WordMLControl's inherited behaviour.
		/// </summary>
		internal class simplePosControl : WordMLControl
		{
		}

		internal class smallCapsControl : WordMLControl
		{
			internal override void startElement(WordMLParser a, string b, OfficeMLAttributes c)
			{
				string value = c.getValue("w:val");
				// Any value other than off, 0 or false turns small caps on; with no value, small caps are
				// on.
				if (value != null)
					a.getCurParaStatus().charOn.setSmallCaps(new ToggleProp(value != "off" && value != "0" && value != "false"));
				else
					a.getCurParaStatus().charOn.setSmallCaps(new ToggleProp(true));
			}
		}

		internal class softHyphenControl : WordMLControl
		{
			internal override void startElement(WordMLParser a, string b, OfficeMLAttributes c)
			{
				a.getCurParaStatus().bodyOn.add(new ElementSymbol(1));
			}
		}

		internal class solidFillControl : WordMLControl
		{
			internal override void startElement(WordMLParser a, string b, OfficeMLAttributes c)
			{
				// The cast requires the top of fillables to be a Fillable.
				SolidFill solidFill = new SolidFill();
				((Fillable)a.fillables.peek()).setSolidFill(solidFill);
				// The fill stays on colorables until endElement pops it, so nested colour elements
				// such as shade find it through peek.
				a.colorables.push(solidFill);
				a.setProcessControl(solidFillMap);
			}

			internal override void endElement(WordMLParser a, string b)
			{
				// Pops the SolidFill pushed in startElement, keeping colorables balanced for the
				// enclosing element.
				a.colorables.pop();
			}
		}

		internal class spacingControl : WordMLControl
		{
			internal override void startElement(WordMLParser a, string b, OfficeMLAttributes c)
			{
				// Each value stays null when its attribute is absent, and the nulls pass into
				// SpacingProperty unchanged; non-numeric text makes Integer.valueOf throw.
				Integer before = null;
				Integer line = null;
				Integer lineRule = null;
				Integer after = null;
				string value;
				if ((value = c.getValue("w:before")) != null)
					before = Integer.valueOf(value);
				if ((value = c.getValue("w:after")) != null)
					after = Integer.valueOf(value);
				if ((value = c.getValue("w:line")) != null)
				{
					line = Integer.valueOf(value);
					string ruleValue;
					// The line rule is read only when w:line is present; w:line-rule is checked
					// before w:lineRule, both map exact to -1, at least to 1 and anything else to
					// 0, and with neither attribute the rule stays null.
					if ((ruleValue = c.getValue("w:line-rule")) != null)
					{
						switch (ruleValue)
						{
							case "exact":
								lineRule = Integer.valueOf(-1);
								break;
							case "at-least":
								lineRule = Integer.valueOf(1);
								break;
							default:
								lineRule = Integer.valueOf(0);
								break;
						}
					}
					else if ((ruleValue = c.getValue("w:lineRule")) != null)
					{
						switch (ruleValue)
						{
							case "exact":
								lineRule = Integer.valueOf(-1);
								break;
							case "atLeast":
								lineRule = Integer.valueOf(1);
								break;
							default:
								lineRule = Integer.valueOf(0);
								break;
						}
					}
				}
				string beforeAutospacingValue = c.getValue("w:beforeAutospacing");
				string afterAutospacingValue = c.getValue("w:afterAutospacing");
				Boolean beforeAutospacing = null;
				Boolean afterAutospacing = null;
				if (beforeAutospacingValue != null)
				{
					// Only the exact text 1 yields true, so values such as true or on give false.
					if (beforeAutospacingValue == "1")
						beforeAutospacing = Boolean.valueOf(true);
					else
						beforeAutospacing = Boolean.valueOf(false);
				}
				if (afterAutospacingValue != null)
				{
					if (afterAutospacingValue == "1")
						afterAutospacing = Boolean.valueOf(true);
					else
						afterAutospacing = Boolean.valueOf(false);
				}
				// Requires a current paragraph, and replaces its spacing as a whole rather than
				// merging with earlier values.
				a.getCurParaStatus().paraOn.getProps().setSpacing(new SpacingProperty(before, line, lineRule, after, beforeAutospacing, afterAutospacing));
			}
		}

		internal class spAutoFitControl : WordMLControl
		{
			internal override void startElement(WordMLParser a, string b, OfficeMLAttributes c)
			{
				ElementShape elementShape = a.getTopShape();
				ElementTextbox textbox = elementShape.getTextbox();
				// Fit-to-text is set only when the top shape has a textbox; otherwise the element
				// has no effect.
				if (textbox != null)
					textbox.getFitShapeToText().setValue(true);
			}
		}

		internal class spPrControl : WordMLControl
		{
			internal override void startElement(WordMLParser a, string b, OfficeMLAttributes c)
			{
				try
				{
					// Starts capturing raw markup; endElement's completeFragment call returns the
					// captured text, so the two must pair up on the same element.
					a.reader.startFragment();
					a.setProcessControl(spPrMap);
				}
				catch (IOException ex)
				{
					throw new TemplateParseException(ex, TemplateParseException.TYPE_PARSE_ERROR, a.getStackPath(), a.getNumElements());
				}
			}

			internal override void endElement(WordMLParser a, string b)
			{
				try
				{
					// The captured fragment is stored on the top block's picture, which must still
					// be present at the end of the element.
					a.getTopBlock().pictOn.getSpPr().setValue(a.reader.completeFragment());
				}
				catch (IOException ex)
				{
					throw new TemplateParseException(ex, TemplateParseException.TYPE_PARSE_ERROR, a.getStackPath(), a.getNumElements());
				}
			}
		}
	}
}
