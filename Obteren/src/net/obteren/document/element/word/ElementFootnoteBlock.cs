/*
 * Represents a footnotes block element that holds a ListBody of child elements and is closed by a
 * paired ElementFootnoteBlockEnd. The default and fields constructors create an empty ListBody
 * owned by this block, while the copy constructor and duplicate fill it through Element.copyBody.
 * createElementEnd produces the closing element, which keeps a reference back to this block so the
 * two can be matched.
 */
namespace net.obteren.document.element.word
{
	using System;
	using System.Runtime.CompilerServices;
	using System.Runtime.Serialization;
	using EditorBrowsableAttribute = System.ComponentModel.EditorBrowsableAttribute;
	using EditorBrowsableState = System.ComponentModel.EditorBrowsableState;
	using IKVM.Attributes;
	using ikvm.@internal;
	using IKVM.Runtime;
	using net.obteren.document;
	using net.obteren.document.atweb;
	[Implements(new string[]{"net.windward.document.IElementBody"})]
	[Serializable]
	public class ElementFootnoteBlock : Element, IElementBody
	{
		// Child elements of the block; getElementBody hands out this same list, and both copy
		// paths replace it with a copied body.
		internal global::net.obteren.document.ListBody body;

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[] { 159, 181, 105, 101, 115 })]
		public ElementFootnoteBlock(ElementFootnoteBlock src) : base(src)
		{
			net.obteren.env.TRAP.trap();
			// Copies the source body with a flag of 0 so the new block gets its own list;
			// duplicate then replaces this body with one copied under the caller's flag.
			body = copyBody(this, src.body, 0);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[] { 3, 101, 103, 115 })]
		public virtual ElementFootnoteBlock duplicate(int copyProps, int copyBody)
		{
			net.obteren.env.TRAP.trap();
			ElementFootnoteBlock copy = new ElementFootnoteBlock(this);
			// Copying onto copy a second time lets the caller's copyBody flag decide what the
			// duplicate's body holds.
			copy.body = Element.copyBody(copy, this.body, copyBody);
			return copy;
		}

		[global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
		[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Synthetic | global::IKVM.Attributes.Modifiers.Bridge)]
		public override global::net.obteren.document.element.Element __nc300ce21ddeb9bdf232e1829(int i1, int i2)
		{
			return duplicate(i1, i2);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[] { 159, 171, 104, 108 })]
		public ElementFootnoteBlock()
		{
			body = new ListBody(this);
		}

		public override int getType()
		{
			return TYPE_FOOTNOTES_BLOCK;
		}

		public virtual ListBody getElementBody()
		{
			return body;
		}

		public override string queryableName()
		{
			return "footnotes";
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(87)]
		public virtual Element createElementEnd()
		{
			// The end element stores this block, so its getStartElement returns this instance.
			return new ElementFootnoteBlockEnd(this);
		}

		public virtual bool isDynamic()
		{
			return false;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[] { 50, 105, 108 })]
		public ElementFootnoteBlock(ElementFootnoteBlockFields fields)  : base(fields)
		{
			// The fields object supplies no body, so an empty one is created after the base
			// constructor has applied the fields.
			body = new ListBody(this);
		}

		[HideFromJava]
		[MethodImpl(MethodImplOptions.NoInlining)]
		protected ElementFootnoteBlock(SerializationInfo a, StreamingContext b)  : base(a, b)
		{
		}
	}
}
