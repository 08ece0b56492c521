/*
 * Draws laid-out document content onto a java.awt Graphics2D: text lines, pictures, a section
 * background image, paths and rectangles. setParent must run before any call that flips y, because
 * flipY and getHeight read the paper height from the parent builder. graphics must be set before
 * any drawing call, since nothing in this class assigns it. Path calls share pathDrawerOn and the
 * current pen width, colour and dash flag: moveTo and lineTo add segments, closePath returns to
 * the start, and stroke draws the path and then starts a fresh one. Path and rectangle coordinates
 * count y up from the page bottom in points, and flipY turns them into top-down values before they
 * are converted to twips.
 */
using System;
using System.Text;

namespace net.obteren.format.graphics2D
{
	public abstract class Graphics2DPageWriter : global::java.lang.Object, IPageWriter
	{
		/// <summary>
		/// Set by setParent. flipY and getHeight read the page section from it, so they fail until
		/// setParent has run.
		/// </summary>
		protected internal Graphics2DOutputBuilder parentBuilder;

		/// <summary>
		/// Target surface for every draw call here. Nothing in this class assigns it, so it must be
		/// set before drawing starts.
		/// </summary>
		protected internal global::java.awt.Graphics2D graphics;

		private net.obteren.document.Document wrDoc;

		/// <summary>
		/// Current pen width, already in twips. setLineWidth converts it from points, and lineTo,
		/// closePath and rectangle pass it on.
		/// </summary>
		private float lineWidthOnTwips = 0.0f;

		/// <summary>
		/// Dash flag and on/off lengths passed with each path segment; setLineDashOff clears the
		/// flag.
		/// </summary>
		private bool isLineDashed = false;

		private float lineDashUnitsOn = 0.0f;

		private float lineDashUnitsOff = 0.0f;

		/// <summary>
		/// Stroke colour, black by default. It is used for path segments and rectangle outlines,
		/// and setRGBColorStroke replaces it.
		/// </summary>
		private global::java.awt.Color lineColorOn = global::java.awt.Color.black;

		/// <summary>
		/// Path being built. moveTo, lineTo and closePath add to it, and stroke draws it and swaps
		/// in a new empty renderer, so drawn segments are not drawn again by the next stroke.
		/// </summary>
		private net.obteren.format.graphics2D.PathGraphics2DRenderer pathDrawerOn = new net.obteren.format.graphics2D.PathGraphics2DRenderer();

		/// <summary>
		/// Fill colour for rectangle, white by default. fillBackground ignores it and uses the
		/// colour it is given.
		/// </summary>
		private global::java.awt.Color fillColorOn = global::java.awt.Color.white;

		/// <summary>
		/// Flags indexed by page number, filled from the process's page list in the constructor and
		/// left null when that list is null or empty. The array has getNumPages + 1 slots, so page
		/// numbers up to getNumPages index it directly.
		/// </summary>
		protected internal bool[] renderPages = null;

		/// <summary>
		/// The section the page's graphics were made for (its paper size and margins).
		/// </summary>
		protected internal net.obteren.document.element.ElementSection sectCreatedGraphics;

		/// <summary>
		/// Copied from the process at construction.
		/// </summary>
		protected internal int renderExtent = 0;

		public abstract void closeDocument();

		public abstract void writeExistingPageStartNewPage();

		public abstract void writeDataAttatchment(net.obteren.xmlreport.ProcessReport report);

