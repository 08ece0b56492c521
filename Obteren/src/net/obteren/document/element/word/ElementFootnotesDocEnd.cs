/*
 * Ends an ElementFootnotesDoc. The stored doc is what getStartElement returns, which links this
 * end back to its start. Copies and duplicates point at the same doc, and the type code is
 * TYPE_FOOTNOTES_DOC_END.
 */
namespace net.obteren.document.element.word
{
	using System;
	using System.Runtime.CompilerServices;
	using System.Runtime.Serialization;
	using IKVM.Attributes;
	using IKVM.Runtime;
	using net.obteren.document.atweb;
	[Serializable]
	public class ElementFootnotesDocEnd : ElementPsuedoEnd
	{
		/// <summary>
		/// Start element this end closes; it stays null when a fields object supplies none.
		/// </summary>
		internal ElementFootnotesDoc doc;

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[] { 159, 165, 104, 103 })]
		public ElementFootnotesDocEnd(ElementFootnotesDoc doc)
		{
			this.doc = doc;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[] { 159, 175, 105, 108 })]
		public ElementFootnotesDocEnd(ElementFootnotesDocEnd src) : base(src)
		{
			// The reference is assigned, so the copy closes the same doc as the source.
			doc = src.doc;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(46)]
		public virtual ElementFootnotesDocEnd duplicate(int copyProps, int copyBody)
		{
			// The flags are not consulted; the copy constructor carries over the doc reference.
			return new ElementFootnotesDocEnd(this);
		}

		[global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
		[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Synthetic | global::IKVM.Attributes.Modifiers.Bridge)]
		public override global::net.obteren.document.element.Element __nc300ce21ddeb9bdf232e1829(int i1, int i2)
		{
			// Forwards to duplicate so callers holding an Element reference get a copy of this
			// end.
			return duplicate(i1, i2);
		}

		public override Element getStartElement()
		{
			return doc;
		}

		public override int getType()
		{
			return TYPE_FOOTNOTES_DOC_END;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[] { 18, 105, 116 })]
		public ElementFootnotesDocEnd(ElementFootnotesDocEndFields fields)  : base(fields)
		{
			if (fields.doc != null)
				doc = fields.doc;
		}

		[HideFromJava]
		[MethodImpl(MethodImplOptions.NoInlining)]
		protected ElementFootnotesDocEnd(SerializationInfo a, StreamingContext b)  : base(a, b)
		{
		}
	}
}
