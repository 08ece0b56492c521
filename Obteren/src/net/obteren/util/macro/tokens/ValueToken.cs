/*
 * Abstract base for literal operand tokens, which passes 0 to the Token base constructor. By
 * default it rejects negation and attaching child tokens with IllegalArgumentException. So a parse
 * that puts one literal straight after another, or hangs an operand off a literal, fails with an
 * error.
 */
using System.Runtime.CompilerServices;
using IKVM.Attributes;
using IKVM.Runtime;
using java.lang;
using java.util;
using net.obteren.datasource;
using net.obteren.env;
using net.obteren.xmlreport;
using Runtime_Exception = System.Exception;


namespace net.obteren.util.macro.tokens
{
    public abstract class ValueToken : Token
    {
        [LineNumberTable(new byte[] { 159, 149, 105 })]
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal ValueToken()
            : base(0)
        {
        }

        /// <summary>
        /// This always throws unless a subclass overrides it, so only overriding subclasses accept
        /// a leading minus sign.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        [LineNumberTable(11)]
        public virtual void setNegative()
        {
            var str = "ObterenMacroEvaluatoruator:ValueToken - Cannot call this for types other than long or double";
            throw new IllegalArgumentException(str);
        }

        /// <summary>
        /// Both child-setting methods ignore the index and the passed token and throw every time,
        /// because a literal holds no operands.
        /// </summary>
        [LineNumberTable(15)]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void setToken(int index, Token left)
        {
            var str = "ObterenMacroEvaluatoruator:ValueToken - Cannot have two literals in a row";
            throw new IllegalArgumentException(str);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        [LineNumberTable(19)]
        public virtual void setRight(int index, Token right)
        {
            var str = "ObterenMacroEvaluatoruator:ValueToken - Cannot have two literals in a row";
            throw new IllegalArgumentException(str);
        }
    }
}
