/*
 * The alt attribute of an HTML tag. It passes the name "alt", the raw value and the owning open
 * tag to HtmlTagAttribute.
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

	[Serializable]
	internal class HtmlAltAttribute : HtmlTagAttribute
	{
		public HtmlAltAttribute(string val, ParseModelHtmlTag openTag) : base("alt", val, openTag)
		{
			
		}


		/// <summary>
		/// This is the deserialization constructor. Restoring state is left wholly to the base
		/// class.
		/// </summary>
		[HideFromJava]
		protected HtmlAltAttribute(SerializationInfo info, StreamingContext context) : base(info, context)
		{
			
		}
	}
}