		/// <summary>
		/// Rejects Android, then stores the document and parses the process's page list into
		/// renderPages.
		/// </summary>
		public Graphics2DPageWriter(net.obteren.document.Document wrDoc, net.obteren.xmlreport.ProcessGraphics2D process)
		{
			if (net.obteren.env.SystemWrapper.isAndroid())
			{
				throw new global::java.lang.UnsupportedOperationException("Graphics2D output is not supported on Android (no java.awt.* support)");
			}
			this.wrDoc = wrDoc;
			renderExtent = process.getRenderExtent();
			// With getNumPages 5, the list "2, 4-9" gives a 6-slot array with slots 2, 4 and 5
			// set. Each comma-separated token is trimmed, empty tokens are skipped, and values
			// beyond the array are dropped.
			if (!net.obteren.util.StringUtils.isNullOrEmpty(process.getRenderPages()))
			{
				renderPages = new bool[process.getNumPages() + 1];
				global::java.util.StringTokenizer tokens = new global::java.util.StringTokenizer(process.getRenderPages(), ",");
				while (tokens.hasMoreElements())
				{
					string range = global::java.lang.String.instancehelper_trim(tokens.nextToken());
					if (global::java.lang.String.instancehelper_length(range) == 0)
					{
						continue;
					}
					int dash = global::java.lang.String.instancehelper_indexOf(range, '-');
					// Without a dash the token is a single page, set only when it falls inside the
					// array. A token that isn't a number makes Integer.valueOf throw
					// NumberFormatException.
					if (dash == -1)
					{
						int page = global::java.lang.Integer.valueOf(global::java.lang.String.instancehelper_trim(range)).intValue();
						if ((0 <= page) && (page < renderPages.Length))
						{
							renderPages[page] = true;
						}
					}
					else
					{
						// For a range, start is raised to 0 and end is lowered to the last index.
						// A start beyond the array skips the range, and an end below start leaves
						// the loop empty, so a reversed range sets nothing.
						int start = global::java.lang.Integer.valueOf(global::java.lang.String.instancehelper_trim(global::java.lang.String.instancehelper_substring(range, 0, dash))).intValue();
						start = global::java.lang.Math.max(0, start);
						int end = global::java.lang.Integer.valueOf(global::java.lang.String.instancehelper_trim(global::java.lang.String.instancehelper_substring(range, dash + 1))).intValue();
						end = global::java.lang.Math.min(end, renderPages.Length - 1);
						if (start < renderPages.Length)
						{
							for (int page = start; page <= end; page++)
							{
								renderPages[page] = true;
							}
						}
					}
				}
			}
		}

		/// <summary>
		/// Paper height of the parent's current page section, the same value flipY treats as twips.
		/// </summary>
		public virtual int getHeight()
		{
			return parentBuilder.getPageSection().getPaperHeight().getValue();
		}

		/// <summary>
		/// The cast fails for a builder of any other type. This must run before getHeight or any
		/// call that flips y.
		/// </summary>
		public virtual void setParent(net.obteren.format.PageOutputBuilder parent)
		{
			this.parentBuilder = (net.obteren.format.graphics2D.Graphics2DOutputBuilder)parent;
		}

		public virtual void setPageProperties(int width, int height, int leftMargin, int rightMargin, int topMargin, int bottomMargin, net.obteren.document.RgbColor background)
		{
		}

