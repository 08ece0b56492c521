/*
 * Marks the end of an ElementChoice and keeps a reference to that choice, so getStartElement can
 * return it. Copies share the same choice, equality ignores it, and toString returns a fixed
 * label.
 */
using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Runtime.Serialization;
using System.Runtime.Versioning;
using ikvm.@internal;
using ikvm.lang;
using IKVM.Attributes;
using IKVM.Runtime;
using net.obteren.document;

namespace net.obteren.document.element.word
{
	[Serializable]
	public partial class ElementChoiceEnd : ElementPsuedoEnd
	{
		[LineNumberTable(new byte[]
		{
			159, 173, 104, 103
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public ElementChoiceEnd(ElementChoice choice)
		{
			ElementChoiceEnd elementChoiceEnd = this;
			// Stores the reference only; the choice itself is not copied.
			this.choice = choice;
		}

		[LineNumberTable(new byte[]
		{
			159, 183, 105, 108
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public ElementChoiceEnd(ElementChoiceEnd src) : base(src)
		{
			ElementChoiceEnd elementChoiceEnd = this;
			choice = src.choice;
		}

		[LineNumberTable(54)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual ElementChoiceEnd duplicate(int copyProps, int copyBody)
		{
			// Both arguments are ignored, and the copy holds the same choice as this end.
			return new ElementChoiceEnd(this);
		}

		public override Element getStartElement()
		{
			return choice;
		}

		[LineNumberTable(77)]
		public override bool equals(object obj)
		{
			// Any two ElementChoiceEnd instances are equal, whatever choice each one ends.
			return obj is ElementChoiceEnd;
		}

		public override int getType()
		{
			return 42;
		}

		public override string toString()
		{
			return "choiceEnd";
		}

		[LineNumberTable(22)]
		[EditorBrowsable(EditorBrowsableState.Never)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		[Modifiers(Modifiers.Public | Modifiers.Final | Modifiers.Synthetic)]
		public virtual Element __nc300ce21ddeb9bdf232e1829(int i1, int i2)
		{
			// Returns duplicate's result typed as Element.
			return duplicate(i1, i2);
		}

		[HideFromJava]
		protected ElementChoiceEnd(SerializationInfo serialInfo, StreamingContext contex) : base(serialInfo, contex)
		{
		}
	}
}
