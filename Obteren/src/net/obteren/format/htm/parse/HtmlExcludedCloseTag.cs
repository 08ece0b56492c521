/*
 * Represents a closing tag for an element the parser leaves out. It takes its name from the caller
 * and always reports that it has no attributes.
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
    internal class HtmlExcludedCloseTag : HtmlCloseTag
    {
        [LineNumberTable(new byte[] { 164, 250, 105 })]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public HtmlExcludedCloseTag(string str)
          : base(str)
        {
        }

        /// <summary>
        /// Returns false for any name, null included, so attribute lookups on an excluded close tag
        /// never match.
        /// </summary>
        public override bool hasAttribute(string attrName)
        {
            return false;
        }

        [HideFromJava]
        protected HtmlExcludedCloseTag(SerializationInfo info, StreamingContext context)
          : base(info, context)
        {
        }
    }
}
