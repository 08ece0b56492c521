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
	/// This class represents a strike close tag.  This is equivalent to <strike> without the
	/// optional attributes listed at http://www.w3.org/TR/REC-html40/present/graphics.html#edef-STRIKE.
	/// 
	/// @date Jan 22, 2007
	/// @version 1.0
	/// </summary>
	[SourceFile("HtmlTokenizer.java"), Serializable]
    internal class HtmlStrikeCloseTag : HtmlCloseTag
	{
        /// <summary>
        /// Deserialization constructor. The tag name is restored from serialized state by the base.
        /// </summary>
        [IKVM.Attributes.HideFromJavaAttribute]
        protected HtmlStrikeCloseTag(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }

        /// <summary>
        /// Constructs a standard strike close tag.
        /// </summary>
        [LineNumberTable(new byte[] { 167, 172, 109 })]
		public HtmlStrikeCloseTag()
			: base("strike")
		{
		}
	}
}
