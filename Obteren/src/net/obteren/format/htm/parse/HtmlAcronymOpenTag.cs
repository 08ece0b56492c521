/*
 * Serializable parse token for an opening acronym tag; both the fixed tag name and the title value
 * are kept by the HtmlOpenTag base, not here.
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
	internal class HtmlAcronymOpenTag : HtmlOpenTag
	{
		/// <summary>
		/// The value passed on is the tag's title text.
		/// </summary>
		public HtmlAcronymOpenTag(string titleVal) : base("acronym", titleVal)
		{
			
		}


		/// <summary>
		/// Deserialization only needs the base constructor, since this class declares no fields.
		/// </summary>
		[HideFromJava]
		protected HtmlAcronymOpenTag(SerializationInfo info, StreamingContext context) : base(info, context)
		{
			
		}
	}
}
