/*
 * A stateless end marker: it adds no fields to the base Element. Every instance compares equal to
 * every other and returns the same fixed hash, so any two such markers are interchangeable in
 * comparisons and hashed collections. Copies come only from copy-construction, either through
 * duplicate or through the bridge method that callers holding a plain Element use.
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
	public class ElementLinkEnd : Element
	{
		/// <summary>
		/// Takes any Element as source, not only an ElementLinkEnd, and copies just the base state.
		/// </summary>
		[LineNumberTable(new byte[]
		{
			159,
			177,
			105
		}), MethodImpl(MethodImplOptions.NoInlining)]
		public ElementLinkEnd(Element src) : base(src)
		{
		}

		/// <summary>
		/// Both arguments are ignored, because there is no state to copy beyond the base.
		/// </summary>
		[LineNumberTable(47), MethodImpl(MethodImplOptions.NoInlining)]
		public virtual ElementLinkEnd duplicate(int copyProps, int copyBody)
		{
			return new ElementLinkEnd(this);
		}

		[LineNumberTable(new byte[]
		{
			159,
			168,
			104
		}), MethodImpl(MethodImplOptions.NoInlining)]
		public ElementLinkEnd()
		{
		}

		[LineNumberTable(new byte[]
		{
			12,
			104,
			130
		})]
		public override bool equals(object obj)
		{
			// Any two link-end markers compare equal.
			return obj is ElementLinkEnd;
		}

		public override int hashCode()
		{
			// A fixed hash is consistent with equals, since all instances are equal.
			return 101;
		}

		public override int getType()
		{
			return TYPE_LINK_END;
		}

		public override string toString()
		{
			return "{link-end}";
		}

		[Modifiers(Modifiers.Public | Modifiers.Bridge | Modifiers.Synthetic), LineNumberTable(21), EditorBrowsable(EditorBrowsableState.Never), MethodImpl(MethodImplOptions.NoInlining)]
		public override Element __nc300ce21ddeb9bdf232e1829(int i1, int i2)
		{
			// Forwards to duplicate so callers holding an Element get an ElementLinkEnd.
			return duplicate(i1, i2);
		}

		[HideFromJava]
		protected ElementLinkEnd(SerializationInfo a, StreamingContext b) : base(a, b)
		{
		}

		/// <summary>
		/// Builds nothing beyond what the base takes from fields.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[IKVM.Attributes.LineNumberTable(new byte[]
		    {
		        49,
		        105
		    })]
		public ElementLinkEnd(net.obteren.document.atweb.ElementLinkEndFields fields) : base(fields)
		{
		}
	}
}
