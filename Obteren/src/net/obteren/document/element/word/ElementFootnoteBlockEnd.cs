/*
 * Closes an ElementFootnoteBlock in the element sequence. Each end element stores the block it
 * belongs to and returns it from getStartElement, so code walking the elements can match the end
 * to its start. Copies, whether made through the copy constructor or duplicate, point at the same
 * block as the source, not at a copy of it.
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
	public class ElementFootnoteBlockEnd : ElementPsuedoEnd
	{
		internal ElementFootnoteBlock block;

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[] { 159, 165, 104, 103 })]
		public ElementFootnoteBlockEnd(ElementFootnoteBlock block)
		{
			this.block = block;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[] { 159, 175, 105, 108 })]
		public ElementFootnoteBlockEnd(ElementFootnoteBlockEnd src) : base(src)
		{
			block = src.block;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(46)]
		public virtual ElementFootnoteBlockEnd duplicate(int copyProps, int copyBody)
		{
			// The result does not depend on copyProps or copyBody, since the block reference is
			// the only state this class adds.
			return new ElementFootnoteBlockEnd(this);
		}

		[global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
		[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Synthetic | global::IKVM.Attributes.Modifiers.Bridge)]
		public override global::net.obteren.document.element.Element __nc300ce21ddeb9bdf232e1829(int i1, int i2)
		{
			return duplicate(i1, i2);
		}

		public override Element getStartElement()
		{
			return block;
		}

		public override int getType()
		{
			return TYPE_FOOTNOTES_BLOCK_END;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[] { 18, 105, 116 })]
		public ElementFootnoteBlockEnd(ElementFootnoteBlockEndFields fields)  : base(fields)
		{
			// A fields object without a block leaves the field null, and getStartElement then
			// returns null.
			if (fields.block != null)
				block = fields.block;
		}

		[HideFromJava]
		[MethodImpl(MethodImplOptions.NoInlining)]
		protected ElementFootnoteBlockEnd(SerializationInfo a, StreamingContext b)  : base(a, b)
		{
		}
	}
}
