using System;
using IKVM.Attributes;
using net.obteren.document;
using net.obteren.document.element;
using net.obteren.document.element.table;

namespace net.obteren.format.htm.parse
{
	/// <summary>
	/// Builds the document model from the tags of an HTML file, in source order (HtmlParser hands
	/// each opening and closing tag to renderHtmlElement). Block tags (p, div, h1-h6, pre, li, ...)
	/// make paragraphs; text makes text runs under the char formatting in force; the
	/// character-altering tags (b, i, u, s, sup, sub, font, span, big, small, code, ...) change that
	/// formatting until they close; tables, rows and cells make the table elements; br makes a
	/// line break.
	/// </summary>
	[SourceFile("OutputDocBuilder.java")]
	internal class OutputDocBuilder : java.lang.Object
	{
		private static readonly java.util.Set paraTags = new java.util.HashSet(java.util.Arrays.asList(new string[] {
			"p", "div", "h1", "h2", "h3", "h4", "h5", "h6", "pre", "li", "blockquote", "address", "center", "dd", "dt", "caption", "title" }));

		private readonly Document document;

		private readonly OutputDocBody body;

		private readonly bool useChildStyles;

		/// <summary>The char formatting in force; each text run gets a copy of it before its text.</summary>
		private ElementChar charOn;

		/// <summary>True when charOn changed since the last char element was added.</summary>
		private bool charChanged = true;

		private net.obteren.xmlreport.ReportProperties properties;

		private readonly java.util.Stack tables = new java.util.Stack();

		/// <summary>
		/// parentHdr gives the styles and fonts of the document the HTML goes into (a new header
		/// when null); parentDoc is not read here.
		/// </summary>
		public OutputDocBuilder(DocHeader parentHdr, DocBody parentDoc, bool useChildStyles)
		{
			document = parentHdr != null ? new Document(new DocHeader(parentHdr)) : new Document();
			body = new OutputDocBody(document.getBody());
			this.useChildStyles = useChildStyles;
			charOn = new ElementChar();
		}

		public virtual void setProperties(net.obteren.xmlreport.ReportProperties properties)
		{
			this.properties = properties;
		}

		public virtual Document getDocument()
		{
			return document;
		}

		/// <summary>Ends what is still open (the last paragraph), then puts in what the HTML did not define (default fonts, the Normal style).</summary>
		public virtual void complete()
		{
			closePara(null);
			while (!tables.isEmpty())
			{
				ElementTable table = (ElementTable)tables.pop();
				body.addElement(new ElementTableEnd(table), null);
			}
			document.getHeader().headerComplete(true, net.obteren.xmlreport.ObriTro.getDefFontSize(properties.get("word.version").intValue()));
		}

		public virtual void renderHtmlElement(HtmlTag tag, bool closing)
		{
			string name = java.lang.String.instancehelper_toLowerCase(tag.getName());
			if (closing)
			{
				renderClose(tag, name);
				return;
			}
			if (java.lang.String.instancehelper_equals(name, "text"))
			{
				addText(tag);
				return;
			}
			if (paraTags.contains(name))
			{
				closePara(tag);
				openPara(tag);
				if (name.StartsWith("h") && name.Length == 2 && char.IsDigit(name[1]))
				{
					pushChar(tag, name);
					charOn.setBold(ToggleProp.ON);
					charOn.setFontSize(java.lang.Integer.valueOf(headingSize(name[1] - '0')));
				}
				applyCss(tag);
				return;
			}
			switch (name)
			{
				case "br":
					ensurePara(tag);
					body.addElement(new ElementEoln(0), tag);
					return;
				case "table":
				{
					closePara(tag);
					ElementTable table = new ElementTable();
					tables.push(table);
					body.addElement(table, tag);
					return;
				}
				case "tr":
					if (tables.isEmpty())
					{
						return;
					}
					body.addElement(new ElementRow(), tag);
					return;
				case "td":
				case "th":
					if (tables.isEmpty() || body.getRowOn() == null)
					{
						return;
					}
					body.addElement(new ElementCell(), tag);
					if (java.lang.String.instancehelper_equals(name, "th"))
					{
						pushChar(tag, name);
						charOn.setBold(ToggleProp.ON);
					}
					return;
			}
			if (HtmlTagNames.CharAlteringTags.contains(name))
			{
				pushChar(tag, name);
				switch (name)
				{
					case "b":
					case "strong":
						charOn.setBold(ToggleProp.ON);
						break;
					case "i":
					case "em":
					case "cite":
					case "dfn":
					case "var":
						charOn.setItalic(ToggleProp.ON);
						break;
					case "u":
					case "ins":
						charOn.setUnderline(new UnderlineProperty(UnderlineProperty.UNDER_SINGLE, null));
						break;
					case "s":
					case "strike":
					case "del":
						charOn.setStrikeThrough(java.lang.Integer.valueOf(1));
						break;
					case "sup":
						charOn.setVertAlign(java.lang.Integer.valueOf(1));
						break;
					case "sub":
						charOn.setVertAlign(java.lang.Integer.valueOf(2));
						break;
					case "big":
						charOn.setFontSize(java.lang.Integer.valueOf(charOn.getCalculatedFontSize() + 4));
						break;
					case "small":
						charOn.setFontSize(java.lang.Integer.valueOf(java.lang.Math.max(2, charOn.getCalculatedFontSize() - 4)));
						break;
					case "code":
					case "tt":
					case "kbd":
					case "samp":
						charOn.setFont(new FontProperty("Courier New"));
						break;
					case "font":
						applyFontTag(tag);
						break;
				}
				applyCss(tag);
			}
		}

