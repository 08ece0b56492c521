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
	/// This class represents a strong close tag.  This is equivalent to <strong> without the
	/// optional attributes listed at http://www.w3.org/TR/REC-html40/struct/global.html#edef-STRONG.
	/// 
	/// @date Jan 22, 2007
	/// @version 1.0
	/// </summary>
	[SourceFile("HtmlTokenizer.java"), Serializable]
    internal class HtmlStrongCloseTag : HtmlCloseTag
	{
        /// <summary>
        /// Deserialization constructor. State comes from the base, so "strong" is not set again
        /// here.
        /// </summary>
        [IKVM.Attributes.HideFromJavaAttribute]
        protected HtmlStrongCloseTag(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }

        /// <summary>
        /// Constructs a standard strong close tag.
        /// </summary>
        [LineNumberTable(new byte[] { 167, 186, 109 })]
		public HtmlStrongCloseTag()
			: base("strong")
		{
		}
	}
}
