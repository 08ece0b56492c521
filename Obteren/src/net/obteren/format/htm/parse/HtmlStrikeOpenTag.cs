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
	/// This class represents an open strike tag.  This is equivalent to <strike> without the attributes 
	/// listed at http://www.w3.org/TR/REC-html40/present/graphics.html#edef-STRIKE.
	/// 
	/// @date Jan 22, 2007
	/// @version 1.0
	/// </summary>
	[SourceFile("HtmlTokenizer.java"), Serializable]
    internal class HtmlStrikeOpenTag : HtmlOpenTag
	{
        /// <summary>
        /// Deserialization constructor. The tag name and the exact original tag text are restored
        /// by the base.
        /// </summary>
        [IKVM.Attributes.HideFromJavaAttribute]
        protected HtmlStrikeOpenTag(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }

		/// <summary>
		/// Constructs a standard init strike open tag.
		/// 
		/// @param tagTypeString The exact string used
		/// 		to create this tag (minus angle brackets), though surrounding whitespace may be omitted.
		/// 		Character case may be different (upper, lower, mixed).  This string will be stored exactly
		/// 		as it is specified here; no case changes, no whitespace elimination, etc.
		/// </summary>
		[LineNumberTable(new byte[] { 167, 165, 110 })]
		public HtmlStrikeOpenTag(string tagTypeString)
			: base("strike", tagTypeString)
		{
		}
	}
}
