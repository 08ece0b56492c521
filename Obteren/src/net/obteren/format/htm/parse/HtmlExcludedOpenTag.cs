/*
 * Represents an opening tag for excluded content, named by the caller and given an empty second
 * argument. It acts as an empty sink: added children are dropped, removals do nothing, and it
 * reports zero children and no attributes.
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
    internal class HtmlExcludedOpenTag : HtmlOpenTag
    {
        [LineNumberTable(new byte[] { 164, 201, 110 })]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public HtmlExcludedOpenTag(string text)
          : base(text, "")
        {
        }

        /// <summary>
        /// Discards the element, so content nested inside an excluded tag never enters the tree
        /// below it.
        /// </summary>
        public override void addElement(HtmlElement elem)
        {
        }

        public override void removeElement(int index)
        {
        }

        public override int getNumChildren()
        {
            return 0;
        }

        /// <summary>
        /// Returns null for every index, because getNumChildren always reports 0 and no child is
        /// ever stored.
        /// </summary>
        public override HtmlElement getChild(int index)
        {
            return null;
        }

        public override bool hasAttribute(string attrName)
        {
            return false;
        }

        [HideFromJava]
        protected HtmlExcludedOpenTag(SerializationInfo info, StreamingContext context)
          : base(info, context)
        {
        }
    }
}
