/*
 * Close tag for the abbr element, which passes the fixed tag name "abbr" to HtmlCloseTag.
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
	internal class HtmlAbbrCloseTag : HtmlCloseTag
	{
		public HtmlAbbrCloseTag() : base("abbr")
		{
			
		}


		/// <summary>
		/// This is the deserialization constructor. Restoring state is left wholly to the base
		/// class.
		/// </summary>
		[HideFromJava]
		protected HtmlAbbrCloseTag(SerializationInfo info, StreamingContext context) : base(info, context)
		{
			
		}
	}
}
