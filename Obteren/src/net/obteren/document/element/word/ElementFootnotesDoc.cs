/*
 * Represents the footnotes part as an Element that adds no state of its own. The copying, fields
 * and serialization constructors pass their argument straight to the base class. duplicate builds
 * a new instance through the copy constructor, the __nc300ce21ddeb9bdf232e1829 override routes
 * base-typed calls there, and getType reports TYPE_FOOTNOTES_DOC.
 */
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
		public ElementFootnotesDoc(ElementFootnotesDoc src) : base(src)
		{
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(44)]
		public virtual ElementFootnotesDoc duplicate(int copyProps, int copyBody)
		{
			// Both flags have no effect here; the copy only carries the base Element state.
			return new ElementFootnotesDoc(this);
		}

		/// <summary>
		/// This override returns Element instead of the typed result, so callers that only know the
		/// base type still get an ElementFootnotesDoc copy.
		/// </summary>
		[global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
		[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Synthetic | global::IKVM.Attributes.Modifiers.Bridge)]
		public override global::net.obteren.document.element.Element __nc300ce21ddeb9bdf232e1829(int i1, int i2)
		{
			return duplicate(i1, i2);
		}

		public override int getType()
		{
			return TYPE_FOOTNOTES_DOC;
		}

		/// <summary>
		/// Builds the element from an ElementFootnotesDocFields holder; nothing is read here,
		/// because the base constructor receives the holder as is.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[] { 7, 105 })]
		public ElementFootnotesDoc(ElementFootnotesDocFields fields)  : base(fields)
		{
		}

		[HideFromJava]
		[MethodImpl(MethodImplOptions.NoInlining)]
		protected ElementFootnotesDoc(SerializationInfo a, StreamingContext b)  : base(a, b)
		{
		}
	}
}
