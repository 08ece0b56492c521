/*
 * Serializable parse token for an opening address tag; the fixed tag name and the title value are
 * both stored by the HtmlOpenTag base.
 */
#pragma warning disable 1591

namespace net.obteren.format.htm.parse
{
	using java.lang;
	using System.Runtime.Serialization;
	using Serializable = java.io.Serializable;
	using NumberUtils = net.obteren.util.number.NumberUtils;
	using BigDecimal = java.math.BigDecimal;
	using IKVM.Attributes;
	using System;
	using System.Runtime.CompilerServices;

	[Serializable]
	internal class HtmlAddressOpenTag : HtmlOpenTag
	{
		/// <summary>
		/// The value passed on is the tag's title text.
		/// </summary>
		public HtmlAddressOpenTag(string titleVal) : base("address", titleVal)
		{
			
		}


		/// <summary>
		/// Only the base constructor is needed on deserialization, because this class declares no
		/// fields.
		/// </summary>
		[HideFromJava]
		protected HtmlAddressOpenTag(SerializationInfo info, StreamingContext context) : base(info, context)
		{
			
		}
	}
}