		private void renderClose(HtmlTag tag, string name)
		{
			if (paraTags.contains(name))
			{
				closePara(tag);
				popChar(name);
				return;
			}
			switch (name)
			{
				case "td":
				case "th":
				{
					closePara(tag);
					popChar(name);
					ElementRow row = body.getRowOn();
					if (row != null && row.getNumCells() > 0)
					{
						body.addElement(new ElementCellEnd(row.getCell(row.getNumCells() - 1)), tag);
					}
					return;
				}
				case "tr":
				{
					closePara(tag);
					ElementRow row = body.getRowOn();
					if (row != null)
					{
						body.addElement(new ElementRowEnd(row), tag);
					}
					return;
				}
				case "table":
					closePara(tag);
					if (!tables.isEmpty())
					{
						body.addElement(new ElementTableEnd((ElementTable)tables.pop()), tag);
					}
					return;
			}
			if (HtmlTagNames.CharAlteringTags.contains(name))
			{
				popChar(name);
			}
		}

		/// <summary>The char formatting before a tag is kept to come back to when it closes.</summary>
		private void pushChar(HtmlTag tag, string name)
		{
			if (HtmlTagNames.CharAlteringTags.contains(name))
			{
				body.pushPreFormatTagChar(name, charOn);
			}
			else
			{
				blockChars.push(new object[] { name, charOn });
			}
			charOn = new HtmlChar(charOn, tag);
			charChanged = true;
		}

		/// <summary>The formatting of block tags (headings, th) that change it, to restore at their end.</summary>
		private readonly java.util.Stack blockChars = new java.util.Stack();

		private void popChar(string name)
		{
			if (HtmlTagNames.CharAlteringTags.contains(name))
			{
				if (!body.isPreFormatTagCharStackEmpty(name))
				{
					charOn = body.PopPreFormatTagChar(name);
					charChanged = true;
				}
				return;
			}
			if (!blockChars.isEmpty() && java.lang.String.instancehelper_equals((string)((object[])blockChars.peek())[0], name))
			{
				charOn = (ElementChar)((object[])blockChars.pop())[1];
				charChanged = true;
			}
		}

		/// <summary>The font tag's face, size (1 to 7, or a size in px or pt) and colour.</summary>
		private void applyFontTag(HtmlTag tag)
		{
			TagAttribute face = tag.getAttribute("face", false);
			if (face != null && face.getValue() != null)
			{
				string first = java.lang.String.instancehelper_trim(java.lang.String.instancehelper_split(face.getValue(), ",")[0]);
				charOn.setFont(new FontProperty(first.Trim('\'', '"')));
			}
			TagAttribute size = tag.getAttribute("size", false);
			if (size != null)
			{
				try
				{
					charOn.setFontSize(java.lang.Integer.valueOf((int)HtmlSize.getSizeInHalfPts(size.getValue())));
				}
				catch (TemplateParseException)
				{
				}
			}
			TagAttribute color = tag.getAttribute("color", false);
			if (color != null)
			{
				setColor(color.getValue());
			}
		}

