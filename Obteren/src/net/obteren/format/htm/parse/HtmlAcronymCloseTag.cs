/*
 * Serializable parse token for a closing acronym tag; it holds no state of its own and only passes
 * its fixed tag name to HtmlCloseTag.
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
	internal class HtmlAcronymCloseTag : HtmlCloseTag
	{
		/// <summary>
		/// Closing token for acronym, mirroring the abbr close tag.
		/// </summary>
		public HtmlAcronymCloseTag() : base("acronym")
		{
			
		}


		/// <summary>
		/// Hands the serialized data to the HtmlCloseTag constructor, which restores everything
		/// this token carries.
		/// </summary>
		[HideFromJava]
		protected HtmlAcronymCloseTag(SerializationInfo info, StreamingContext context) : base(info, context)
		{
			
		}
	}
}
