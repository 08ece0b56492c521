/*
 * Models a combo-box content control whose choices and current selection come from the control's
 * properties XML and its body. The constructor parses sdtPr for w:listItem entries, joins the
 * body's text runs, and looks that text up among the choices to set the selected index.
 * setListEntries later rewrites both the in-memory choices and the w:listItem elements stored in
 * sdtPr. getExtent sizes the control from its widest text run and its longest choice. isListOnly
 * is the switch a subclass overrides so the same code writes w:dropDownList instead of w:comboBox.
 */
using System;
using System.Runtime.Serialization;

namespace net.obteren.document.element.content_control
{
    [Serializable]
    [global::IKVM.Attributes.Implements(new string[] { "net.obteren.document.element.IElementFormDropDown" })]
    public partial class ElementContentControlComboBox : ElementContentControlForm, net.obteren.document.element.IElementFormDropDown, net.obteren.document.element.IElementForm
    {
        // Index into items of the first choice whose text equals the body's text, or -1 when none
        // matches. The main and copy constructors set it, and setListEntries leaves it unchanged.
        internal int indexResult;
        // Choice strings in document order. The array is empty when parsing fails or selectNodes
        // returns null. The copy constructor and setListEntries store the given array itself, so
        // the reference may be shared with another control or with the caller.
        internal string[] items;

