namespace net.obteren.document.element.word
{
	using System;
	using System.Runtime.CompilerServices;
	using System.Runtime.Serialization;
	using EditorBrowsableAttribute = System.ComponentModel.EditorBrowsableAttribute;
	using EditorBrowsableState = System.ComponentModel.EditorBrowsableState;
	using IKVM.Attributes;
	using IKVM.Runtime;
	using net.obteren.document.atweb;
	/// <summary>
	/// Element for the footnotes part of a document; it holds no state of its own beyond the base
	/// Element.
	/// </summary>
	[Serializable]
	public class ElementFootnotesDoc : Element
	{
		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[] { 159, 165, 104 })]
		public ElementFootnotesDoc()
		{
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[] { 159, 174, 105 })]
		public ElementFootnotesDoc(ElementFootnotesDoc src) : base((Element)src)
		{
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(44)]
		public virtual ElementFootnotesDoc duplicate(int copyProps, int copyBody)
		{
			// Both flags have no effect here; the copy only carries the base Element state.
			return new ElementFootnotesDoc(this);
		}

		public override int getType()
		{
			return 51;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[] { 7, 105 })]
		public ElementFootnotesDoc(ElementFootnotesDocFields fields)  : base((ElementFields)fields)
		{
		}

		[HideFromJava]
		[MethodImpl(MethodImplOptions.NoInlining)]
		protected ElementFootnotesDoc(SerializationInfo a, StreamingContext b)  : base(a, b)
		{
		}
	}
}
