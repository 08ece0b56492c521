/*
 * A stateless element whose only identity is its type, TYPE_IMPORT_END. Every instance equals
 * every other and prints as "{import-end}". duplicate and the forwarding method both build a new
 * instance through the copy constructor, which passes src to the Element constructor.
 */
using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Runtime.Serialization;
using IKVM.Attributes;



namespace net.obteren.document.element
{
	[Serializable]
	public class ElementImportEnd : Element
	{
		[LineNumberTable(new byte[]
		{
			159,
			177,
			105
		}), MethodImpl(MethodImplOptions.NoInlining)]
		public ElementImportEnd(ElementImportEnd src) : base(src)
		{
		}

		/// <summary>
		/// Both arguments are ignored, since the class has no state of its own to copy.
		/// </summary>
		[LineNumberTable(47), MethodImpl(MethodImplOptions.NoInlining)]
		public virtual ElementImportEnd duplicate(int copyProps, int copyBody)
		{
			return new ElementImportEnd(this);
		}

		[LineNumberTable(new byte[]
		{
			159,
			168,
			104
		}), MethodImpl(MethodImplOptions.NoInlining)]
		public ElementImportEnd()
		{
		}

		/// <summary>
		/// Only the runtime type is checked, so base state is never compared.
		/// </summary>
		[LineNumberTable(new byte[]
		{
			12,
			104,
			130
		})]
		public override bool equals(object obj)
		{
			return obj is ElementImportEnd;
		}

		public override int getType()
		{
			return TYPE_IMPORT_END;
		}

		public override string toString()
		{
			return "{import-end}";
		}

		/// <summary>
		/// Forwards both ints to duplicate, so a caller holding an Element reference gets an
		/// ElementImportEnd back.
		/// </summary>
		[LineNumberTable(21), Modifiers(Modifiers.Public | Modifiers.Bridge | Modifiers.Synthetic), EditorBrowsable(EditorBrowsableState.Never), MethodImpl(MethodImplOptions.NoInlining)]
		public override Element __nc300ce21ddeb9bdf232e1829(int i1, int i2)
		{
			return duplicate(i1, i2);
		}

		[HideFromJava]
		protected ElementImportEnd(SerializationInfo a, StreamingContext b) : base(a, b)
		{
		}

		/// <summary>
		/// Takes nothing from fields itself and hands all of it to the Element constructor.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[IKVM.Attributes.LineNumberTable(new byte[]
		    {
		        38,
		        105
		    })]
		public ElementImportEnd(net.obteren.document.atweb.ElementImportEndFields fields) : base(fields)
		{
		}
	}
}
