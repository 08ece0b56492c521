using System;

using System.Runtime.Serialization;

using IKVM.Attributes;
using IKVM.Runtime;

using s = System;

namespace net.obteren.format.htm.parse
{
	using LineNumberTableAttribute = IKVM.Attributes.LineNumberTableAttribute;
	using SourceFileAttribute = IKVM.Attributes.SourceFileAttribute;

	/// <summary>
	/// This class represents the style="xxx" attribute that can be specified with the <xxx> tag.
	/// 
	/// @date Jan 22, 2007
	/// @version 1.0
	/// </summary>
	[SourceFile("HtmlTokenizer.java"), Serializable]
    internal class HtmlStyleAttribute : HtmlTagAttribute
	{
        /// <summary>
        /// Deserialization constructor. The CSS parsing in the public constructor is not repeated,
        /// so the parent tag's CSS attributes are not set again here.
        /// </summary>
        [IKVM.Attributes.HideFromJavaAttribute]
        protected HtmlStyleAttribute(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }

		/// <summary>
		/// Initializes a style attribute using the given attribute value and the string "style" as the attribute name.
		/// The attribute value should be exactly as it appears in the original HTML
		/// string (though include no surrounding spaces).
		/// 
		/// The body of this attribute is parsed as a CSS declaration block and its attributes are set on the parent tag.
		/// </summary>
		/// <param name="value"> The attribute value.  If <code>value</code> contains quotation marks on its end, they
		/// 			will be removed by the constructor.
		/// </param>
		/// <param name="parentTag"> The <code>ParseModelTag</code> that has this attribute.  It receives the parsed
		/// 			CSS attributes. </param>
		[LineNumberTable(new byte[] { 171, 78, 141, 103, 110 })]
        public HtmlStyleAttribute(string value, ParseModelHtmlTag parentTag)
            : base("style", value, parentTag)
        {
            // The raw value is passed, as given to the base constructor, and parsed as a CSS
            // declaration block.
            CssDeclarationBlock block = new CssDeclarationBlock(value);
            // This step changes the parent tag, so a null parentTag throws here. Each style
            // attribute built replaces or merges the parent's CSS attributes through
            // setCssAttributes.
            parentTag.setCssAttributes(block.getAttributes());
        }
	}
}