		/// <summary>
		/// Draws one line's elements as a single TextLayout. The first pass joins the display text
		/// and measures its horizontal span. The second pass splits that text into runs at each
		/// ElementChar and applies each run's formatting. The result is then aligned and drawn at
		/// the line's baseline.
		/// </summary>
		public virtual void writeLineBuffer(global::java.util.ArrayList elements, net.obteren.document.element.ElementSection sect, net.obteren.document.element.ElementMark markOn, net.obteren.document.RectangleInt crop, net.obteren.document.element.ElementPara para, net.obteren.document.element.ElementLine line, net.obteren.document.element.ElementChar chrStart, int mode, float rotation, net.obteren.document.element.table.ElementCell cellOn, net.obteren.document.element.table.ElementRow rowOn, net.obteren.document.element.table.ElementTable tableOn, bool inHeader, bool inFooter)
		{
			if (elements.isEmpty())
			{
				return;
			}

			global::java.lang.StringBuilder alltext = new global::java.lang.StringBuilder();
			int minX = int.MaxValue;
			int maxX = int.MinValue;
			int maxR = int.MinValue;
			// chr holds the formatting in force. It starts as chrStart, and each ElementChar in
			// the list replaces it for the elements that follow.
			net.obteren.document.element.ElementChar chr = chrStart;
			for (global::java.util.Iterator it = elements.iterator(); it.hasNext(); )
			{
				net.obteren.document.element.Element el = (net.obteren.document.element.Element)it.next();
				if (el is net.obteren.document.element.ElementChar)
				{
					chr = (net.obteren.document.element.ElementChar)el;
					continue;
				}
				else if (el is net.obteren.document.element.ElementDisplay)
				{
					net.obteren.document.element.ElementDisplay disp = (net.obteren.document.element.ElementDisplay)el;
					string t = disp.getText();
					// Caps and small caps both turn the text into plain uppercase.
					if (chr.isAllCaps() || chr.isSmallCaps())
					{
						t = global::java.lang.String.instancehelper_toUpperCase(t);
					}
					net.obteren.document.FontAttributes font = wrDoc.getHeader().getFont(chr.getFontName());
					// For the symbol font each character is ORed with 0xF000, so 0x41 becomes
					// 0xF041. The length does not change, which the second pass relies on when it
					// counts offsets from the original text.
					if ((font != null) && (global::java.lang.String.instancehelper_equalsIgnoreCase(font.getName(), "symbol")))
					{
						global::java.lang.StringBuilder newT = new global::java.lang.StringBuilder();
						for (int i = 0; i < global::java.lang.String.instancehelper_length(t); i++)
						{
							newT.append((char)(global::java.lang.String.instancehelper_charAt(t, i) | 0xf000));
						}
						t = newT.toString();
					}
					alltext.append(t);
					// minX is the leftmost start and maxX the furthest end of the display
					// elements. maxR is the furthest right edge and becomes the justify width.
					minX = global::java.lang.Math.min(minX, disp.getXPos());
					maxX = global::java.lang.Math.max(maxX, disp.getXPos() + disp.getWidth());
					maxR = global::java.lang.Math.max(maxR, disp.getRightEdge());
				}
			}
			// Nothing is drawn when the elements held no display text, for example only formatting
			// or tab elements.
			if (alltext.length() == 0)
			{
				return;
			}

			global::java.text.AttributedString attrText = new global::java.text.AttributedString(alltext.toString());
			// sp is the current run's start offset in alltext and sl its length so far. Each
			// ElementChar closes the run before it with the previous formatting. For example, "ab"
			// and "c", then a char element, then "de" formats 0 to 3 with chrStart here and 3 to 5
			// with the new char after the loop.
			int sp = 0;
			int sl = 0;
			chr = chrStart;
			net.obteren.document.element.ElementTab tabTag = null;
			for (global::java.util.Iterator it = elements.iterator(); it.hasNext(); )
			{
				net.obteren.document.element.Element el = (net.obteren.document.element.Element)it.next();
				if (el is net.obteren.document.element.ElementDisplay)
				{
					sl += global::java.lang.String.instancehelper_length(((net.obteren.document.element.ElementDisplay)el).getText());
				}
				else if (el is net.obteren.document.element.ElementTab)
				{
					// Only the last tab in the list is kept, and it decides the alignment below.
					tabTag = (net.obteren.document.element.ElementTab)el;
				}
				else if (el is net.obteren.document.element.ElementChar)
				{
					if (sl > 0)
					{
						applyFormatting(attrText, chr, sp, sl);
					}
					sp += sl;
					sl = 0;
					chr = (net.obteren.document.element.ElementChar)el;
				}
			}

			// The final run has no ElementChar after it, so it is formatted here.
			if (sl > 0)
			{
				applyFormatting(attrText, chr, sp, sl);
			}
			global::java.awt.font.FontRenderContext fontRenderContext = graphics.getFontRenderContext();
			global::java.awt.font.LineBreakMeasurer lineBreakMeasurer = new global::java.awt.font.LineBreakMeasurer(attrText.getIterator(), fontRenderContext);
			// A wrapping width of int.MaxValue makes the whole joined text one TextLayout, so it
			// is not wrapped again.
			global::java.awt.font.TextLayout layout = lineBreakMeasurer.nextLayout(int.MaxValue);
			global::net.obteren.document.HorzAlignProperty align = para.getProps().getCalculatedAlignment();
			// A tab's stop type replaces the paragraph alignment and forces mode 0, which lets the
			// alignment code below shift the text. An unknown stop type falls back to the default
			// alignment, which draws at minX.
			if (tabTag != null)
			{
				char tabStop = tabTag.getAttributes().getTabStop();
				switch (tabStop)
				{
					case 'c':
					{
						align = net.obteren.document.HorzAlignProperty.CENTER_HORZ_ALIG;
						mode = 0;
						break;
					}

					case 'l':
					{
						align = net.obteren.document.HorzAlignProperty.LEFT_HORZ_ALIG;
						mode = 0;
						break;
					}

					case 'r':
					{
						align = net.obteren.document.HorzAlignProperty.RIGHT_HORZ_ALIG;
						mode = 0;
						break;
					}

					default:
					{
						align = net.obteren.document.HorzAlignProperty.DEFAULT_HORZ_ALIG;
						mode = 0;
						break;
					}
				}
			}
			// Left or default alignment draws at minX unchanged. Otherwise only modes 0, 2 and 4
			// move the text, comparing the rounded layout width with the measured span. With minX
			// 100, maxX 300 and an advance of 260, extra is 60, so centring draws at 70 and right
			// alignment at 40.
			if (!align.isLeftOrDefault())
			{
				if ((mode == 2) || (mode == 0) || (mode == 4))
				{
					int lw = (int)(layout.getAdvance() + 0.5f);
					int extra = lw - (maxX - minX);

					switch (align.getValue())
					{
						case 'c':
						{
							minX = minX - extra / 2;
							break;
						}

						case 'r':
						{
							minX = minX - extra;
							break;
						}

						case 'j':
						{
							// Justification stretches the layout to the distance from minX to the
							// furthest right edge. It is skipped when that width would be zero or
							// negative.
							if (maxR > minX)
							{
								layout = layout.getJustifiedLayout(maxR - minX);
							}
							break;
						}
					}
				}
			}
			// The y position comes from the line's baseline, not from the elements.
			layout.draw(graphics, minX, line.getBaseline());
		}

