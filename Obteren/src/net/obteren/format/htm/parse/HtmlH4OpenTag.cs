using System.Runtime.Serialization;
using net.obteren.document.element;

using System;
using Logger = net.obteren.env.Logger;
using java.awt.color;
using java.awt.font;
using java.awt.geom;
using java.awt.image;
using java.awt;
using java.lang;

namespace net.obteren.format.htm.parse
{
	
	/// <summary>
	/// The class for the h4 element.
	/// </summary>
	[Serializable]
	internal class HtmlH4OpenTag : HtmlHeadingOpenTag
	{
		/// <summary>
		/// Open tag for h4; attrText is the raw attribute text, passed unchanged to the base class.
		/// </summary>
		public HtmlH4OpenTag(string attrText) : base("h4", attrText)
		{
		}
		
		protected HtmlH4OpenTag(SerializationInfo info, StreamingContext ctx) : base(info, ctx)
		{
		}
		
		/// <summary>
		/// Applies the default character style to the specified Char.
		/// 
		/// @param elemChar
		/// @return void
		/// </summary>
		public static new void applyDefaultStyleToChar(ElementChar elemChar)
		{
			// The shared heading style is applied first, so the size set below overrides any size
			// it sets.
			HtmlHeadingOpenTag.applyDefaultStyleToChar(elemChar);
			// A 16-pixel size is converted to half-points and then applied to both the normal and
			// the complex-script font size.
			int fontSize = HtmlFontSizeConverters.PixelsToHalfPoints(16);
			elemChar.setFontSize(Integer.valueOf(fontSize));
			elemChar.setFontSizeCs(Integer.valueOf(fontSize));
		}
		
		/// <summary>
		/// Gets the level of this heading
		/// </summary>

		public override int getLevel()
		{
			return 4;
		}
	}
}
