/*
 * Keeps ElementChar elements in last-in, first-out order for a single character-altering tag.
 * OutputDocBody creates one of these for each name in HtmlTagNames.CharAlteringTags and forwards
 * its tag-keyed push, pop and empty-check calls here, so each tag's chars stay separate from every
 * other tag's.
 */
#pragma warning disable 109

using System;
using IKVM.Attributes;

namespace net.obteren.format.htm.parse
{
    [IKVM.Attributes.NonNestedOuterClass("net.obteren.format.htm.parse.OutputDocBody")]
    public class PreFormatTagCharStack : global::java.lang.Object
    {
        [global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Private | global::IKVM.Attributes.Modifiers.Final)]
        [global::IKVM.Attributes.Signature("Ljava/util/Stack<Lnet/obteren/document/element/ElementChar;>;")]
        private global::java.util.Stack preFormatTagChars;

        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [LineNumberTable(new byte[] { 173, 33, 104, 107 })]
        public PreFormatTagCharStack()
{
            this.preFormatTagChars = new global::java.util.Stack();
        }

        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [LineNumberTable(new byte[] { 173, 45, 109 })]
        public virtual void pushPreFormatTagChar(net.obteren.document.element.ElementChar theChar)
{
            this.preFormatTagChars.push(theChar);
        }

        /// <summary>
        /// Returns and removes the char pushed most recently; on an empty stack java.util.Stack.pop
        /// throws EmptyStackException, so check isPreFormatTagCharStackEmpty first.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [LineNumberTable((ushort)3499)]
        public virtual net.obteren.document.element.ElementChar popPreFormatTagChar()
{
            return (net.obteren.document.element.ElementChar)preFormatTagChars.pop();
        }

        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [LineNumberTable((ushort)3507)]
        public virtual bool isPreFormatTagCharStackEmpty()
{
            return preFormatTagChars.isEmpty();
        }
    }
}
