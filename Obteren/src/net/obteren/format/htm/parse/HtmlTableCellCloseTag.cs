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
	/// This class represents a <code></TD></code> close tag.
	/// 
	/// @date Feb 5, 2007
	/// @version 1.0
	/// </summary>
	[SourceFile("HtmlTokenizer.java"), Serializable]
    internal class HtmlTableCellCloseTag : HtmlCloseTag
	{
        /// <summary>
        /// Deserialization constructor. It restores whichever cell name, "td" or "th", was
        /// serialized.
        /// </summary>
        [IKVM.Attributes.HideFromJavaAttribute]
        protected HtmlTableCellCloseTag(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }

        // Class initialisation (the IKVM static-init hook callers trigger).
        [IKVM.Attributes.Modifiers(IKVM.Attributes.Modifiers.Public | IKVM.Attributes.Modifiers.Static)]
        public static void __clinit()
        {
        }

        /// <summary>
        /// Constructs an close cell tag that represent <code></TD></code>.
        /// </summary>
        [LineNumberTable(new byte[] { 168, 68, 109 })]
		public HtmlTableCellCloseTag()
			: base("td")
		{
		}

		/// <summary>
		/// Same as above but with either "td" or "th"
		/// </summary>
		[LineNumberTable(new byte[] { 168, 71, 105 })]
		public HtmlTableCellCloseTag(string tagName)
			: base(tagName)
		{
		}
	}
}
