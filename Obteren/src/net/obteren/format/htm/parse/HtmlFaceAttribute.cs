/*
 * Represents a face attribute. The constructor fixes the name "face" and passes the value and
 * owning tag to the general tag-attribute base, adding no behavior of its own.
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
    internal class HtmlFaceAttribute : HtmlTagAttribute
    {
        [LineNumberTable(new byte[] { 170, 237, 111 })]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public HtmlFaceAttribute(string value, ParseModelHtmlTag Owner)
          : base("face", value, Owner)
        {
        }

        /// <summary>
        /// Deserialization constructor that restores the attribute's state through the base class.
        /// </summary>
        [HideFromJava]
        protected HtmlFaceAttribute(SerializationInfo info, StreamingContext context)
          : base(info, context)
        {
        }
    }
}
