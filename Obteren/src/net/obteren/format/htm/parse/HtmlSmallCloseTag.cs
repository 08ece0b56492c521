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
	/// This class represents a small close tag.  This is equivalent to <small> without the
	/// optional attributes listed at http://www.w3.org/TR/REC-html40/present/graphics.html#edef-SMALL.
	/// 
	/// @date Jan 22, 2007
	/// @version 1.0
	/// </summary>
	[SourceFile("HtmlTokenizer.java"), Serializable]
    internal class HtmlSmallCloseTag : HtmlCloseTag
	{
        /// <summary>
        /// Deserialization constructor. The tag name is restored by the base, not set to "small"
        /// here.
        /// </summary>
        [IKVM.Attributes.HideFromJavaAttribute]
        protected HtmlSmallCloseTag(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }

        /// <summary>
        /// Constructs a standard small close tag.
        /// </summary>
        [LineNumberTable(new byte[] { 167, 144, 109 })]
		public HtmlSmallCloseTag()
			: base("small")
		{
		}
	}
}
