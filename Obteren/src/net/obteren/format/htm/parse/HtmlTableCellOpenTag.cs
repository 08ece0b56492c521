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
	/// This class represents a table cell open tag (<code><TD></code> or <code><TH></code>).
	/// 
	/// @date Feb 5, 2007
	/// @version 1.0
	/// </summary>
	[SourceFile("HtmlTokenizer.java"), Serializable]
    internal class HtmlTableCellOpenTag : HtmlOpenTag
	{
        /// <summary>
        /// Deserialization constructor. It restores the cell tag name, "td" or "th", and the
        /// original text by way of the base type.
        /// </summary>
        [IKVM.Attributes.HideFromJavaAttribute]
        protected HtmlTableCellOpenTag(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }

        // Class initialisation (the IKVM static-init hook callers trigger).
        [IKVM.Attributes.Modifiers(IKVM.Attributes.Modifiers.Public | IKVM.Attributes.Modifiers.Static)]
        public static void __clinit()
        {
        }

		/// <summary>
		/// Constructs a table cell open tag that represents <code><TD></code>.
		/// </summary>
		[LineNumberTable(new byte[] { 168, 58, 110 })]
		public HtmlTableCellOpenTag(string tagTypeString)
			: base("td", tagTypeString)
		{
		}

		/// <summary>
		/// Constructs a table cell open tag.  It is used to create both 
		/// <code><TD></code> and <code><TH></code>.
		/// </summary>
		[LineNumberTable(new byte[] { 168, 61, 106 })]
		public HtmlTableCellOpenTag(string tagName, string tagTypeString)
			: base(tagName, tagTypeString)
		{
		}
	}
}
