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
	/// This contains an element field, a piece of text in the document that is extracted from the documents properties and is
	/// expanded dynamically in the output based the fields rules. This particular class contains a page reference, which
	/// will return the page number of a destination.
	/// </summary>
	[Serializable]
	public class ElementFieldPageRef : ElementField 
	{
		internal bool hyperlink;
		internal string name;
		// The paragraph the destination mark is in, once layout has found it.
		internal ElementPara para;

		/// <summary>
		/// Creates the field from its instruction: PAGEREF mark [\h].
		/// </summary>
		public ElementFieldPageRef(bool isSimple, string instrText, ListBody body)
			: base(isSimple, null, instrText, body)
		{
			hyperlink = false;
			string[] opts = parseOptions(instrText);
			for (int i = 1; i < opts.Length; i++)
			{
				if (opts[i].Equals("\\h", StringComparison.OrdinalIgnoreCase))
				{
					hyperlink = true;
				}
				else if (name == null && !opts[i].StartsWith("\\", StringComparison.Ordinal))
				{
					name = opts[i];
				}
			}
		}

		/// <summary>
		/// Copies the destination name, hyperlink flag and paragraph from the source. The paragraph
		/// reference is shared with the source rather than duplicated, so both fields point at the
		/// same ElementPara.
		/// </summary>
		[LineNumberTable(new byte[] { 23, 234, 19, 231, 110, 108, 108, 108 })]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public ElementFieldPageRef(ElementFieldPageRef src, int copyMode)
			: base(src, copyMode)
		{
			hyperlink = false;
			name = src.name;
			hyperlink = src.hyperlink;
			para = src.para;
		}
		/// <summary>
		/// Duplicates this object, with the new one having the same state.
		/// "Not"Element.CopyAll|For a full explanation see Element.duplicate.
		///
		/// @param copyProps "Not"Element.CopyAll|if only the properties, not the element body, should be return.
		/// @param copyBody "Not"Element.CopyAll|if only the element body, not the peroperties, should be return.
		/// </summary>
		[LineNumberTable((ushort)88)]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual ElementFieldPageRef duplicate(int copyProps, int copyBody)
		{
			// Only copyBody is passed on to the copy constructor. copyProps does not affect the
			// result.
			return new ElementFieldPageRef(this, copyBody);
		}

		/// <summary>
		/// Gets the name of the destination this page reference points to.
		/// </summary>
		public virtual string getName()
		{
			return name;
		}

		public virtual bool isHyperlink()
		{
			return hyperlink;
		}

		/// <summary>
		/// Stores the page number as plain decimal text through setResultText. For example, 12
		/// becomes "12", with no number formatting applied.
		/// </summary>
		[LineNumberTable(new byte[] { 63, 110 })]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual void setPageNum(int pageNum)
		{
			setResultText(global::java.lang.Integer.toString(pageNum));
		}

		public virtual ElementPara getPara()
		{
			return para;
		}
		public virtual void setPara(ElementPara para)
		{
			this.para = para;
		}
		/// <summary>
		/// Returns if this field's value may differ each time the document is run with new data. A bit field can return
		/// false; a page numbe returns true.
		/// </summary>
		public override bool isDynamic()
		{
			return true;
		}

		/// <summary>
		/// Returns the name of this field as found in a query. A query addresses fields as fields and the element type as the
		/// prefix.
		///
		/// @see ElementQueryable
		/// </summary>
		public override string queryableName()
		{
			return "fieldpageref";
		}

		[LineNumberTable((ushort)151)]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override string toString()
		{
			return new global::java.lang.StringBuilder().append("field-pageref{").append(base.toString()).append(",name:").append(name)
				.append("}").toString();
		}

		/// <summary>
		/// Each setting is applied only when it is non-null, so a missing name or paragraph keeps
		/// its default. A missing hyperlink value leaves the flag false.
		/// </summary>
		[LineNumberTable(new byte[] { 105, 233, 159, 129, 231, 160, 128, 116, 121, 116 })]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public ElementFieldPageRef(ElementFieldPageRefFields fields) : base(fields)
		{
			hyperlink = false;
			if (fields.name != null)
			{
				name = fields.name;
			}
			if (fields.hyperlink != null)
			{
				hyperlink = fields.hyperlink.booleanValue();
			}
			if (fields.para != null)
			{
				para = fields.para;
			}
		}
		/// <summary>
		/// Returns the copy typed as Element so callers holding a base reference reach the typed
		/// duplicate.
		/// </summary>
		[LineNumberTable(25)]
        [MethodImpl(MethodImplOptions.NoInlining)]
        [Modifiers(Modifiers.Public | Modifiers.Bridge | Modifiers.Synthetic)]
        [EditorBrowsable(EditorBrowsableState.Never)]
		public override Element __nc300ce21ddeb9bdf232e1829(int i1, int i2)
		{
			return this.duplicate(i1, i2);
		}
		/// <summary>
		/// Serialization constructor; all state is restored by the base class.
		/// </summary>
		[HideFromJava]
        protected ElementFieldPageRef(SerializationInfo _param1, StreamingContext _param2)
            : base(_param1, _param2)
        {
        }
    }
}