		public virtual void writeBookmark(net.obteren.document.element.ElementMark elem, int xMark, int yMark, int tocOn, string[] tocText)
		{
		}

		/// <summary>
		/// Draws the element's transformed picture at its block position; an element with no
		/// transformed image draws nothing. ImageForGraphics2D takes the height before the width.
		/// </summary>
		public virtual void writePict(int height, net.obteren.document.RectangleInt crop, net.obteren.document.element.ElementPict elem, int defaultDPI, net.obteren.document.element.ElementLink linkOn, int level, bool inHeader, bool inFooter)
		{
			net.obteren.util.FullImage tr = elem.getTransformedImage(wrDoc.getHeader());
			if (tr == null)
			{
				return;
			}
			net.obteren.document.RectangleInt rect = elem.getBlockPosition();
			ImageForGraphics2D img = new ImageForGraphics2D(tr.getData(), tr.getFormat(), rect.getX(), rect.getY(), rect.getHeight(), rect.getWidth(), defaultDPI);
			ImageGraphics2DRenderer renderer = new ImageGraphics2DRenderer(img);
			renderer.draw(graphics);
		}

		public virtual void writeShape(net.obteren.document.element.drawing.ElementShape shape, net.obteren.document.Theme theme, bool inHeader, bool inFooter)
		{
		}

		public virtual void writePdf(net.obteren.document.element.ElementPdf elem, net.obteren.document.element.ElementSection sectOn, bool insertNewPage, global::java.lang.Runnable handleHeaderAndFooter)
		{
		}

		/// <summary>
		/// Always false here, matching the form writers below, which all throw
		/// OutputLimitationException.
		/// </summary>
		public virtual bool hasForms()
		{
			return false;
		}

		public virtual void writeTextBox(net.obteren.document.RectangleInt extent, net.obteren.document.element.ElementParaProps paraProps, net.obteren.document.element.ElementChar charProps, string name, string text, bool multiLine, bool enabled)
		{
			throw new global::net.obteren.env.OutputLimitationException(8, "Form fields not supported in Graphics2D output");
		}

