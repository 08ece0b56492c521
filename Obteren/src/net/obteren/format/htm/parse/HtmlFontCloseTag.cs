/*
 * Represents the closing font tag. The parameterless constructor always passes the fixed name
 * "font" to the close-tag base, and the class adds no state of its own.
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
    internal class HtmlFontCloseTag : HtmlCloseTag
    {
        [LineNumberTable(new byte[] { 166, 49, 109 })]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public HtmlFontCloseTag()
          : base("font")
        {
        }

        [HideFromJava]
        protected HtmlFontCloseTag(SerializationInfo info, StreamingContext context)
          : base(info, context)
        {
        }
    }
}
