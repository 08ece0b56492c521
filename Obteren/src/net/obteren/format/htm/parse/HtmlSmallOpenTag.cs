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
	/// This class represents an open small tag.  This is equivalent to <small> without the attributes 
	/// listed at http://www.w3.org/TR/REC-html40/present/graphics.html#edef-SMALL.
	/// 
	/// @date Jan 22, 2007
	/// @version 1.0
	/// </summary>
	[SourceFile("HtmlTokenizer.java"), Serializable]
    internal class HtmlSmallOpenTag : HtmlOpenTag
	{
        /// <summary>
        /// Deserialization constructor. The tag name and the stored tagTypeString come from the
        /// serialized state.
        /// </summary>
        [IKVM.Attributes.HideFromJavaAttribute]
        protected HtmlSmallOpenTag(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }

		/// <summary>
		/// Constructs a standard init small open tag.
		/// 
		/// @param tagTypeString The exact string used
		/// 		to create this tag (minus angle brackets), though surrounding whitespace may be omitted.
		/// 		Character case may be different (upper, lower, mixed).  This string will be stored exactly
		/// 		as it is specified here; no case changes, no whitespace elimination, etc.
		/// </summary>
		[LineNumberTable(new byte[] { 167, 137, 110 })]
		public HtmlSmallOpenTag(string tagTypeString)
			: base("small", tagTypeString)
		{
		}
	}
}