        // Builds items and indexResult after the base constructor has received the same arguments.
        // sdtPr is turned into UTF-8 bytes and parsed as XML, so a string that does not parse ends
        // in the catch block with no choices.
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining), global::IKVM.Attributes.LineNumberTable(new byte[]
        {
            159, 177, 173, 150, 118, 102, 113, 98, 113, 110, 
            115, 100, 115, 110, 98, 130, 172, 103, 103, 105, 
            105, 105, 105, 98, 127, 5, 98, 110, 114, 104, 
            226, 61, 251, 74, 226, 60, 129, 101, 140
        })]
        public ElementContentControlComboBox(int mode, string sdtPr, string sdtEndPr, global::net.obteren.document.ListBody body) : base(mode, sdtPr, sdtEndPr, body)
        {

            try
            {
                net.obteren.env.xml.TinyDocument tinyDocument = net.obteren.env.xml.TinyDocument.load(new java.io.ByteArrayInputStream(java.lang.String.instancehelper_getBytes(sdtPr, "UTF8")));
                // The w prefix is bound to the WordprocessingML namespace for this query, and only
                // w:listItem children of w:comboBox inside w:sdtPr are read.
                net.obteren.env.xml.TinyList tinyList = tinyDocument.selectNodes("w", "http://schemas.openxmlformats.org/wordprocessingml/2006/main", "//w:sdtPr/w:comboBox/w:listItem");
                if (tinyList != null)
                {
                    this.items = new string[tinyList.size()];
                    int itemIndex = 0;
                    java.util.Iterator iterator = tinyList.iterator();
                    while (iterator.hasNext())
                    {
                        net.obteren.env.xml.TinyElement tinyElement = (net.obteren.env.xml.TinyElement)iterator.next();
                        string attribute = tinyElement.getAttribute("w:displayText", "http://schemas.openxmlformats.org/wordprocessingml/2006/main");
                        // Each choice is its w:displayText, falling back to w:value when the
                        // display text is absent. An item with display text "Red" and value "r"
                        // contributes "Red"; one with only value "r" contributes "r".
                        if (attribute == null)
                        {
                            attribute = tinyElement.getAttribute("w:value", "http://schemas.openxmlformats.org/wordprocessingml/2006/main");
                        }
                        this.items[itemIndex++] = attribute;
                    }
                }
                else
                {
                    this.items = new string[0];
                }
                this.indexResult = -1;
                // The body's current text is every ElementText reached by DocIterator, joined in
                // order, so runs "Gr" and "een" give "Green".
                string text = "";
                net.obteren.document.DocIterator docIterator = new net.obteren.document.DocIterator(body);
                while (docIterator.hasNext())
                {
                    net.obteren.document.element.Element element = docIterator.next();
                    if (element is net.obteren.document.element.ElementText)
                    {
                        text = text + ((net.obteren.document.element.ElementText)element).getText();
                    }
                }
                // The first exact, case-sensitive match wins. With items {"Red", "Green", "Green"}
                // and text "Green", indexResult is 1. An empty body matches only a choice that is
                // itself the empty string.
                for (int i = 0; i < this.items.Length; i++)
                {
                    if (java.lang.String.instancehelper_equals(this.items[i], text))
                    {
                        this.indexResult = i;
                        break;
                    }
                }
            }
            catch (global::System.Exception ex)
            {
                // Exceptions that map to java.lang.Exception fall through to the handler below,
                // which leaves the control with no choices. Any other exception is rethrown
                // unchanged.
                java.lang.Exception mapped = global::IKVM.Runtime.ByteCodeHelper.MapException<java.lang.Exception>(ex, global::IKVM.Runtime.ByteCodeHelper.MapFlags.Unused);
                if (mapped == null)
                {
                    throw;
                }
                net.obteren.env.TRAP.trap();
                this.items = new string[0];
            }
        }

        // The base handles the shared state according to copyBody. items and indexResult are then
        // taken from src, and the items array is the same object as src's, not a copy.
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining), global::IKVM.Attributes.LineNumberTable(new byte[]
        {
            29, 106, 108, 108
        })]
        public ElementContentControlComboBox(net.obteren.document.element.content_control.ElementContentControlComboBox src, int copyBody) : base(src, copyBody)
        {

            this.items = src.items;
            this.indexResult = src.indexResult;
        }

        // copyProps is not passed on, so the result depends only on this control and copyBody.
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining), global::IKVM.Attributes.LineNumberTable(104)]
        public virtual net.obteren.document.element.content_control.ElementContentControlComboBox duplicate(int copyProps, int copyBody)
        {
            return new net.obteren.document.element.content_control.ElementContentControlComboBox(this, copyBody);
        }

        // Returns the paragraph text only when it is free text. The body must hold an element of
        // type 6, which is cast to ElementPara, and its full text must be non-empty and equal to
        // no choice. With items {"Red","Green"}, text "Blue" returns "Blue", while "Red" or ""
        // return null. A body without such an element also returns null.
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining), global::IKVM.Attributes.LineNumberTable(new byte[]
        {
            35, 110, 114, 103, 127, 3, 173
        })]
        public virtual string getDefaultTextValue()
        {
            if (this.body.containsElementType(6))
            {
                string allText = ((net.obteren.document.element.ElementPara)this.body.getElementOfType(6)).getAllText();
                // The choices are copied into a java.util.List so that contains can test
                // membership with equals.
                java.util.List list = (java.util.List)java.util.Arrays.stream(this.items).collect(java.util.stream.Collectors.toList());
                if (!list.contains(allText))
                {
                    if (java.lang.String.instancehelper_isEmpty(allText))
                    {
                        return null;
                    }
                    return allText;
                }
            }
            return null;
        }

        // Fixed at -1, so no default choice is ever reported.
        public virtual int getIndexDefault()
        {
            return -1;
        }

        public virtual int getIndexResult()
        {
            return this.indexResult;
        }

        // Returns the internal array itself, so changes the caller makes to its elements reach the
        // control.
        public virtual string[] getListEntries()
        {
            return this.items;
        }

        // Replaces the choices in memory and in sdtPr. Every entry is written as both
        // w:displayText and w:value. The XML is rewritten under w:comboBox, or w:dropDownList for
        // a drop-down list, so it is the reader of the control's own type that sees the new
        // choices.
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining), global::IKVM.Attributes.LineNumberTable(new byte[]
        {
            90, 231, 69, 123, 123, 123, 99, 101, 177, 103, 
            113, 110, 115, 104, 130, 105, 114, 118, 246, 61, 
            232, 70, 191, 3, 2, 97, 133
        })]
        public virtual void setListEntries(string[] entries)
        {
            // items is replaced first, so a caught failure below still leaves the new choices in
            // memory while sdtPr keeps its old text.
            this.items = entries;
            try
            {

                net.obteren.env.xml.TinyDocument tinyDocument = net.obteren.env.xml.TinyDocument.load(new java.io.ByteArrayInputStream(java.lang.String.instancehelper_getBytes(this.sdtPr, "UTF8")));
                // Absolute path to the root w:sdtPr element. The child that holds the choices is
                // then found by the name chosen from isListOnly.
                net.obteren.env.xml.TinyElement tinyElement = (net.obteren.env.xml.TinyElement)tinyDocument.selectSingleNode("w", "http://schemas.openxmlformats.org/wordprocessingml/2006/main", "/w:sdtPr");
                // When sdtPr has no such element, one is created so the new items have a
                // parent.
                string listName = this.isListOnly() ? "w:dropDownList" : "w:comboBox";
                net.obteren.env.xml.TinyElement listElement = (net.obteren.env.xml.TinyElement)tinyElement.selectSingleNode("w", "http://schemas.openxmlformats.org/wordprocessingml/2006/main", listName);
                if (listElement == null)
                {
                    net.obteren.env.TRAP.trap();
                    listElement = tinyElement.addElement("http://schemas.openxmlformats.org/wordprocessingml/2006/main", listName);
                }
                // Every existing child whose local name is listItem is removed, whatever its
                // prefix. Other children of the list element are kept.
                net.obteren.env.xml.TinyList tinyList = listElement.children();
                java.util.Iterator iterator = tinyList.iterator();
                while (iterator.hasNext())
                {
                    net.obteren.env.xml.TinyNode tinyNode = (net.obteren.env.xml.TinyNode)iterator.next();
                    if (java.lang.String.instancehelper_equals(tinyNode.getLocalName(), "listItem"))
                    {
                        tinyNode.remove();
                    }
                }
                // New entries are appended in array order, so {"A","B"} ends the list element with
                // listItem A then listItem B. An empty array leaves it with no items.
                for (int i = 0; i < entries.Length; i++)
                {
                    net.obteren.env.xml.TinyElement listItem = listElement.addElement("http://schemas.openxmlformats.org/wordprocessingml/2006/main", "w:listItem");
                    listItem.addAttribute("w:displayText", "http://schemas.openxmlformats.org/wordprocessingml/2006/main", entries[i]);
                    listItem.addAttribute("w:value", "http://schemas.openxmlformats.org/wordprocessingml/2006/main", entries[i]);
                }
                // sdtPr is replaced only after the whole rewrite succeeds. On a caught exception
                // it keeps its earlier text.
                this.sdtPr = tinyDocument.buildString(false);
            }
            catch (global::System.Exception ex)
            {
                java.lang.Exception mapped = global::IKVM.Runtime.ByteCodeHelper.MapException<java.lang.Exception>(ex, global::IKVM.Runtime.ByteCodeHelper.MapFlags.Unused);
                if (mapped == null)
                {
                    throw;
                }
                net.obteren.env.TRAP.trap();
            }
        }

        // False here. The drop-down list subclass returns true, which makes setListEntries write
        // under w:dropDownList instead of w:comboBox.
        public virtual bool isListOnly()
        {
            return false;
        }

        // Takes the base extent and makes it 25% taller. The width is then set to fit the longest
        // of the widest text run and every choice, plus fixed margins.
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining), global::IKVM.Attributes.LineNumberTable(new byte[]
        {
            160, 75, 168, 185, 98, 98, 124, 104, 105, 104, 
            130, 105, 98, 99, 104, 130, 105, 111, 99, 133, 
            115, 110, 55, 200, 99, 101, 118, 183, 119, 153, 
            99, 101, 137, 176, 190
        })]
        public override net.obteren.document.RectangleInt getExtent(net.obteren.document.element.ElementLine line)
        {
            net.obteren.document.RectangleInt extent = base.getExtent(line);
            // f2i truncates toward zero, so a height of 250 becomes 312 (from 312.5).
            extent.height = global::IKVM.Runtime.ByteCodeHelper.f2i((float)(extent.height * 1.25f));
            // After the loop, elementText is the run with the largest getWidth, the first one on
            // ties. elementChar is the last ElementChar met, and other element kinds are skipped.
            net.obteren.document.element.ElementText elementText = null;
            net.obteren.document.element.ElementChar elementChar = null;
            net.obteren.document.DocIterator.__clinit();
            net.obteren.document.DocIterator docIterator = new net.obteren.document.DocIterator(this.body);
            while (docIterator.hasNext())
            {
                net.obteren.document.element.Element element = docIterator.next();
                if (element is net.obteren.document.element.ElementChar)
                {
                    elementChar = (net.obteren.document.element.ElementChar)element;
                }
                else
                {
                    if (!(element is net.obteren.document.element.ElementText))
                    {
                        continue;
                    }
                    if (elementText == null)
                    {
                        elementText = (net.obteren.document.element.ElementText)element;
                    }
                    else
                    {
                        net.obteren.document.element.ElementText textRun = (net.obteren.document.element.ElementText)element;
                        if (textRun.getWidth() > elementText.getWidth())
                        {
                            elementText = textRun;
                        }
                    }
                }
            }
            // maxChars is the longest length in characters, taken over the widest run's buffer and
            // every choice. A null choice would fail here.
            int maxChars = (elementText != null) ? elementText.getBuffer().length() : 0;
            for (int i = 0; i < this.items.Length; i++)
            {
                maxChars = java.lang.Math.max(maxChars, java.lang.String.instancehelper_length(this.items[i]));
            }
            // With no text run there is no measured width to scale from, so each character counts
            // as 80 units. maxChars 10 and a base width of 500 give max(500, 800) + 360 = 1160.
            if (elementText == null)
            {
                net.obteren.env.TRAP.trap();
                extent.width = java.lang.Math.max(extent.width, maxChars * 80);
                extent.width = extent.width + 360;
            }
            else
            {
                float charWidth;
                // This is the average width per character of the widest run: a run 600 wide
                // holding 5 characters gives 120. If that run has no width or no characters, the
                // size comes from the last ElementChar's calculated font size times a fixed
                // factor, or 144 when there is none.
                if (elementText.getWidth() > 0 && elementText.getBuffer().length() > 0)
                {
                    charWidth = elementText.getWidth() / (float)elementText.getBuffer().length();
                }
                else if (elementChar == null)
                {
                    net.obteren.env.TRAP.trap();
                    charWidth = 144f;
                }
                else
                {
                    charWidth = elementChar.getCalculatedFontSize() * 4.8636365f;
                }
                // Continuing the example, maxChars 10 gives 1200 + 36 + 360 + 36 = 1632. Unlike
                // the no-run branch, this branch discards the base width.
                extent.width = global::IKVM.Runtime.ByteCodeHelper.f2i(maxChars * charWidth) + 36 + 360 + 36;
            }
            return extent;
        }

        // Forwards to duplicate, so copies made through the Element type are
        // ElementContentControlComboBox instances.
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining), global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Bridge | global::IKVM.Attributes.Modifiers.Synthetic), global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never), global::IKVM.Attributes.LineNumberTable(new byte[]
        {
            21
        })]
        public override net.obteren.document.element.Element __nc300ce21ddeb9bdf232e1829(int copyProps, int copyBody)
        {
            return this.duplicate(copyProps, copyBody);
        }

        // Serialization constructor that only passes info and context to the base.
        [global::IKVM.Attributes.HideFromJava]
        protected ElementContentControlComboBox(SerializationInfo info, StreamingContext context) : base(info, context)
        {
        }
    }
}