		/// <summary>The CSS of a tag that sets char formatting: color, font-weight, font-style, text-decoration, font-family, font-size.</summary>
		private void applyCss(HtmlTag tag)
		{
			java.util.Iterator it = tag.getCssAttributes(false).iterator();
			bool changed = false;
			while (it.hasNext())
			{
				TagAttribute attr = (TagAttribute)it.next();
				string value = attr.getValue() == null ? "" : java.lang.String.instancehelper_toLowerCase(java.lang.String.instancehelper_trim(attr.getValue()));
				switch (java.lang.String.instancehelper_toLowerCase(attr.getName()))
				{
					case "color":
						changed |= ensureOwnChar(tag);
						setColor(attr.getValue());
						break;
					case "font-weight":
						changed |= ensureOwnChar(tag);
						charOn.setBold(java.lang.String.instancehelper_equals(value, "bold") || java.lang.String.instancehelper_equals(value, "bolder") || value.StartsWith("6") || value.StartsWith("7") || value.StartsWith("8") || value.StartsWith("9") ? ToggleProp.ON : ToggleProp.OFF);
						break;
					case "font-style":
						changed |= ensureOwnChar(tag);
						charOn.setItalic(java.lang.String.instancehelper_equals(value, "italic") || java.lang.String.instancehelper_equals(value, "oblique") ? ToggleProp.ON : ToggleProp.OFF);
						break;
					case "text-decoration":
						changed |= ensureOwnChar(tag);
						if (value.Contains("underline"))
						{
							charOn.setUnderline(new UnderlineProperty(UnderlineProperty.UNDER_SINGLE, null));
						}
						if (value.Contains("line-through"))
						{
							charOn.setStrikeThrough(java.lang.Integer.valueOf(1));
						}
						break;
					case "font-family":
						changed |= ensureOwnChar(tag);
						charOn.setFont(new FontProperty(java.lang.String.instancehelper_trim(java.lang.String.instancehelper_split(attr.getValue(), ",")[0]).Trim('\'', '"')));
						break;
					case "font-size":
						try
						{
							int halfPts = (int)HtmlSize.getSizeInHalfPts(attr.getValue());
							changed |= ensureOwnChar(tag);
							charOn.setFontSize(java.lang.Integer.valueOf(halfPts));
						}
						catch (TemplateParseException)
						{
						}
						break;
				}
			}
			if (changed)
			{
				charChanged = true;
			}
		}

		/// <summary>
		/// A tag that only sets CSS (as a span or p with style) gets its own char formatting, so its
		/// end restores the one before.
		/// </summary>
		private bool ensureOwnChar(HtmlTag tag)
		{
			if (charOn is HtmlChar && ((HtmlChar)charOn).getCreatorTag() == tag)
			{
				return false;
			}
			pushChar(tag, java.lang.String.instancehelper_toLowerCase(tag.getName()));
			return true;
		}

		private void setColor(string value)
		{
			if (value == null)
			{
				return;
			}
			value = java.lang.String.instancehelper_trim(value);
			try
			{
				java.awt.Color color = null;
				if (net.obteren.util.StringUtils.isHtmlHexColorVal(value))
				{
					color = net.obteren.util.StringUtils.getColorFromHtmlHexColorString(value);
				}
				else if (HtmlColors.isHtmlNamedColor(value))
				{
					color = HtmlColors.getHtmlNamedColor(value);
				}
				else if (net.obteren.util.StringUtils.isCssAbsRGBColorVal(value))
				{
					color = net.obteren.util.StringUtils.getColorFromCssAbsRGBColorVal(value);
				}
				if (color != null)
				{
					charOn.setForeColor(new ColorProperty(color.getRed(), color.getGreen(), color.getBlue()));
				}
			}
			catch (TemplateParseException)
			{
			}
		}

		private static int headingSize(int level)
		{
			// h1 24pt, h2 18pt, h3 14pt, h4 12pt, h5 10pt, h6 8pt, in half points
			int[] sizes = new int[] { 48, 36, 28, 24, 20, 16 };
			return sizes[java.lang.Math.max(1, java.lang.Math.min(6, level)) - 1];
		}

		private void openPara(HtmlTag tag)
		{
			ElementPara para = new ElementPara();
			body.addElement(para, tag);
			charChanged = true;
		}

		private void ensurePara(HtmlTag tag)
		{
			if (!body.isInsidePara())
			{
				openPara(tag);
			}
		}

		private void closePara(HtmlTag tag)
		{
			if (body.hasActiveBodyElements() && body.isInsidePara())
			{
				ElementPara para = body.getParaOn();
				body.addElement(new ElementParaEnd(para), tag);
			}
		}

		/// <summary>Text goes in the open paragraph (one is opened when none is), after the char formatting in force.</summary>
		private void addText(HtmlTag tag)
		{
			string text = tag.getText();
			if (text == null || java.lang.String.instancehelper_length(text) == 0)
			{
				return;
			}
			if (!body.hasActiveBodyElements())
			{
				// text between rows or cells of a table has no place in the model
				return;
			}
			ensurePara(tag);
			if (charChanged || body.getCharOn() == null)
			{
				body.addElement(new HtmlChar(charOn, tag), tag);
				charChanged = false;
			}
			body.addElement(new ElementText(text), tag);
		}
	}
}