		public virtual void writeList(net.obteren.document.RectangleInt extent, string name, int indexSelected, string[] choices, string defaultText, bool enabled, net.obteren.document.element.ElementChar formatting)
		{
			throw new global::net.obteren.env.OutputLimitationException(8, "Form fields not supported in Graphics2D output");
		}

		public virtual void writeCheckBox(net.obteren.document.RectangleInt extent, net.obteren.document.element.IElementFormCheckBox form)
		{
			throw new global::net.obteren.env.OutputLimitationException(8, "Form fields not supported in Graphics2D output");
		}

		public virtual void writeCheckBoxText(net.obteren.document.RectangleInt extent, net.obteren.document.element.ElementText text)
		{
			throw new global::net.obteren.env.OutputLimitationException(8, "Form fields not supported in Graphics2D output");
		}

		public virtual void writeEmptyPage()
		{
		}

		/// <summary>
		/// Covers the section's paper with its background picture. The picture is scaled to one
		/// paper dimension and centred, and any overflow falls outside the page.
		/// </summary>
		public virtual void setBackgroundImage(int dpi, net.obteren.document.element.ElementSection sectOn)
		{
			global::net.obteren.env.TRAP.trap();
			net.obteren.document.DocHeader.PictData picInfo = wrDoc.getHeader().getPicture(sectOn.getCalculatedBackground().getPicInd().intValue());
			global::java.awt.image.BufferedImage img = global::net.obteren.env.image.ImageHandler.bitmapToImage(picInfo.getData(), picInfo.getBitmapType());
			int picwidth = net.obteren.util.Convert.ptsToTwips(img.getWidth());
			int picheight = net.obteren.util.Convert.ptsToTwips(img.getHeight());
			int scaledWidth, scaledHeight;
			// A picture wider than it is tall is scaled to the paper height, otherwise to the
			// paper width. For example, a 16000 by 12000 twip picture on 12240 by 15840 paper has
			// scale 1.32, giving 21120 by 15840. excessWidth is then 8880, so offsetX is -4440 and
			// offsetY is 0.
			if (picheight < picwidth)
			{
				float scale = (float)(sectOn.getPaperHeight().getValue() / (float)picheight);
				scaledWidth = (int)(picwidth * scale);
				scaledHeight = (int)(picheight * scale);
			}
			else
			{
				float scale = (float)(sectOn.getPaperWidth().getValue() / (float)picwidth);
				scaledWidth = (int)(picwidth * scale);
				scaledHeight = (int)(picheight * scale);
			}
			// Excess is negative when the scaled picture is smaller than the paper in that
			// direction. The offset then becomes positive and still centres the picture.
			float excessWidth = scaledWidth - sectOn.getPaperWidth().getValue();
			int offsetX = (int)(0.0f - (float)(excessWidth / 2.0f));
			float excessHeight = scaledHeight - sectOn.getPaperHeight().getValue();
			int offsetY = (int)(0.0f - (float)(excessHeight / 2.0f));
			ImageForGraphics2D scaledImage = new ImageForGraphics2D(picInfo.getData(), picInfo.getBitmapType(), offsetX, offsetY, scaledHeight, scaledWidth, dpi);
			ImageGraphics2DRenderer renderer = new ImageGraphics2DRenderer(scaledImage);
			global::net.obteren.env.TRAP.trap();
			renderer.draw(graphics);
		}

		/// <summary>
		/// Returns 0 for any text, since no measuring is done here.
		/// </summary>
		public virtual int getTextWidth(net.obteren.document.element.ElementChar bulletChar, string text)
		{
			return 0;
		}

