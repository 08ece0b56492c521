/*
 * An element with type 51 that ElementFootnotesDocEnd reports as its start element. It adds no
 * state of its own, so all copying is the base Element copy.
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
	public class ElementFootnotesDoc : Element
	{
		[LineNumberTable(new byte[]{159, 165, 104})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public ElementFootnotesDoc()
		{
		}

		[LineNumberTable(new byte[]{159, 174, 105})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public ElementFootnotesDoc(ElementFootnotesDoc src)
			: base(src)
		{
		}

		[LineNumberTable(44)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual ElementFootnotesDoc duplicate(int copyProps, int copyBody)
		{
			// Copying is left entirely to the Element copy constructor, since this type holds no
			// fields of its own.
			return new ElementFootnotesDoc(this);
		}

		public override int getType()
		{
			return 51;
		}
		[Modifiers(Modifiers.Public | Modifiers.Bridge | Modifiers.Synthetic)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		[EditorBrowsable(EditorBrowsableState.Never)]
		[LineNumberTable(18)]
		public override Element __nc300ce21ddeb9bdf232e1829(int i1, int i2)
		{
			// Forwards to duplicate so a caller holding an Element gets an ElementFootnotesDoc
			// back.
			return this.duplicate(i1, i2);
		}

		[HideFromJava]
		protected ElementFootnotesDoc(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
		}
	}
}
