/*
 * Represents a header element that holds a reference to a PageHeader and an integer index. The
 * copy constructor shares the PageHeader reference. duplicate instead gives the copy its own
 * PageHeader, duplicated under the same parent section. Any two ElementHeader objects compare
 * equal, whatever header or index they hold.
 */
using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Runtime.Serialization;
using IKVM.Attributes;
using Serializable = System.SerializableAttribute;
using net.obteren.document;

namespace net.obteren.document.element
{
	[System.Serializable]
	public partial class ElementHeader : Element
	{
		/// <summary>
		/// The page header this element refers to; the copy constructor shares it, and only
		/// duplicate replaces it with a new one.
		/// </summary>
		internal global::net.obteren.document.PageHeader header;
		internal int headerInd;

		public virtual int getHeaderInd()
		{
			return headerInd;
		}

		[LineNumberTable(new byte[]
		{
			159,
			175,
			104,
			103,
			103
		}), MethodImpl(MethodImplOptions.NoInlining)]
		public ElementHeader(int headerInd, PageHeader header)
		{
			this.header = header;
			this.headerInd = headerInd;
		}

		[LineNumberTable(new byte[]
		{
			159,
			186,
			105,
			108,
			108
		}), MethodImpl(MethodImplOptions.NoInlining)]
		public ElementHeader(ElementHeader src) : base(src)
		{
			header = src.header;
			headerInd = src.headerInd;
		}

		/// <summary>
		/// Makes a shallow copy first, then swaps in header.duplicate, passing the header's parent
		/// cast to ElementSection along with copyBody. The header must be non-null and its parent
		/// must be an ElementSection, or the call throws.
		/// </summary>
		[LineNumberTable(new byte[]
		{
			40,
			103,
			127,
			3
		}), MethodImpl(MethodImplOptions.NoInlining)]
		public virtual ElementHeader duplicate(int copyProps, int copyBody)
		{
			ElementHeader copy = new ElementHeader(this);
			copy.header = copy.header.duplicate((ElementSection)header.getParent(), copyBody);
			return copy;
		}

		public virtual PageHeader getHeader()
		{
			return header;
		}

		/// <summary>
		/// Equal to any ElementHeader, so the header and the index are never compared.
		/// </summary>
		[LineNumberTable(78)]
		public override bool equals(object obj)
		{
			return obj is ElementHeader;
		}

		public override int getType()
		{
			return TYPE_HEADER;
		}

		public override string toString()
		{
			return "ElementHeader";
		}

		/// <summary>
		/// Forwards both ints to duplicate, which gives the copy a duplicated PageHeader.
		/// </summary>
		[LineNumberTable(21), Modifiers(Modifiers.Public | Modifiers.Bridge | Modifiers.Synthetic), EditorBrowsable(EditorBrowsableState.Never), MethodImpl(MethodImplOptions.NoInlining)]
		public override Element __nc300ce21ddeb9bdf232e1829(int i1, int i2)
		{
			return duplicate(i1, i2);
		}

		[HideFromJava]
		protected ElementHeader(SerializationInfo a, StreamingContext b) : base(a, b)
		{
		}

		/// <summary>
		/// Copies header and headerInd from fields only when they are non-null; otherwise they keep
		/// null and 0.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[IKVM.Attributes.LineNumberTable(new byte[]
		    {
		        64,
		        105,
		        116,
		        121
		    })]
		public ElementHeader(net.obteren.document.atweb.ElementHeaderFields fields) : base(fields)
		{
		    net.obteren.document.element.ElementHeader _ = this;
		    if (fields.header != null)
		    {
		        header = fields.header;
		    }
		    if (fields.headerInd != null)
		    {
		        headerInd = fields.headerInd.intValue();
		    }
		}
	}
}
