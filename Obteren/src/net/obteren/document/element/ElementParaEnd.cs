/*
 * Closes a paragraph as a pseudo end element that keeps a reference to its opening ElementPara,
 * which both getPara and getStartElement return. The copy constructor, duplicate and the fields
 * constructor all point at the same ElementPara object instead of a new one, so the start and end
 * stay linked across copies.
 */
using System;
using System.ComponentModel;
using IKVM.Attributes;
using IKVM.Runtime;
using net.obteren.document.atweb;

namespace net.obteren.document.element
{
	[Serializable]
	public partial class ElementParaEnd : net.obteren.document.element.ElementPsuedoEnd
	{
		internal net.obteren.document.element.ElementPara para;

		public virtual net.obteren.document.element.ElementPara getPara()
		{
			return para;
		}

		[LineNumberTable(new byte[] { 159, 172, 104, 103 })]
		public ElementParaEnd(net.obteren.document.element.ElementPara para)
		{
			this.para = para;
		}

		[LineNumberTable(new byte[] { 159, 182, 105, 108 })]
		public ElementParaEnd(net.obteren.document.element.ElementParaEnd src)
			: base(src)
		{
			para = src.para;
		}

		[LineNumberTable(85)]
		public virtual net.obteren.document.element.ElementParaEnd duplicate(int copyProps, int copyBody)
		{
			// copyProps and copyBody are ignored; the result always shares this end's paragraph.
			return new net.obteren.document.element.ElementParaEnd(this);
		}

		public override net.obteren.document.element.Element getStartElement()
		{
			return para;
		}

		[LineNumberTable(73)]
		public override bool equals(object obj)
		{
			// Equality looks only at the type: any two ElementParaEnd objects compare equal
			// whatever paragraph they close, and null or any other type gives false.
			if (!(obj is net.obteren.document.element.ElementParaEnd))
				return false;
			return true;
		}

		public override int getType()
		{
			return TYPE_PARA_END;
		}

		[LineNumberTable(103)]
		public override string toString()
		{
			java.lang.StringBuilder _ = new java.lang.StringBuilder().append("ElementParaEnd: ");
			string text;
			// Appends the paragraph's reference id, so id 7 gives "ElementParaEnd: 7", or the word
			// null when no paragraph is set.
			if (para != null)
				text = new java.lang.StringBuilder().append("").append(para.getReferenceId()).toString();
			else
				text = "null";

			return _.append(text).toString();
		}

		[LineNumberTable(21)]
		[EditorBrowsable(EditorBrowsableState.Never)]
		[Modifiers(Modifiers.Synthetic | Modifiers.Bridge | Modifiers.Public)]
		public override net.obteren.document.element.Element __nc300ce21ddeb9bdf232e1829(int i1, int i2)
		{
			// Forwards to duplicate, so callers holding an Element get this class's copy.
			return duplicate(i1, i2);
		}

		[HideFromJava]
		protected ElementParaEnd(global::System.Runtime.Serialization.SerializationInfo info, global::System.Runtime.Serialization.StreamingContext context)
			: base(info, context)
		{
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[IKVM.Attributes.LineNumberTable(new byte[] { 57, 105, 116 })]
		public ElementParaEnd(ElementParaEndFields fields) : base(fields) {
			// A null para in fields is skipped and leaves the field null.
			if (fields.para != null) {
				para = fields.para;
			}
		}
	}
}