		/// <summary>
		/// Flips y to a top-down value, converts both coordinates to twips and adds a segment
		/// carrying the current width, colour and dash state.
		/// </summary>
		public virtual void lineTo(float x, float y)
		{
			float yFlipped = this.flipY((float)y);
			pathDrawerOn.lineTo(net.obteren.util.Convert.ptsToTwips((float)x), net.obteren.util.Convert.ptsToTwips((float)yFlipped), lineWidthOnTwips, lineColorOn, isLineDashed, lineDashUnitsOn, lineDashUnitsOff);
		}

		public virtual void stroke()
		{
			pathDrawerOn.draw(graphics);
			pathDrawerOn = new net.obteren.format.graphics2D.PathGraphics2DRenderer();
		}

		public virtual void moveTo(float x, float y)
		{
			float yFlipped = this.flipY((float)y);
			pathDrawerOn.moveTo(net.obteren.util.Convert.ptsToTwips((float)x), net.obteren.util.Convert.ptsToTwips((float)yFlipped));
		}

		/// <summary>
		/// Adds a segment back to the path's start point using the current pen. The start is passed
		/// as the renderer stored it, with no flip or conversion.
		/// </summary>
		public virtual void closePath()
		{
			pathDrawerOn.lineTo(pathDrawerOn.getStartX(), pathDrawerOn.getStartY(), lineWidthOnTwips, lineColorOn, isLineDashed, lineDashUnitsOn, lineDashUnitsOff);
		}

		public virtual void fillStroke()
		{
		}

		/// <summary>
		/// Stored in twips, so later segments need no conversion.
		/// </summary>
		public virtual void setLineWidth(float width)
		{
			lineWidthOnTwips = net.obteren.util.Convert.ptsToTwips((float)width);
		}

		public virtual void setRGBColorStroke(int red, int green, int blue)
		{
			lineColorOn = new global::java.awt.Color(red, green, blue);
		}

		public virtual void setLineDash(float unitsOn, float unitsOff, float phase)
		{
		}

		public virtual void setLineDashOff()
		{
			isLineDashed = false;
		}

		public virtual void setRGBColorFill(int red, int green, int blue)
		{
			fillColorOn = new global::java.awt.Color(red, green, blue);
		}

		/// <summary>
		/// In bottom-up coordinates the top edge is y + h, so flipping it gives the top-down y the
		/// renderer needs. On a page 792 points high, y 100 and h 50 give a top of 642. The
		/// rectangle is filled with fillColorOn and outlined with lineColorOn at the current width.
		/// </summary>
		public virtual void rectangle(float x, float y, float w, float h)
		{
			net.obteren.format.graphics2D.RectangleGraphics2DRenderer renderer = new net.obteren.format.graphics2D.RectangleGraphics2DRenderer(net.obteren.util.Convert.ptsToTwips((float)x), net.obteren.util.Convert.ptsToTwips((float)this.flipY((float)((float)y + (float)h))), net.obteren.util.Convert.ptsToTwips((float)w), net.obteren.util.Convert.ptsToTwips((float)h), fillColorOn, lineColorOn, lineWidthOnTwips);
			renderer.draw(graphics);
		}

		public virtual void fillBackground(float x, float y, float w, float h, int red, int green, int blue)
		{
			// Fill and outline share one colour and the outline width is 0, so the current pen and
			// fill settings are neither used nor changed.
			float yFlipped = this.flipY((float)((float)y + (float)h));
			global::java.awt.Color color = new global::java.awt.Color(red, green, blue);
			// As in rectangle, y + h is flipped to get the top, and all values are turned into
			// twips.
			net.obteren.format.graphics2D.RectangleGraphics2DRenderer renderer = new net.obteren.format.graphics2D.RectangleGraphics2DRenderer(net.obteren.util.Convert.ptsToTwips((float)x), net.obteren.util.Convert.ptsToTwips((float)yFlipped), net.obteren.util.Convert.ptsToTwips((float)w), net.obteren.util.Convert.ptsToTwips((float)h), color, color, (float)0.0f);
			renderer.draw(graphics);
		}

		public virtual void writeContentToStream()
		{
		}

		public virtual bool isPdfUA()
		{
			return false;
		}

		/// <summary>
		/// These forward to the interface's default implementations.
		/// </summary>
		public virtual void addRemainingPagePara()
		{
			IPageWriter.__DefaultMethods.addRemainingPagePara(this);
		}

