/*
 * Specializes the combo-box control for drop-down lists, whose choices are read from
 * w:dropDownList in the control's properties XML. The base constructor runs first and parses
 * w:comboBox. This constructor then parses sdtPr again and overwrites items and indexResult with
 * its own results. Because isListOnly returns true, the inherited setListEntries writes choices
 * back under w:dropDownList. The inherited getExtent, getDefaultTextValue and list accessors then
 * work on the items set here.
 */
using System;
using System.Runtime.Serialization;

namespace net.obteren.document.element.content_control
{
    [Serializable]
    public class ElementContentControlDropDownList : ElementContentControlComboBox
    {
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining), global::IKVM.Attributes.LineNumberTable(new byte[]
        {
            159, 169, 173, 150, 118, 102, 113, 98, 113, 110, 
            121, 106, 109, 100, 98, 130, 172, 103, 103, 114, 
            110, 105, 98, 127, 5, 98, 110, 114, 104, 226, 
            61, 251, 74, 226, 60, 129, 101, 140
        })]
        public ElementContentControlDropDownList(int mode, string sdtPr, string sdtEndPr, global::net.obteren.document.ListBody body) : base(mode, sdtPr, sdtEndPr, body)
        {

            try
            {
                net.obteren.env.xml.TinyDocument tinyDocument = net.obteren.env.xml.TinyDocument.load(new java.io.ByteArrayInputStream(java.lang.String.instancehelper_getBytes(sdtPr, "UTF8")));
                // Only w:listItem children of w:dropDownList inside w:sdtPr are read.
                net.obteren.env.xml.TinyList tinyList = tinyDocument.selectNodes("w", "http://schemas.openxmlformats.org/wordprocessingml/2006/main", "//w:sdtPr/w:dropDownList/w:listItem");
                if (tinyList != null)
                {
                    this.items = new string[tinyList.size()];
                    int index = 0;
                    java.util.Iterator iterator = tinyList.iterator();
                    while (iterator.hasNext())
                    {
                        net.obteren.env.xml.TinyElement tinyElement = (net.obteren.env.xml.TinyElement)iterator.next();
                        // Unlike the combo box, only w:displayText is used and w:value is never
                        // consulted. A missing display text becomes "" rather than null, so an
                        // item with only a value contributes an empty choice.
                        this.items[index] = tinyElement.getAttribute("w:displayText", "http://schemas.openxmlformats.org/wordprocessingml/2006/main");
                        if (this.items[index] == null)
                        {
                            this.items[index] = "";
                        }
                        index++;
                    }
                }
                else
                {
                    this.items = new string[0];
                }
                this.indexResult = -1;
                string text = "";
                // The body's own iterator is walked here instead of a DocIterator. Every
                // ElementText it returns is joined in order to form the text matched against the
                // choices.
                java.util.Iterator bodyIterator = body.iterator();
                while (bodyIterator.hasNext())
                {
                    net.obteren.document.element.Element element = (net.obteren.document.element.Element)bodyIterator.next();
                    if (element is net.obteren.document.element.ElementText)
                    {
                        text = text + ((net.obteren.document.element.ElementText)element).getText();
                    }
                }
                // indexResult is the first exact match or -1, so with items {"Yes","No"} and body
                // text "No" it becomes 1.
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
                // Exceptions mapped to java.lang.Exception leave the list empty, replacing
                // whatever the base constructor had read. Other exceptions are rethrown.
                java.lang.Exception mapped = global::IKVM.Runtime.ByteCodeHelper.MapException<java.lang.Exception>(ex, global::IKVM.Runtime.ByteCodeHelper.MapFlags.Unused);
                if (mapped == null)
                {
                    throw;
                }
                net.obteren.env.TRAP.trap();
                this.items = new string[0];
            }
        }

        /// <summary>
        /// Accepts any ElementContentControlComboBox as source, so a plain combo box can be copied
        /// into a drop-down list. items and indexResult come from the base copy constructor.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining), global::IKVM.Attributes.LineNumberTable(new byte[]
        {
            20, 106
        })]
        public ElementContentControlDropDownList(net.obteren.document.element.content_control.ElementContentControlComboBox src, int copyBody) : base(src, copyBody)
        {
        }

        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining), global::IKVM.Attributes.LineNumberTable(82)]
        public virtual net.obteren.document.element.content_control.ElementContentControlDropDownList duplicate(int copyProps, int copyBody)
        {
            return new net.obteren.document.element.content_control.ElementContentControlDropDownList(this, copyBody);
        }

        public override bool isListOnly()
        {
            return true;
        }

        /// <summary>
        /// Forwards to this class's duplicate, so copies made through the Element type stay
        /// ElementContentControlDropDownList instances.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining), global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Bridge | global::IKVM.Attributes.Modifiers.Synthetic), global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never), global::IKVM.Attributes.LineNumberTable(new byte[]
        {
            16
        })]
        public override net.obteren.document.element.Element __nc300ce21ddeb9bdf232e1829(int copyProps, int copyBody)
        {
            return this.duplicate(copyProps, copyBody);
        }

        [global::IKVM.Attributes.HideFromJava]
        protected ElementContentControlDropDownList(SerializationInfo info, StreamingContext context) : base(info, context)
        {
        }
    }
}
