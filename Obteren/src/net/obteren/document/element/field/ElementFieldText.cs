using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;

using net.obteren.util.xml ;
using net.obteren.document.atweb;

using IKVM.Attributes;
using ikvm.@internal;
using IKVM.Runtime;

using net.obteren.document.element;
using net.obteren.document.element.field;
using net.obteren.util;
using System.Runtime.Serialization;
using Exception=System.Exception;
using String=System.String;

namespace net.obteren.document.element.field
{
	/// <summary>
	/// This contains an element field, a piece of text in the document that is extracted from the documents
	/// properties and is expanded dynamically in the output based the fields rules. This particular class
	/// contains text such as xml:author, now: date or format the command run by Obteren.</summary>
	[Serializable]
	public class ElementFieldText : ElementField 
	{
		internal string format;
		internal string text;

		/// <summary>
		/// Creates the field with the text it stands for (a document property such as the title).
		/// The format is the argument of a "\* " switch other than MERGEFORMAT/CHARFORMAT (Upper,
		/// Lower, Caps, FirstCap), or null.
		/// </summary>
		public ElementFieldText(bool isSimple, ElementChar charField, string instrText, ListBody body, string text)
			: base(isSimple, charField, instrText, body)
		{
			this.text = text;
			string[] opts = parseOptions(instrText);
			for (int i = 1; i < opts.Length - 1; i++)
			{
				if (opts[i].Equals("\\*"))
				{
					string fmt = opts[++i];
					if (!fmt.Equals("MERGEFORMAT", StringComparison.OrdinalIgnoreCase) && !fmt.Equals("CHARFORMAT", StringComparison.OrdinalIgnoreCase))
					{
						format = fmt;
					}
				}
			}
		}

		/// <summary>
		/// Copies the text and format strings from the source; the base class copies the rest.
		/// </summary>
		[LineNumberTable(new byte[] { 40, 106, 108, 108 })]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public ElementFieldText(ElementFieldText src, int copyMode)
			: base(src, copyMode)
		{
			text = src.text;
			format = src.format;
		}
		/// <summary>
		/// Duplicates this object, with the new one having the same state.
		/// "Not"Element.CopyAll|For a full explanation see Element.duplicate.
		///
		/// @param copyProps "Not"Element.CopyAll|if only the properties, not the element body, should be return.
		/// @param copyBody "Not"Element.CopyAll|if only the element body, not the peroperties, should be return.
		/// </summary>
		[LineNumberTable(new byte[] { 54, 108 })]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual ElementFieldText duplicate(int copyProps, int copyBody)
		{
			// Enforces that copyBody is zero. Any other copy mode fails the assertion before a
			// copy is made.
			AssertException._assert(copyBody != 0 ? false : true);
			return new ElementFieldText(this, copyBody);
		}

		/// <summary>
		/// Gets the text in the field, if this is the only element (which it always should be) in the field.
		/// </summary>
		public virtual string getText()
		{
			return text;
		}

		public virtual string getFormat()
		{
			return format;
		}

		/// <summary>
		/// Text and format are applied only when present, so a missing setting leaves that value
		/// unset.
		/// </summary>
		[LineNumberTable(new byte[] { 75, 105, 116, 116 })]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public ElementFieldText(ElementFieldTextFields fields) : base(fields)
		{
			if (fields.text != null)
			{
				text = fields.text;
			}
			if (fields.format != null)
			{
				format = fields.format;
			}
		}
		/// <summary>
		/// Returns the copy typed as Element for callers that only hold the base type.
		/// </summary>
		[LineNumberTable(16)]
        [MethodImpl(MethodImplOptions.NoInlining)]
        [Modifiers(Modifiers.Public | Modifiers.Bridge | Modifiers.Synthetic)]
        [EditorBrowsable(EditorBrowsableState.Never)]
		public override Element __nc300ce21ddeb9bdf232e1829(int i1, int i2)
		{
			return this.duplicate(i1, i2);
		}
		[HideFromJava]
        protected ElementFieldText(SerializationInfo _param1, StreamingContext _param2)
            : base(_param1, _param2)
        {
        }
    }
}
