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
	/// This class represents an open subscript tag.  This is equivalent to <sub> without the attributes 
	/// listed at http://www.w3.org/TR/REC-html40/present/graphics.html#edef-sub.
	/// 
	/// @date Jan 22, 2007
	/// @version 1.0
	/// </summary>
	[SourceFile("HtmlTokenizer.java"), Serializable]
    internal class HtmlSubscriptOpenTag : HtmlOpenTag
	{
        /// <summary>
        /// Deserialization constructor. The tag name and the original tag text come from serialized
        /// state.
        /// </summary>
        [IKVM.Attributes.HideFromJavaAttribute]
        protected HtmlSubscriptOpenTag(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }

		/// <summary>
		/// Constructs a standard sub open tag.
		/// </summary>
		[LineNumberTable(new byte[] { 167, 193, 110 })]
		public HtmlSubscriptOpenTag(string tagTypeString)
			: base("sub", tagTypeString)
		{
		}
	}
}
