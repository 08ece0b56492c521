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
	/// This class represents the src="xxx" attribute that can be specified with the <img> tag.
	/// 
	/// @date Jan 22, 2007
	/// @version 1.0
	/// </summary>
	[SourceFile("HtmlTokenizer.java"), Serializable]
    internal class HtmlSrcAttribute : HtmlTagAttribute
	{
        /// <summary>
        /// Deserialization constructor. The attribute name, value and parent are restored by the
        /// base. Quote stripping is described for the public constructor, which is not run here.
        /// </summary>
        [IKVM.Attributes.HideFromJavaAttribute]
        protected HtmlSrcAttribute(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }

		/// <summary>
		/// Initializes a src attribute using the given value and the string "src" as the attribute name.
		/// The attribute value should be exactly as it appears in the original HTML
		/// string (though include no surrounding spaces).
		/// </summary>
		/// <param name="value"> The attribute value.  If <code>value</code> contains quotation marks on its end, they
		/// 			will be removed by the constructor. </param>
		/// <param name="parentTag"> The <code>ParseModelTag</code> that has this attribute. </param>
		[LineNumberTable(new byte[] { 171, 72, 111 })]
		public HtmlSrcAttribute(string value, ParseModelHtmlTag parentTag)
			: base("src", value, parentTag)
		{
		}
	}
}
