/*
 * Builds a check box form field from its w:ffData fragment and shows it by writing a Wingdings
 * glyph into the field body. The state is kept as an int: 1 is checked, 0 is unchecked and 2 is
 * not given, in which case isChecked falls back to defaultState. getExtent measures the glyph to
 * give the box's rectangle on a line. setChecked changes both the int and the w:default value
 * inside ffData.
 */
using System;
using System.Text;
using net.obteren.env;
using net.obteren.env.xml;
using net.obteren.util;
using net.obteren.format;
using net.obteren.xmlreport;
using System.Runtime.CompilerServices;
using System.Runtime.Serialization;
using IKVM.Attributes;

namespace net.obteren.document.element.field
{
	[Serializable]
	public partial class ElementFieldFormCheckBox : ElementFieldForm, IElementFormCheckBox
	{
		internal int @checked;
		internal bool defaultState;
		internal int size;
		internal bool sizeAuto;

        /// <summary>
        /// Defaults before parsing are: state not given (2), defaultState false, size 20 and
        /// automatic sizing.
        /// </summary>
        protected internal ElementFieldFormCheckBox(System.String ffData, ElementChar charField, System.String instrText, ListBody body) : base(ffData, charField, instrText, body)
		{
			this.@checked = 2;
			this.defaultState = false;
			this.size = 20;
			this.sizeAuto = true;
			try
			{
				if (ffData != null)
				{
					TinyDocument xml = TinyDocument.load(new java.io.ByteArrayInputStream(System.Text.Encoding.UTF8.GetBytes(ffData)));
					this.defaultState = readProperty(xml, "/w:ffData/w:checkBox/w:default", this.defaultState);
					// w:checked is read only when present, with defaultState as the fallback. An
					// element with no w:val therefore takes the default state, and a missing
					// element leaves the state at 2.
					TinyElement el = (TinyElement) xml.selectSingleNode("w", "http://schemas.openxmlformats.org/wordprocessingml/2006/main", "/w:ffData/w:checkBox/w:checked");
					if (el != null)
					{
						bool isOn = readProperty(xml, "/w:ffData/w:checkBox/w:checked", this.defaultState);
						this.@checked = isOn ? 1 : 0;
					}
					// A non-empty w:size value is parsed as an integer and turns sizeAuto off, but
					// an explicit w:sizeAuto read next can switch it back on.
					TinyNode node = xml.selectSingleNode("w", "http://schemas.openxmlformats.org/wordprocessingml/2006/main", "/w:ffData/w:checkBox/w:size/@w:val");
					if (node != null && node.getText() != null && node.getText().Length > 0)
					{
						this.size = System.Int32.Parse(node.getText());
						this.sizeAuto = false;
					}
					this.sizeAuto = readProperty(xml, "/w:ffData/w:checkBox/w:sizeAuto", this.sizeAuto);
				}
			}
			catch (System.IO.IOException e)
			{
				throw new TemplateParseException(e, 2, ffData, 0);
			}

			// If the body already holds any text, the glyph is not added and pseudoText stays
			// false.
			var iter = body.iterator();
			while (iter.hasNext())
			{
				if (iter.next() is ElementText)
				{
					TRAP.trap();
					return;
				}
			}

		    // The body becomes a Wingdings copy of the char element, then the glyph text, then the
		    // unchanged original, so the glyph sits between the two.
		    ElementChar field = charField;
            charField = new ElementChar(charField);
            charField.setFont(charField.getFullyPopulatedFont().dupWithOverrides("Wingdings", "Wingdings", null, null, null, null, null, null, null));
            charField.clearCache();
		    // An explicit size replaces the inherited font size; with automatic sizing the copied
		    // size is kept.
		    if (!isSizeAuto()) charField.setFontSize(java.lang.Integer.valueOf(size));
            body.add(charField);
            // One glyph is written when isChecked is false and another when it is true. The choice
            // is made here at construction, and setChecked does not touch the body.
            body.add(new ElementText(!isChecked() ? "\uf06F" : "\uf078"));
            body.add(field);
			this.pseudoText = true;
		}

        public virtual bool isSizeAuto()
        {
            return this.sizeAuto;
        }

        /// <summary>
        /// Example: checked 2 with defaultState true returns true, and checked 0 returns false
        /// whatever the default.
        /// </summary>
        public virtual bool isChecked()
        {
            TRAP.trap(this.@checked == 0);
            if (this.@checked == 1)
                return true;
            if (this.@checked == 0)
                return false;
            return this.defaultState;
        }

        /// <summary>
        /// Copies the state, default, size and sizing mode; the body is handled by the base
        /// constructor with copyMode.
        /// </summary>
        public ElementFieldFormCheckBox(ElementFieldFormCheckBox src, int copyMode)
            : base(src, copyMode)
        {
            this.@checked = 2;
            this.defaultState = false;
            this.size = 20;
            this.sizeAuto = true;
            this.@checked = src.@checked;
            this.defaultState = src.defaultState;
            this.size = src.size;
            this.sizeAuto = src.sizeAuto;
        }

        public virtual ElementFieldFormCheckBox duplicate(int copyProps, int copyBody)
        {
            return new ElementFieldFormCheckBox(this, copyBody);
        }

