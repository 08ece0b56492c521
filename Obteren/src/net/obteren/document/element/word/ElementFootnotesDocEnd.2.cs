/*
 * A closing marker paired with an ElementFootnotesDoc. It stores the opening element, reports it
 * through getStartElement and returns type 52. Copies keep a reference to the same opening element
 * instead of copying it.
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
	public partial class ElementFootnotesDocEnd : ElementPsuedoEnd
	{
		[LineNumberTable(new byte[]{159, 165, 104, 103})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public ElementFootnotesDocEnd(ElementFootnotesDoc doc)
		{
			// This becomes the element that getStartElement returns, both for this marker and for
			// any copy of it.
			this.doc = doc;
		}

		[LineNumberTable(new byte[]{159, 175, 105, 108})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public ElementFootnotesDocEnd(ElementFootnotesDocEnd src)
			: base(src)
		{
			this.doc = src.doc;
		}

		[LineNumberTable(46)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual ElementFootnotesDocEnd duplicate(int copyProps, int copyBody)
		{
			// The copy constructor copies the base state and then takes the same opening element.
			return new ElementFootnotesDocEnd(this);
		}
		
		public override Element getStartElement()
		{
			return this.doc;
		}
		
		public override int getType()
		{
			return 52;
		}
		[Modifiers(Modifiers.Public | Modifiers.Bridge | Modifiers.Synthetic)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		[EditorBrowsable(EditorBrowsableState.Never)]
		[LineNumberTable(19)]
		public virtual Element __nc300ce21ddeb9bdf232e1829(int i1, int i2)
		{
			// Forwards to duplicate, returning the copy as Element.
			return this.duplicate(i1, i2);
		}

		[HideFromJava]
		protected ElementFootnotesDocEnd(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
		}
	}
}
