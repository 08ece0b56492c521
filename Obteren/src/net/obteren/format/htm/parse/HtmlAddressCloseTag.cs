/*
 * Serializable parse token for a closing address tag; it carries no fields and only gives
 * HtmlCloseTag the fixed tag name.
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
	internal class HtmlAddressCloseTag : HtmlCloseTag
	{
		/// <summary>
		/// Closing token for address, mirroring the other close tags.
		/// </summary>
		public HtmlAddressCloseTag() : base("address")
		{
			
		}


		/// <summary>
		/// Forwards serialized data to HtmlCloseTag, which restores all state this token carries.
		/// </summary>
		[HideFromJava]
		protected HtmlAddressCloseTag(SerializationInfo info, StreamingContext context) : base(info, context)
		{
			
		}
	}
}
