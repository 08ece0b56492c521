using System;

using System.Runtime.Serialization;

using IKVM.Attributes;
using IKVM.Runtime;

using s = System;

namespace net.obteren.format.htm.parse
{
	using LineNumberTableAttribute = IKVM.Attributes.LineNumberTableAttribute;
	using SourceFileAttribute = IKVM.Attributes.SourceFileAttribute;
	using NumberUtils = net.obteren.util.number.NumberUtils;
	using TRAP = net.obteren.env.TRAP;

	/// <summary>
	/// This class represents the size="xxx" attribute that can be specified with the <font> tag.
	/// 
	/// @date Jan 22, 2007
	/// @version 1.0
	/// </summary>
	[SourceFile("HtmlTokenizer.java"), Serializable]
	internal class HtmlSizeAttribute : HtmlTagAttribute
	{
        /// <summary>
        /// Deserialization constructor for the [Serializable] pattern. Restored objects keep the
        /// stored sizeHalfPts and do not re-parse the value.
        /// </summary>
        [IKVM.Attributes.HideFromJavaAttribute]
        protected HtmlSizeAttribute(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }

		/// <summary>
		/// Size in half-points
		/// </summary>
		private double sizeHalfPts;

		/// <summary>
		/// Initializes a size attribute using the given size string and the string "size" as the attribute name.
		/// The attribute value should be exactly as it appears in the original HTML
		/// string (though include no surrounding spaces).
		/// 
		/// An attempt is made to parse the size based on it being in standard HTML font sizes (1 .. 7) as well as
		/// being pt or px strings. The pt and px parsing is fairly flexible. If it can't be parsed, the
		/// standard "3" font size is used.
		/// </summary>
		/// <param name="value"> The attribute value.  If <code>value</code> contains quotation marks on its end, they
		/// 			will be removed by the constructor.
		/// </param>
		/// <param name="parentTag"> The <code>ParseModelTag</code> that has this attribute.
		/// 			If <code>parentTag</code> is <code>null</code>, an <code>IllegalArgumentException</code>
		/// 			is thrown. </param>
		[LineNumberTable(new byte[] { 170, 196, 175, 248, 74, 226, 56, 129, 253, 69, 226, 61, 97, 101, 176 })]
        public HtmlSizeAttribute(string value, ParseModelHtmlTag parentTag)
            : base("size", value, parentTag)
        {
            // A size that cannot be parsed never fails the tag. It falls back to the default
            // keyword size "3".
            try
            {
                sizeHalfPts = HtmlSize.getSizeInHalfPts(value);
            }
            catch (TemplateParseException)
            {
                try
                {
                    // "3" is always in the keyword table, so this lookup is expected to give 20
                    // half-points.
                    sizeHalfPts = HtmlSize.getStandardHtmlFontSizeHalfPts("3");
                }
                catch (TemplateParseException)
                {
                    TRAP.trap();
                    // Same value as keyword "3", kept in case the table lookup throws.
                    sizeHalfPts = 20d;
                }
            }
        }

		/// <summary>
		/// Returns the size in half points.
		/// </summary>
		/// <returns> size in half points. </returns>
		public virtual double getSizeInHalfPts()
		{
			// The size is always a half-point value, set once in the constructor.
			return sizeHalfPts;
		}
	}
}
