/*
 * Represents a form field whose settings come from a w:ffData XML fragment in the WordprocessingML
 * namespace. The parsing constructor stores the raw fragment and loads it with TinyDocument. It
 * then reads the enabled flag through readProperty and the field name from w:name. Other
 * constructors rebuild the same state by copying another instance, from an
 * atweb.ElementFieldFormFields holder, or from serialization data. Subclasses reuse readProperty
 * and the stored ffData string for their own settings.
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
using global::net.obteren.env;
using global::net.obteren.env.xml;
using global::net.obteren.format;
using String = global::java.lang.String;

namespace net.obteren.document.element.field
{
    
    [Serializable]
    [Implements(new string[] { "net.obteren.document.element.IElementForm" })]
    public partial class ElementFieldForm
      : ElementField
      , IElementForm
    {
        // Reads an on/off property from the element at xpath. Its w:val, trimmed and lowercased,
        // gives true only for "1", "on" or "true". A missing element, or a missing or empty w:val,
        // returns defaultValue. Any other value, such as "0", "off" or "yes", returns false.
        [LineNumberTable(new byte[]
    {
      159, 122, 66, 119, 99, 101, 130, 113, 107, 98, 
      108
    }), MethodImpl(MethodImplOptions.NoInlining)]
        protected internal static bool readProperty(TinyDocument xml, string xpath, bool defaultValue)
        {
            int defaultFlag = defaultValue ? 1 : 0;
            TinyElement element = (TinyElement)xml.selectSingleNode("w", "http://schemas.openxmlformats.org/wordprocessingml/2006/main", xpath);
            if (element == null)
            {
                TRAP.trap();
                return defaultFlag != 0;
            }
            string attribute = element.getAttribute("w:val", "http://schemas.openxmlformats.org/wordprocessingml/2006/main");
            if (attribute == null || String.instancehelper_length(attribute) == 0)
            {
                return defaultFlag != 0;
            }
            attribute = String.instancehelper_toLowerCase(String.instancehelper_trim(attribute));
            if (!(String.instancehelper_equals(attribute, "1") | String.instancehelper_equals(attribute, "on") | String.instancehelper_equals(attribute, "true")))
                return false;
            return true;
        }

        [HideFromJava]
        protected ElementFieldForm(SerializationInfo info, StreamingContext context)
          : base(info, context)
        {
        }

        // The base constructor first copies its own state according to copyMode, then the four
        // form-field values are taken from src. ffData is a string, so both instances hold the
        // same text.
        [LineNumberTable(new byte[]
    {
      9, 234, 22, 231, 107, 108, 108, 108, 108
    }), MethodImpl(MethodImplOptions.NoInlining)]
        public ElementFieldForm(ElementFieldForm src, int copyMode)
          : base(src, copyMode)
        {
              
            enabled = true;
            enabled = src.enabled;
            name = src.name;
            ffData = src.ffData;
            acta = src.acta;
        }

        // Only copyBody reaches the copy constructor, as its copyMode; copyProps is not used here.
        [LineNumberTable(75), MethodImpl(MethodImplOptions.NoInlining)]
        public virtual ElementFieldForm duplicate(int copyProps, int copyBody)
        {
            return new ElementFieldForm(this, copyBody);
        }

        // Starts with enabled true, acta false and no name, and a null ffData returns at once with
        // those values. Otherwise the fragment is encoded as UTF-8 and loaded. A malformed
        // fragment can raise the declared TinyException, and an encoding failure is rethrown as a
        // TemplateParseException that carries the fragment text.
        [LineNumberTable(new byte[]
    {
      159, 174, 237, 49, 231, 80, 103, 135, 99, 161, 
      118, 119, 113, 118, 99, 110, 183, 2, 98, 144
    }), MethodImpl(MethodImplOptions.NoInlining)]
        [Throws(new string[] { "net.obteren.env.xml.TinyException", "net.obteren.format.TemplateParseException" })]
        protected internal ElementFieldForm(string ffData, ElementChar charField, string instrText, ListBody body)
          : base(false, charField, instrText, body)
        {
              
            enabled = true;
            this.ffData = ffData;
            acta = false;
            if (ffData == null)
                return;
            try
            {
                TinyDocument xml = TinyDocument.load(new ByteArrayInputStream(String.instancehelper_getBytes(ffData, "UTF8")));
                // Passing the current value as the default keeps enabled true when w:enabled is
                // absent or has no w:val.
                enabled = readProperty(xml, "/w:ffData/w:enabled", enabled);
                TRAP.trap((enabled ? 0 : 1) != 0);
                TinyNode singleNode = xml.selectSingleNode("w", "http://schemas.openxmlformats.org/wordprocessingml/2006/main", "/w:ffData/w:name/@w:val");
                // Without a w:name/@w:val attribute the name stays null.
                if (singleNode != null)
                    name = singleNode.getText();
                else
                    TRAP.trap();
            }
            catch (UnsupportedEncodingException ex)
            {
                throw new TemplateParseException(ex, 2, ffData, 0);
            }
        }

        public virtual bool isEnabled()
        {
            return enabled;
        }

        public virtual string getName()
        {
            return name;
        }

        public virtual void setName(string name)
        {
            this.name = name;
        }

        public virtual string getFfData()
        {
            return ffData;
        }

        // acta becomes true in the checkbox constructor after it appends its own glyph text to the
        // body; otherwise it is false unless copied or supplied through the fields holder.
        public virtual bool isPsuedoText()
        {
            return acta;
        }

        // Each nullable holder value overrides only when present. Otherwise enabled stays true,
        // and name, ffData and acta keep the values they had before.
        [LineNumberTable(new byte[] { 91, 233, 159, 132, 231, 160, 125, 121, 116, 116, 121 }), MethodImpl(MethodImplOptions.NoInlining)]
        public ElementFieldForm(atweb.ElementFieldFormFields fields)
          : base(fields)
        {
              
            enabled = true;
            if (fields.enabled != null)
            {
                enabled = fields.enabled.booleanValue();
            }
            if (fields.name != null)
            {
                name = fields.name;
            }
            if (fields.ffData != null)
            {
                ffData = fields.ffData;
            }
            if (fields.isPsuedoText != null)
            {
                acta = fields.isPsuedoText.booleanValue();
            }
        }

        // Forwards to duplicate, so a call through this Element-returning signature still yields
        // an ElementFieldForm copy.
        [LineNumberTable(15), MethodImpl(MethodImplOptions.NoInlining), Modifiers(Modifiers.Public | Modifiers.Bridge | Modifiers.Synthetic), EditorBrowsable(EditorBrowsableState.Never)]
        public virtual Element __nc300ce21ddeb9bdf232e1829(int i1, int i2)
        {
            return duplicate(i1, i2);
        }
    }
}
