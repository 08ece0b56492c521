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
	/// This class represents a span close tag.
	/// 
	/// @date Jan 22, 2007
	/// @version 1.0
	/// </summary>
	[SourceFile("HtmlTokenizer.java"), Serializable]
    internal class HtmlSpanCloseTag : HtmlCloseTag
	{
        /// <summary>
        /// Deserialization constructor. The restored tag keeps its serialized name rather than a
        /// hard-coded "span".
        /// </summary>
        [IKVM.Attributes.HideFromJavaAttribute]
        protected HtmlSpanCloseTag(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }

        /// <summary>
        /// Constructs a standard span close tag.
        /// </summary>
        [LineNumberTable(new byte[] { 167, 158, 109 })]
		public HtmlSpanCloseTag()
			: base("span")
		{
		}
	}
}
