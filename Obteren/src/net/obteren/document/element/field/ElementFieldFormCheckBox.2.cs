/*
 * Models a checkbox form field on top of the base form-field parsing. It reads the default state,
 * checked state, size and automatic sizing from the w:checkBox part of ffData. When the field body
 * holds no text, the parsing constructor appends a Wingdings glyph run showing the current state
 * and sets acta. getExtent measures that glyph to give a box, and setChecked updates both the
 * stored state and the ffData XML. The checked field has three states, so isChecked falls back to
 * defaultState until a value is read, copied or set.
 */
using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Runtime.Serialization;
using IKVM.Attributes;
using IKVM.Runtime;
using global::java.io;
using global::java.lang;
using global::java.util;
using global::net.obteren;
using global::net.obteren.document;
using global::net.obteren.document.element;
using global::net.obteren.document.element.field;
using global::net.obteren.env;
using global::net.obteren.env.xml;
using global::net.obteren.format;
using global::net.obteren.util;
using global::net.obteren.xmlreport;
using String = global::java.lang.String;

namespace net.obteren.document.element.field
{
    [Serializable] 
    [Implements(new string[] { "net.obteren.document.element.IElementFormCheckBox" })]
    public partial class ElementFieldFormCheckBox
      : ElementFieldForm
      , IElementFormCheckBox
      , IElementForm
    {
        // Defaults are checked unset (2), defaultState false, size 20 and automatic sizing on.
        // readProperty receives each current value, so an absent element leaves that value
        // unchanged.
        [LineNumberTable(new byte[] 
    {
      4, 237, 49, 103, 103, 104, 231, 78, 102, 150, 
      151, 155, 99, 114, 173, 151, 124, 114, 135, 223, 
      7, 2, 98, 208, 114, 105, 105, 101, 129, 98, 
      99, 104, 127, 3, 102, 104, 113, 105, 127, 2, 
      106, 103
    }), MethodImpl(MethodImplOptions.NoInlining)]
        [Throws(new string[] { "net.obteren.format.TemplateParseException", "net.obteren.env.xml.TinyException" })]
        protected internal ElementFieldFormCheckBox(string ffData, ElementChar charField, string instrText, ListBody body)
          : base(ffData, charField, instrText, body)
        {          
            this.@checked = 2;
            this.defaultState = false;
            this.size = 20;
            this.sizeAuto = true;
            try
            {
                if (ffData != null)
                {
                    TinyDocument xml = TinyDocument.load(new ByteArrayInputStream(String.instancehelper_getBytes(ffData, "UTF8")));
                    this.defaultState = readProperty(xml, "/w:ffData/w:checkBox/w:default", this.defaultState);
                    // w:checked is looked up first because readProperty would return defaultState
                    // for a missing element and overwrite the unset marker. If the element is
                    // present but has no w:val, checked takes defaultState.
                    TinyElement checkedElement = (TinyElement)xml.selectSingleNode("w", "http://schemas.openxmlformats.org/wordprocessingml/2006/main", "/w:ffData/w:checkBox/w:checked");
                    if (checkedElement != null)
                    {
                        int checkedValue = readProperty(xml, "/w:ffData/w:checkBox/w:checked", this.defaultState) ? 1 : 0;
                        this.@checked = checkedValue != 0 ? 1 : 0;
                    }
                    TinyNode sizeNode = xml.selectSingleNode("w", "http://schemas.openxmlformats.org/wordprocessingml/2006/main", "/w:ffData/w:checkBox/w:size/@w:val");
                    if (sizeNode != null && sizeNode.getText() != null && String.instancehelper_length(sizeNode.getText()) > 0)
                    {
                        // A non-numeric w:size value makes Integer.parseInt throw a
                        // NumberFormatException, which is not caught here.
                        this.size = Integer.parseInt(sizeNode.getText());
                        this.sizeAuto = false;
                    }
                    // A w:sizeAuto element overrides the value set above. With no w:sizeAuto
                    // element the value set above stays.
                    this.sizeAuto = readProperty(xml, "/w:ffData/w:checkBox/w:sizeAuto", this.sizeAuto);
                }
            }
            catch (UnsupportedEncodingException ex)
            {
                // As in the base constructor, an encoding failure is rethrown as a
                // TemplateParseException carrying the fragment text.
                throw new TemplateParseException(ex, 2, ffData, 0);
            }
            // If the body already contains any ElementText, the constructor returns here. acta
            // then stays false and the body is left unchanged.
            Iterator iterator = body.iterator();
            while (iterator.hasNext())
            {
                if (iterator.next() is ElementText)
                {
                    TRAP.trap();
                    return;
                }
            }
            // The original run character is kept and appended after the glyph, so the body ends
            // with the original formatting element. Only the copy gets the Wingdings font.
            ElementChar endChar = charField;
            charField = new ElementChar(charField);
            charField.setFont(charField.getFullyPopulatedFont().dupWithOverrides("Wingdings", "Wingdings", null, null, null, null, null, null, null));
            charField.clearCache();
            // An explicit font size is set only when w:size was read and no later w:sizeAuto
            // turned automatic sizing back on.
            if (!this.isSizeAuto())
                charField.setFontSize(Integer.valueOf(this.size));
            body.add(charField);
            // The glyph is chosen from isChecked at construction time, so an unset checked state
            // shows the glyph for defaultState.
            body.add(new ElementText(!this.isChecked() ? "\uF06F" : "\uF078"));
            body.add(endChar);
            // Marks that the body text was produced here rather than taken from the document.
            this.acta = true;
        }

        public virtual bool isSizeAuto()
        {
            return this.sizeAuto;
        }

        // checked 1 gives true and 0 gives false. Any other value, such as the initial 2, gives
        // defaultState. For example, a field with only w:default set to "1" reports checked.
        [LineNumberTable(new byte[] { 160, 70, 113, 105, 98, 104, 98 }), MethodImpl(MethodImplOptions.NoInlining)]
        public virtual bool isChecked()
        {
            TRAP.trap((this.@checked != 0 ? 0 : 1) != 0);
            if (this.@checked == 1)
            {
                return true;
            }
            if (this.@checked == 0)
                return false;
            return this.defaultState;
        }

        // Resets to the same defaults as the parsing constructor, then takes all four checkbox
        // values from src. The base constructor has already copied the form and body state
        // according to copyMode.
        [LineNumberTable(new byte[] { 65, 234, 159, 180, 103, 103, 104, 231, 160, 74, 108, 108, 108, 108 }), MethodImpl(MethodImplOptions.NoInlining)]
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

        // Only copyBody is passed on as the copy mode; copyProps is not used.
        [LineNumberTable(131), MethodImpl(MethodImplOptions.NoInlining)]
        public virtual ElementFieldFormCheckBox duplicate(int copyProps, int copyBody)
        {
            return new ElementFieldFormCheckBox(this, copyBody);
        }

        // Walks the body in order and remembers the most recent ElementChar, so each ElementText
        // is measured with the font name and calculated size of the run before it. The box side is
        // half the layout ascent converted with ptsToTwips. The box sits at the text's x position
        // with its bottom on the line baseline. With several texts the last one wins, and with
        // none the result is null.
        [LineNumberTable(new byte[] 
    {
      95, 130, 98, 124, 135, 104, 135, 107, 136, 105, 
      104, 127, 11, 149, 132, 154, 133, 99, 162, 111, 
      113, 111
    }), MethodImpl(MethodImplOptions.NoInlining)]
        [Throws(new string[] { "java.io.IOException", "net.obteren.env.OutputLimitationException" })]
        public override RectangleInt getExtent(ElementLine line)
        {
            RectangleInt extent = null;
            ElementChar lastChar = null;
            // DocIterator's static initialization is run before an iterator over the body is
            // created.
            DocIterator.__clinit();
            DocIterator docIterator = new DocIterator(this.body);
            while (docIterator.hasNext())
            {
                Element e = docIterator.next();
                if (e is ElementChar)
                    lastChar = (ElementChar)e;
                if (e is ElementText)
                {
                    ElementText elementText = (ElementText)e;
                    net.obteren.xmlreport.TextFormatter textFormatter = new net.obteren.xmlreport.TextFormatter(0, null);
                    TextBlockLayout layout = textFormatter.getLayout(elementText.getText(), e.findDocHeader().getFont(lastChar.getFontName()).getName(), lastChar.getCalculatedFontSize(), 0);
                    int boxHeight = net.obteren.util.Convert.ptsToTwips((float)(layout.getAscent() / 2f));
                    int boxWidth = boxHeight;
                    extent = new RectangleInt(elementText.getXPos(), line.getBaseline() - boxHeight, boxWidth, boxHeight);
                }
            }
            if (extent == null)
                return null;
            // Centers a square on the box's vertical middle. For example, with width 40 and height
            // 20, diff is 20, so y moves up 10 and height becomes 40. An odd diff loses its
            // remainder in diff / 2. Because width equals height above, diff is 0 here and the box
            // is unchanged.
            int diff = extent.width - extent.height;
            extent.y -= diff / 2;
            extent.height += diff;
            return extent;
        }

        // checked is set to 1 or 0 before the XML work, so isChecked reflects the call even if the
        // update fails. Any exception while loading or editing, such as a missing w:ffData root,
        // is caught and leaves ffData as it was.
        [LineNumberTable(new byte[] 
    { 
      159, 93, 162, 237, 69, 123, 123, 123, 99, 101, 
      145, 124, 100, 101, 180, 115, 113, 159, 2, 223, 
      3, 2, 97, 133
    }), MethodImpl(MethodImplOptions.NoInlining)]
        public virtual void setChecked(bool isChecked)
        {
            int checkedValue = isChecked ? 1 : 0;
            this.@checked = checkedValue != 0 ? 1 : 0;
            try
            {
                TinyDocument xml = TinyDocument.load(new ByteArrayInputStream(String.instancehelper_getBytes(this.ffData, "UTF8")));
                TinyElement ffDataElement = (TinyElement)xml.selectSingleNode("w", "http://schemas.openxmlformats.org/wordprocessingml/2006/main", "/w:ffData");
                // Missing w:checkBox and w:default elements are created, so the new value always
                // has an element to go into.
                TinyElement checkBoxElement = (TinyElement)ffDataElement.selectSingleNode("w", "http://schemas.openxmlformats.org/wordprocessingml/2006/main", "w:checkBox");
                if (checkBoxElement == null)
                {
                    TRAP.trap();
                    checkBoxElement = ffDataElement.addElement("http://schemas.openxmlformats.org/wordprocessingml/2006/main", "w:checkBox");
                }
                TinyElement defaultElement = (TinyElement)checkBoxElement.selectSingleNode("w", "http://schemas.openxmlformats.org/wordprocessingml/2006/main", "w:default");
                if (defaultElement == null)
                {
                    TRAP.trap();
                    defaultElement = checkBoxElement.addElement("http://schemas.openxmlformats.org/wordprocessingml/2006/main", "w:default");
                }
                else if (defaultElement.containsAttribute("w:val", "http://schemas.openxmlformats.org/wordprocessingml/2006/main"))
                    defaultElement.removeAttribute("w:val", "http://schemas.openxmlformats.org/wordprocessingml/2006/main");
                // Any existing w:val was removed above, so this attribute replaces it rather than
                // duplicating it. The state is written into w:default, not w:checked.
                defaultElement.addAttribute("w:val", "http://schemas.openxmlformats.org/wordprocessingml/2006/main", checkedValue == 0 ? "0" : "1");
                // The edited document is serialized back into ffData, where getFfData and later
                // copies see it.
                this.ffData = xml.buildString(false);
            }
            catch (System.Exception)
            {
                TRAP.trap();
            }
        }

        public virtual int getSize()
        {
            return this.size;
        }

        // Starts from the same defaults as the other constructors, and each nullable holder value
        // overrides only when present. checked is taken as a raw int, so 0, 1 and any other value
        // keep their isChecked meaning.
        [LineNumberTable(new byte[] { 160, 133, 233, 159, 48, 103, 103, 104, 231, 160, 206, 121, 121, 121, 121 }), MethodImpl(MethodImplOptions.NoInlining)]
        public ElementFieldFormCheckBox(atweb.ElementFieldFormCheckBoxFields fields)
          : base(fields)
        {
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

        // Forwards to the checkbox duplicate, so calls through the Element-returning signature get
        // an ElementFieldFormCheckBox copy.
        [Modifiers(Modifiers.Public | Modifiers.Bridge | Modifiers.Synthetic), EditorBrowsable(EditorBrowsableState.Never), MethodImpl(MethodImplOptions.NoInlining), LineNumberTable(24)]
        public override Element __nc300ce21ddeb9bdf232e1829(int i1, int i2)
        {
            return duplicate(i1, i2);
        }

        // Restores the instance through the base serialization constructor; no checkbox field is
        // set here.
        [HideFromJava]
        protected ElementFieldFormCheckBox(SerializationInfo info, StreamingContext context)
          : base(info, context)
        {
        }
    }
}