        [global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
        [global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Synthetic | global::IKVM.Attributes.Modifiers.Bridge)]
        public override global::net.obteren.document.element.Element __nc300ce21ddeb9bdf232e1829(int i1, int i2)
        {
        	return duplicate(i1, i2);
        }

        /// <summary>
        /// Takes the last text element in the body and the char element seen most recently before
        /// it. It lays the text out in that char's font and calculated size, then builds a square
        /// whose side is half the ascent converted with ptsToTwips, resting on the line's baseline
        /// at the text's x position. It returns null when the body has no text.
        /// </summary>
        public override RectangleInt getExtent(ElementLine line)
        {
            RectangleInt rect = null;
            ElementChar charElement = null;
            {
                DocIterator.__clinit();
                DocIterator iter = new DocIterator(body);
                while (iter.hasNext())
                {
                    Element elem = iter.next();
                    if (elem is ElementChar)
                        charElement = (ElementChar) elem;
                    if (elem is ElementText)
                    {
                        ElementText text = (ElementText) elem;
                        TextFormatter formatter = new TextFormatter(0, null);
                        DocHeader header = elem.findDocHeader();
                        TextBlockLayout layout = formatter.getLayout(text.getText(), header.getFont(charElement.getFontName()).getName(), charElement.getCalculatedFontSize(), 0);
                        int height = net.obteren.util.Convert.ptsToTwips((float) (layout.getAscent() / 2f));
                        int width = height;
                        rect = new RectangleInt(text.getXPos(), line.getBaseline() - height, width, height);
                    }
                }
            }
            if (rect == null)
                return null;
            // Grows the height to the width while keeping the vertical centre. For example, width
            // 200 and height 180 give a delta of 20, so y moves up 10 and height becomes 200.
            int delta = rect.width - rect.height;
            rect.y -= delta / 2;
            rect.height += delta;
            return rect;
        }

		/// <summary>
		/// The in-memory state always changes, even when rewriting ffData fails.
		/// </summary>
		public virtual void setChecked(bool isChecked)
        {
            int newChecked=(isChecked?1:0);
            this.@checked = newChecked == 0 ? 0 : 1;
            try
            {
                TinyDocument xml = TinyDocument.load(new java.io.ByteArrayInputStream(System.Text.Encoding.UTF8.GetBytes(this.ffData)));
                TinyElement el = (TinyElement)xml.selectSingleNode("w", "http://schemas.openxmlformats.org/wordprocessingml/2006/main", "/w:ffData");
                // A missing w:checkBox or w:default element is created so the value can be
                // written.
                TinyElement checkBoxElement = (TinyElement)el.selectSingleNode("w", "http://schemas.openxmlformats.org/wordprocessingml/2006/main", "w:checkBox");
                if (checkBoxElement == null)
                {
                    TRAP.trap();
                    checkBoxElement = el.addElement("http://schemas.openxmlformats.org/wordprocessingml/2006/main", "w:checkBox");
                }
                TinyElement defaultElement = (TinyElement)checkBoxElement.selectSingleNode("w", "http://schemas.openxmlformats.org/wordprocessingml/2006/main", "w:default");
                if (defaultElement == null)
                {
                    TRAP.trap();
                    defaultElement = checkBoxElement.addElement("http://schemas.openxmlformats.org/wordprocessingml/2006/main", "w:default");
                }
                else if (defaultElement.containsAttribute("w:val", "http://schemas.openxmlformats.org/wordprocessingml/2006/main"))
                {
                    defaultElement.removeAttribute("w:val", "http://schemas.openxmlformats.org/wordprocessingml/2006/main");
                }
                defaultElement.addAttribute("w:val", "http://schemas.openxmlformats.org/wordprocessingml/2006/main", (newChecked == 0 ? "0" : "1"));
                // ffData is replaced by the edited fragment; defaultState itself is not updated.
                this.ffData = xml.buildString(false);
            }
            catch (System.Exception ex)
            {
                // Any failure, such as a null ffData or a parse error, is swallowed and ffData
                // keeps its old text.
                TRAP.trap();
            }
		}

        public virtual int getSize()
        {
            return this.size;
        }

        [LineNumberTable(new byte[] { 160, 133, 233, 159, 48, 103, 103, 104, 231, 160, 206, 121, 121, 121, 121 }), MethodImpl(MethodImplOptions.NoInlining)]
        public ElementFieldFormCheckBox(atweb.ElementFieldFormCheckBoxFields fields)
          : base(fields)
        {
            // Uses the same defaults as the parsing constructor, and each non-null holder value
            // overrides one of them.
            this.@checked = 2;
            this.defaultState = false;
            this.size = 20;
            this.sizeAuto = true;
            if (fields.@checked != null)
            {
                this.@checked = fields.@checked.intValue();
            }
            if (fields.defaultState != null)
            {
                this.defaultState = fields.defaultState.booleanValue();
            }
            if (fields.size != null)
            {
                this.size = fields.size.intValue();
            }
            if (fields.sizeAuto != null)
            {
                this.sizeAuto = fields.sizeAuto.booleanValue();
            }
        }

        [HideFromJava]
        protected ElementFieldFormCheckBox(SerializationInfo info, StreamingContext context)
          : base(info, context)
        {
        }
	}
}
