/*
 * Holds a form field whose settings come from a w:ffData XML fragment kept as a string. The
 * parsing constructor reads the enabled flag from that fragment through readProperty and the field
 * name through an XPath lookup. The copy and fields constructors take the same values from another
 * instance or from nullable holders. pseudoText starts false here and is turned on by subclasses
 * such as the check box, or is taken over when copying.
 */
using System;
using System.ComponentModel;using System.Runtime.Serialization;
using System.Text;
using net.obteren.env;
using net.obteren.env.xml;
using net.obteren.format;
using net.obteren.util;
using System.Runtime.CompilerServices;
using IKVM.Attributes;

namespace net.obteren.document.element.field
{
    [Serializable]
    public partial class ElementFieldForm : ElementField, IElementForm
    {
        // Whether the form field shows placeholder (pseudo) text rather than a result.
        internal bool pseudoText;

        internal bool enabled;
        internal string ffData;
        internal string name;

		/// <summary>
		/// Reads an on/off property. A missing element, or a w:val that is absent or empty, yields
		/// defaultValue. Otherwise the trimmed value counts as true only when it is "1", "on" or
		/// "true" in any case, so " ON " gives true while "0" or "yes" gives false.
		/// </summary>
		protected internal static bool readProperty(TinyDocument xml, System.String xpath, bool defaultValue)
        {
            TinyElement el = (TinyElement) xml.selectSingleNode("w", "http://schemas.openxmlformats.org/wordprocessingml/2006/main", xpath);
            
            if (el == null)
            {
                TRAP.trap();
                return defaultValue;
            }
            System.String c = el.getAttribute("w:val", "http://schemas.openxmlformats.org/wordprocessingml/2006/main");
            if (c == null || c.Length == 0)
                return defaultValue;
            c = c.Trim();
            return (c.ToLower().Equals("1") || c.ToLower().Equals("on") || c.ToLower().Equals("true") ? true : false);
        }

        public ElementFieldForm(ElementFieldForm src, int copyMode)
            : base(src, copyMode)
        {
            this.enabled = true;
            this.enabled = src.enabled;
            this.name = src.name;
            this.ffData = src.ffData;
            this.pseudoText = src.pseudoText;
        }

        /// <summary>
        /// copyProps is not used, and copyBody is handed to the base copy constructor as its copy
        /// mode.
        /// </summary>
        public virtual ElementFieldForm duplicate(int copyProps, int copyBody)
        {
            return new ElementFieldForm(this, copyBody);
        }

        [global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
        [global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Synthetic | global::IKVM.Attributes.Modifiers.Bridge)]
        public override global::net.obteren.document.element.Element __nc300ce21ddeb9bdf232e1829(int i1, int i2)
        {
        	return duplicate(i1, i2);
        }

        /// <summary>
        /// With null ffData the field stays enabled, unnamed and without pseudo text.
        /// </summary>
        protected internal ElementFieldForm(System.String ffData, ElementChar charField, System.String instrText, ListBody body) : base(false, charField, instrText, body)
        {
            this.enabled = true;
            this.ffData = ffData;
            this.pseudoText = false;
            if (ffData == null)
                return;

			try
			{
                // The fragment is encoded as UTF-8 bytes before parsing, and a read failure is
                // rethrown as a TemplateParseException that carries the raw ffData.
                TinyDocument xml = TinyDocument.load(new java.io.ByteArrayInputStream(System.Text.Encoding.UTF8.GetBytes(ffData)));
                // The current value true is the fallback, so a missing w:enabled keeps the field
                // enabled.
                this.enabled = readProperty(xml, "/w:ffData/w:enabled", this.enabled);
                TRAP.trap(!this.enabled);
                // name comes from the w:val attribute of w:name and stays null when that attribute
                // is absent.
                TinyNode node = xml.selectSingleNode("w", "http://schemas.openxmlformats.org/wordprocessingml/2006/main", "/w:ffData/w:name/@w:val");
                if (node != null)
                {
                    this.name = node.getText();
                }
                else
                    TRAP.trap();
			}
			catch (System.IO.IOException e)
			{
                throw new TemplateParseException(e, 2, ffData, 0);
			}
        }

        public virtual bool isEnabled()
        {
            return this.enabled;
        }

        public virtual System.String getName()
        {
            return this.name;
        }

        public virtual void setName(System.String name)
        {
            this.name = name;
        }

        public virtual System.String getFfData()
        {
            return this.ffData;
        }

        public virtual bool isPsuedoText()
        {
            return this.pseudoText;
        }

		[LineNumberTable(new byte[] { 91, 233, 159, 132, 231, 160, 125, 121, 116, 116, 121 }), MethodImpl(MethodImplOptions.NoInlining)]
		public ElementFieldForm(atweb.ElementFieldFormFields fields)
		  : base(fields)
		{
		      
		    // Each holder value overrides the default only when it is non-null; a missing enabled
		    // means true and a missing isPsuedoText means false.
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
		        pseudoText = fields.isPsuedoText.booleanValue();
		    }
		}

		[HideFromJava]
		protected ElementFieldForm(SerializationInfo info, StreamingContext context)
		  : base(info, context)
		{
		}
    }
}
