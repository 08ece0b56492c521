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
	/// This class is equivalent to the following tag: <span>.
	/// 
	/// @date Jan 22, 2007
	/// @version 1.0
	/// </summary>
	[SourceFile("HtmlTokenizer.java"), Serializable]
    internal class HtmlSpanOpenTag : HtmlOpenTag
	{
        /// <summary>
        /// Deserialization constructor. The tag name and the original tag text are restored by the
        /// base type.
        /// </summary>
        [IKVM.Attributes.HideFromJavaAttribute]
        protected HtmlSpanOpenTag(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }

		/// <summary>
		/// Constructs a standard init span open tag.
		/// 
		/// @param tagTypeString The exact string used
		/// 		to create this tag (minus angle brackets), though surrounding whitespace may be omitted.
		/// 		Character case may be different (upper, lower, mixed).  This string will be stored exactly
		/// 		as it is specified here; no case changes, no whitespace elimination, etc.
		/// </summary>
		[LineNumberTable(new byte[] { 167, 151, 110 })]
		public HtmlSpanOpenTag(string tagTypeString)
			: base("span", tagTypeString)
		{
		}
	}
}
