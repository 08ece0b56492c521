/*
 * Keeps OutputDocBody builders in last-in, first-out order. push makes a builder current, peek
 * returns it without removing it, and pop removes it so the builder beneath becomes current again.
 * The constructor starts the stack empty, so pop or peek before any push throws java.util's
 * EmptyStackException. Each builder keeps its own nesting levels; this stack only orders whole
 * builders.
 */
#pragma warning disable 109

using System;
using IKVM.Attributes;

namespace net.obteren.format.htm.parse
{
    [global::IKVM.Attributes.SourceFile("OutputDocBuilder.java")]
    internal class OutputDocBodyStack : global::java.lang.Object
    {
        [global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Private | global::IKVM.Attributes.Modifiers.Final)]
        [global::IKVM.Attributes.Signature("Ljava/util/Stack<Lnet/obteren/format/htm/parse/OutputDocBody;>;")]
        private global::java.util.Stack outDocBodyStack;

        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [LineNumberTable(new byte[] { 175, 35, 104, 107 })]
        public OutputDocBodyStack()
{
            this.outDocBodyStack = new global::java.util.Stack();
        }

        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [LineNumberTable(new byte[] { 175, 40, 109 })]
        public virtual void push(OutputDocBody body)
{
            outDocBodyStack.push(body);
        }

        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [LineNumberTable((ushort)3998)]
        public virtual OutputDocBody pop()
{
            return (OutputDocBody)outDocBodyStack.pop();
        }

        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [LineNumberTable((ushort)4002)]
        public virtual OutputDocBody peek()
{
            return (OutputDocBody)outDocBodyStack.peek();
        }
    }
}
