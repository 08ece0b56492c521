using System;
using IKVM.Attributes;
using java.lang;
using net.obteren.env;
using net.obteren.util;

namespace net.obteren.document.element.@field
{
	/// <summary>
	/// Represents a grouping of elements that was not recognized by the import process.
	/// </summary>
	[Serializable]
	public class ElementFieldUnknown : ElementField 
	{
		/// <summary>
		/// Creates a new unknown field from a existing copy.
		/// </summary>
		/// <param name="src">The unknown field being copied. </param>
		/// <param name="copyMode">Mode for copying sub-objects</param>
		public ElementFieldUnknown(ElementField src, int copyMode) : base(src, copyMode) 
		{}

		/// <summary>
		/// Creates a copy of an existing unknown element. 
		/// </summary>
		/// <param name="copyProps">How to copy props </param>
		/// <param name="copyBody">How to copy body </param>
		public virtual ElementFieldUnknown duplicate (int copyProps, int copyBody) 
		{
			// Only a copy with copyBody equal to 0 is accepted; the copy mode passed on is
			// therefore always 0.
			AssertException._assert((copyBody != 0) ^ true);
			return new ElementFieldUnknown (this, copyBody);
		}

		public override string toString()
		{
			return "field-unknown{" + base.toString()+"}";
		}

		/// <summary>
		/// Equality is the same as for the base field; an unknown field adds no state of its own.
		/// </summary>
		public override bool equals(object obj)
		{
			return base.equals(obj);
		}

		[Modifiers(Modifiers.Synthetic | Modifiers.Bridge | Modifiers.Public)]
		[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
		[LineNumberTable(24)]
		public override Element __nc300ce21ddeb9bdf232e1829(int i1, int i2)
		{
			return duplicate(i1, i2);
		}

		[HideFromJava]
		protected ElementFieldUnknown(System.Runtime.Serialization.SerializationInfo a, System.Runtime.Serialization.StreamingContext b) : base(a, b)
		{
		}
	}
}
