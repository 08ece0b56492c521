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
	/// contains text that indicates a tag location.
	/// </summary>
	[Serializable]
	public class ElementFieldTag : ElementField 
	{
		internal global::java.lang.StringBuffer tag;

		/// <summary>
		/// Creates the field from its instruction. The tag is the text of the \t switch (the entry's
		/// tool tip, where templates put a tag such as &lt;wr:out select="..."/&gt;); without one
		/// the field has no tag and getTag returns null.
		/// </summary>
		public ElementFieldTag(bool isSimple, string instrText, ListBody body)
			: base(isSimple, null, instrText, body)
		{
			string[] opts = parseOptions(instrText);
			for (int i = 1; i < opts.Length - 1; i++)
			{
				if (opts[i].Equals("\\t", StringComparison.OrdinalIgnoreCase))
				{
					string text = opts[i + 1];
					if (text.Length != 0)
					{
						tag = new global::java.lang.StringBuffer(text);
					}
					break;
				}
			}
		}

		/// <summary>
		/// Returns null when no tag is set; otherwise returns the tag's string form.
		/// </summary>
		[LineNumberTable(new byte[] { 37, 104, 98 })]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual string getTag()
		{
			if (tag == null)
			{
				return null;
			}
			return tag.toString();
		}

		/// <summary>
		/// The tag object is shared with the source rather than duplicated.
		/// </summary>
		[LineNumberTable(new byte[] { 14, 106, 108 })]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public ElementFieldTag(ElementFieldTag src, int copyMode)
			: base(src, copyMode)
		{
			tag = src.tag;
		}
		/// <summary>
		/// Duplicates this object, with the new one having the same state.
		/// "Not"Element.CopyAll|For a full explanation see Element.duplicate.
		///
		/// @param copyProps "Not"Element.CopyAll|if only the properties, not the element body, should be return.
		/// @param copyBody "Not"Element.CopyAll|if only the element body, not the peroperties, should be return.
		/// </summary>
		[LineNumberTable((ushort)77)]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual ElementFieldTag duplicate(int copyProps, int copyBody)
		{
			return new ElementFieldTag(this, copyBody);
		}

		/// <summary>
		/// A control tag is any text containing an opening or closing "wr:" tag, except chart,
		/// import and out tags. The check ignores case. For example, "&lt;WR:IF" counts as a
		/// control tag, but "&lt;wr:out" does not. instrText must not be null.
		/// </summary>
		[LineNumberTable(new byte[] { 46, 108, 127, 36 })]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual bool isControlTag()
		{
			string lowerText = global::java.lang.String.instancehelper_toLowerCase(instrText);
			if (!lowerText.Contains("<wr:") && !lowerText.Contains("</wr:"))
			{
				return false;
			}
			return !lowerText.Contains("wr:chart") && !lowerText.Contains("wr:import") && !lowerText.Contains("wr:out");
		}

		/// <summary>
		/// Two tags are equal only when the base fields match and the tags have the same string
		/// form. The tag must not be null on either side.
		/// </summary>
		[LineNumberTable(new byte[] { 62, 104, 130, 105, 130 })]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public  override bool equals(object obj)
		{
			if (!(obj is ElementFieldTag))
				return false;
			if (!base.equals(obj))
			{
				return false;
			}
			return global::java.lang.String.instancehelper_equals(((ElementFieldTag)obj).tag.toString(), tag.toString());
		}

		/// <summary>
		/// Combines the base hash with the hash of the tag's string, which keeps it consistent with
		/// equals. The tag must be set.
		/// </summary>
		[LineNumberTable((ushort)128)]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public  override int hashCode()
		{
			return base.hashCode() ^ global::java.lang.String.instancehelper_hashCode(tag.toString());
		}

		[LineNumberTable((ushort)138)]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override string toString()
		{
			return new global::java.lang.StringBuilder().append("field-tag{{").append(getTag()).append("}").append(base.toString()).append("}").toString();
		}

		/// <summary>
		/// Returns the name of this field as found in a query. A query addresses fields as fields and the element type as the
		/// prefix.
		///
		/// @see ElementQueryable
		/// </summary>
		public override string queryableName()
		{
			return "fieldtags";
		}

		[LineNumberTable(new byte[] { 96, 105, 116 })]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public ElementFieldTag(ElementFieldTagFields fields) : base(fields)
		{
			// The tag is assigned only when the stored settings supply one; otherwise it is left
			// unset.
			if (fields.tag != null)
			{
				tag = fields.tag;
			}
		}
		/// <summary>
		/// Returns the copy typed as Element for callers that only hold the base type.
		/// </summary>
		[LineNumberTable(23)]
        [MethodImpl(MethodImplOptions.NoInlining)]
        [Modifiers(Modifiers.Public | Modifiers.Bridge | Modifiers.Synthetic)]
        [EditorBrowsable(EditorBrowsableState.Never)]
		public override Element __nc300ce21ddeb9bdf232e1829(int i1, int i2)
		{
			return this.duplicate(i1, i2);
		}
		[HideFromJava]
        protected ElementFieldTag(SerializationInfo _param1, StreamingContext _param2)
            : base(_param1, _param2)
        {
        }
    }
}
