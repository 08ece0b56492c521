/*
 * Marks the end of an ElementFallback and keeps a reference to it, so getStartElement can return
 * the fallback. Copies share that reference, equality ignores it, and toString returns a fixed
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
	public partial class ElementFallbackEnd : ElementPsuedoEnd
	{
		[LineNumberTable(new byte[]
		{
			159, 173, 104, 103
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public ElementFallbackEnd(ElementFallback fallback)
		{
			ElementFallbackEnd elementFallbackEnd = this;
			// Stores the reference only; the fallback itself is not copied.
			this.fallback = fallback;
		}

		[LineNumberTable(new byte[]
		{
			159, 183, 105, 108
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public ElementFallbackEnd(ElementFallbackEnd src) : base(src)
		{
			ElementFallbackEnd elementFallbackEnd = this;
			// The copy holds the same fallback as the source.
			fallback = src.fallback;
		}

		[LineNumberTable(54)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual ElementFallbackEnd duplicate(int copyProps, int copyBody)
		{
			// Both arguments are ignored.
			return new ElementFallbackEnd(this);
		}

		public override Element getStartElement()
		{
			return fallback;
		}

		[LineNumberTable(77)]
		public override bool equals(object obj)
		{
			// Any two ElementFallbackEnd instances are equal, whatever fallback each one ends.
			return obj is ElementFallbackEnd;
		}

		public override int getType()
		{
			return 44;
		}

		public override string toString()
		{
			return "fallbackEnd";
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
		protected ElementFallbackEnd(SerializationInfo serialInfo, StreamingContext contex) : base(serialInfo, contex)
		{
		}
	}
}
