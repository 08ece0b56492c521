/*
 * A stateless element whose only identity is its type, TYPE_HEADER_END. All instances compare
 * equal and print the same fixed text. Every copy path, including duplicate and the forwarding
 * method, builds a new instance through the copy constructor, which passes src to the Element
 * constructor.
 */
using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Runtime.Serialization;
using IKVM.Attributes;
using Serializable = System.SerializableAttribute;


namespace net.obteren.document.element
{
	[System.Serializable]
	public class ElementHeaderEnd : Element
	{
		[LineNumberTable(new byte[]
		{
			159,
			166,
			104
		}), MethodImpl(MethodImplOptions.NoInlining)]
		public ElementHeaderEnd()
		{
		}

		[LineNumberTable(new byte[]
		{
			159,
			175,
			105
		}), MethodImpl(MethodImplOptions.NoInlining)]
		public ElementHeaderEnd(ElementHeaderEnd src) : base(src)
		{
		}

		/// <summary>
		/// Both arguments are ignored, since the class has no state of its own to copy.
		/// </summary>
		[LineNumberTable(59), MethodImpl(MethodImplOptions.NoInlining)]
		public virtual ElementHeaderEnd duplicate(int copyProps, int copyBody)
		{
			return new ElementHeaderEnd(this);
		}

		/// <summary>
		/// Any ElementHeaderEnd equals any other, because the class holds no fields.
		/// </summary>
		[LineNumberTable(47)]
		public override bool equals(object obj)
		{
			return obj is ElementHeaderEnd;
		}

		public override int getType()
		{
			return TYPE_HEADER_END;
		}

		public override string toString()
		{
			return "ElementHeaderEnd";
		}

		/// <summary>
		/// Forwards both ints to duplicate, so a caller holding an Element reference gets an
		/// ElementHeaderEnd back.
		/// </summary>
		[Modifiers(Modifiers.Public | Modifiers.Bridge | Modifiers.Synthetic), EditorBrowsable(EditorBrowsableState.Never), LineNumberTable(19), MethodImpl(MethodImplOptions.NoInlining)]
		public override Element __nc300ce21ddeb9bdf232e1829(int i1, int i2)
		{
			return duplicate(i1, i2);
		}

		[HideFromJava]
		protected ElementHeaderEnd(SerializationInfo a, StreamingContext b) : base(a, b)
		{
		}

		/// <summary>
		/// Takes nothing from fields itself and hands all of it to the Element constructor.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[IKVM.Attributes.LineNumberTable(new byte[]
		    {
		        31,
		        105
		    })]
		public ElementHeaderEnd(net.obteren.document.atweb.ElementHeaderEndFields fields) : base(fields)
		{
		}
	}
}
