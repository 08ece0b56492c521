/*
 * Marks the end of an ElementFootnote. It keeps a reference to the footnote it closes, which both
 * getFootnote and getStartElement return. Copies share that same footnote reference, its text form
 * is the fixed string footnoteEnd and its type code is TYPE_FOOTNOTE_END.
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
	public class ElementFootnoteEnd : ElementPsuedoEnd
	{
		internal ElementFootnote footnote;

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[] { 159, 173, 104, 103 })]
		public ElementFootnoteEnd(ElementFootnote footnote)
		{
			this.footnote = footnote;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[] { 159, 183, 105, 108 })]
		public ElementFootnoteEnd(ElementFootnoteEnd src) : base(src)
		{
			footnote = src.footnote;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(54)]
		public virtual ElementFootnoteEnd duplicate(int copyProps, int copyBody)
		{
			// The flags do not change the result; the copy keeps the same footnote.
			return new ElementFootnoteEnd(this);
		}

		[global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
		[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Synthetic | global::IKVM.Attributes.Modifiers.Bridge)]
		public override global::net.obteren.document.element.Element __nc300ce21ddeb9bdf232e1829(int i1, int i2)
		{
			return duplicate(i1, i2);
		}

		[LineNumberTable(68)]
		public override bool equals(object obj)
		{
			// Equality checks the type alone, so any two footnote ends compare equal even when
			// they close different footnotes, and an instance of a subclass also matches.
			return obj is ElementFootnoteEnd;
		}

		public virtual ElementFootnote getFootnote()
		{
			return footnote;
		}

		public override Element getStartElement()
		{
			return footnote;
		}

		public override int getType()
		{
			return TYPE_FOOTNOTE_END;
		}

		public override string toString()
		{
			return "footnoteEnd";
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[] { 58, 105, 116 })]
		public ElementFootnoteEnd(ElementFootnoteEndFields fields)  : base(fields)
		{
			// When the fields object has no footnote, the reference stays null and getFootnote and
			// getStartElement return null.
			if (fields.footnote != null)
				footnote = fields.footnote;
		}

		[HideFromJava]
		[MethodImpl(MethodImplOptions.NoInlining)]
		protected ElementFootnoteEnd(SerializationInfo a, StreamingContext b)  : base(a, b)
		{
		}
	}
}
