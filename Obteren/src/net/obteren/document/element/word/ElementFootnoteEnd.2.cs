/*
 * Marks where a footnote ends in the element sequence. It keeps a reference to the ElementFootnote
 * that opened it and returns that footnote as its start element. Copies made through duplicate
 * keep the same footnote.
 */
using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Runtime.Serialization;
using IKVM.Attributes;
using IKVM.Runtime;
using net.obteren.document;

namespace net.obteren.document.element.word
{
	[Serializable]
	public partial class ElementFootnoteEnd : ElementPsuedoEnd
	{
		[LineNumberTable(new byte[]{159, 173, 104, 103})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public ElementFootnoteEnd(ElementFootnote footnote)
		{
			// The stored footnote is what getFootnote and getStartElement return. The argument is
			// assigned as given.
			this.footnote = footnote;
		}

		[LineNumberTable(new byte[]{159, 183, 105, 108})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public ElementFootnoteEnd(ElementFootnoteEnd src)
			: base(src)
		{
			this.footnote = src.footnote;
		}

		[LineNumberTable(54)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual ElementFootnoteEnd duplicate(int copyProps, int copyBody)
		{
			// The copy constructor runs the base copy and then takes this marker's footnote, so
			// the copy closes the same footnote.
			return new ElementFootnoteEnd(this);
		}

		[LineNumberTable(68)]
		public override bool equals(object obj)
		{
			// Only the runtime type is tested, so any two ElementFootnoteEnd instances compare
			// equal, and null gives false.
			return obj is ElementFootnoteEnd;
		}

		public virtual ElementFootnote getFootnote()
		{
			return this.footnote;
		}

		public override Element getStartElement()
		{
			return this.footnote;
		}

		public override int getType()
		{
			return 50;
		}

		public override string toString()
		{
			return "footnoteEnd";
		}

		[Modifiers(Modifiers.Public | Modifiers.Bridge | Modifiers.Synthetic)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		[EditorBrowsable(EditorBrowsableState.Never)]
		[LineNumberTable(22)]
		public virtual Element __nc300ce21ddeb9bdf232e1829(int i1, int i2)
		{
			// Forwards to duplicate so a caller holding an Element gets the typed copy.
			return this.duplicate(i1, i2);
		}

		[HideFromJava]
		protected ElementFootnoteEnd(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
		}
	}
}
