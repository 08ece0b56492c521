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
	/// This class represents a subscript close tag.  This is equivalent to <sub> without the
	/// optional attributes listed at http://www.w3.org/TR/REC-html40/present/graphics.html#edef-sub.
	/// 
	/// @date Jan 22, 2007
	/// @version 1.0
	/// </summary>
	[SourceFile("HtmlTokenizer.java"), Serializable]
    internal class HtmlSubscriptCloseTag : HtmlCloseTag
	{
        /// <summary>
        /// Deserialization constructor. The "sub" tag name is restored by the base from serialized
        /// state.
        /// </summary>
        [IKVM.Attributes.HideFromJavaAttribute]
        protected HtmlSubscriptCloseTag(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }

        /// <summary>
        /// Constructs a standard sub close tag.
        /// </summary>
        [LineNumberTable(new byte[] { 167, 200, 109 })]
		public HtmlSubscriptCloseTag()
			: base("sub")
		{
		}
	}
}
