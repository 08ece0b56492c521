/*
 * Represents an opening font tag. The constructor fixes the name "font" and passes along the
 * caller's text, leaving attribute handling and children to the open-tag base class.
 */
using IKVM.Attributes;
using IKVM.Runtime;
using System;
using System.Runtime.CompilerServices;
using System.Runtime.Serialization;

namespace net.obteren.format.htm.parse
{
    [Serializable]
    [SourceFile("HtmlTokenizer.java")]
    internal class HtmlFontOpenTag : HtmlOpenTag
    {
        [LineNumberTable(new byte[] { 166, 42, 110 })]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public HtmlFontOpenTag(string text)
          : base("font", text)
        {
        }

        [HideFromJava]
        protected HtmlFontOpenTag(SerializationInfo info, StreamingContext context)
          : base(info, context)
        {
        }
    }
}