		public virtual void startPath()
		{
			IPageWriter.__DefaultMethods.startPath(this);
		}

		public virtual void endPath()
		{
			IPageWriter.__DefaultMethods.endPath(this);
		}

		public virtual void fixPdfUaPageAnnotations()
		{
			IPageWriter.__DefaultMethods.fixPdfUaPageAnnotations(this);
		}

		/// <summary>
		/// Adds chr's formatting to alltext over the half-open range from pos to pos + len.
		/// Background is added only when a colour is set. Foreground and a font built from the
		/// header's font table are always added.
		/// </summary>
		private void applyFormatting(global::java.text.AttributedString alltext, net.obteren.document.element.ElementChar chr, int pos, int len)
		{
			net.obteren.document.RgbColor c = chr.getCalculatedBackColorIncludingParaAndCell();
			if (c != null)
			{
				alltext.addAttribute(global::java.awt.font.TextAttribute.BACKGROUND, c.getJavaColor(), pos, pos + len);
			}
			c = chr.getCalculatedForeColor();
			alltext.addAttribute(global::java.awt.font.TextAttribute.FOREGROUND, c.getJavaColor(), pos, pos + len);
			if (chr.getCalculatedStrikeThrough() != 0)
			{
				alltext.addAttribute(global::java.awt.font.TextAttribute.STRIKETHROUGH, global::java.awt.font.TextAttribute.STRIKETHROUGH_ON, pos, pos + len);
			}
			if (chr.getCalculatedVertAlign() == 1)
			{
				alltext.addAttribute(java.awt.font.TextAttribute.SUPERSCRIPT, global::java.awt.font.TextAttribute.SUPERSCRIPT_SUPER, pos, pos + len);
			}
			else if (chr.getCalculatedVertAlign() == 2)
			{
				alltext.addAttribute(java.awt.font.TextAttribute.SUPERSCRIPT, global::java.awt.font.TextAttribute.SUPERSCRIPT_SUB, pos, pos + len);
			}
			if (chr.getCalculatedUnderline().getType() != net.obteren.document.UnderlineProperty.UNDER_NONE)
			{
				alltext.addAttribute(java.awt.font.TextAttribute.UNDERLINE, global::java.awt.font.TextAttribute.UNDERLINE_ON, pos, pos + len);
			}
			// Bold and italic go into a separate map and reach the font through deriveFont,
			// because the base font is built plain.
			global::java.util.HashMap attrs = new global::java.util.HashMap();
			if (chr.isBoldByCharset())
			{
				((global::java.util.Map)attrs).put(global::java.awt.font.TextAttribute.WEIGHT, global::java.awt.font.TextAttribute.WEIGHT_BOLD);
			}
			if (chr.isItalicByCharset())
			{
				((global::java.util.Map)attrs).put(global::java.awt.font.TextAttribute.POSTURE, global::java.awt.font.TextAttribute.POSTURE_OBLIQUE);
			}
			net.obteren.document.FontAttributes font = wrDoc.getHeader().getFont(chr.getFontName());
			// The size is the displayed size times ten, cut to an int. A font name missing from
			// the header falls back to the Dialog font.
			global::java.awt.Font j2d = new global::java.awt.Font((font != null) ? font.getName() : global::java.awt.Font.DIALOG, global::java.awt.Font.PLAIN, (int)(chr.getDisplayedFontSize() * 10.0d));
			j2d = j2d.deriveFont(attrs);
			alltext.addAttribute(global::java.awt.font.TextAttribute.FONT, j2d, pos, pos + len);
		}

		/// <summary>
		/// Turns a y measured up from the page bottom into one measured down from the top: the
		/// paper height, converted from twips to points, minus y. parentBuilder must already be
		/// set.
		/// </summary>
		private float flipY(float y)
		{
			return (float)(net.obteren.util.Convert.twipsToPts(parentBuilder.getPageSection().getPaperHeight().getValue()) - y);
		}
	}
}
