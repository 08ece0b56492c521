/*
 * ParsePosition subclass that adds a check treating a parse as failed unless it reached the end of
 * the given text without errors.
 */
using System;
using java.lang;
using java.text;

namespace net.obteren.env {
    public class MyParsePosition : ParsePosition {
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [IKVM.Attributes.LineNumberTableAttribute(new byte[] { 159, 167, 105 })]
        public MyParsePosition(int index) :
                base(index) {
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [IKVM.Attributes.LineNumberTableAttribute((ushort)29)]
        public virtual bool isError(string nodeText) {
            // The base error index stays -1 unless a parse fails, so either a recorded error or an
            // index short of the text's end counts as failure; parsing "12abc" that stops at index
            // 2 of 5 returns true.
            return (this.getErrorIndex() >= 0) || (this.getIndex() < java.lang.String.instancehelper_length(nodeText));
        }
    }
}
