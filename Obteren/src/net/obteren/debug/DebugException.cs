/*
 * Defines a runtime exception that carries a debug mode; its message is a fixed STOP text when the
 * mode is STOP.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.Serialization;
using IKVM.Attributes;
using java.lang;

namespace net.obteren.debug
{
    [Serializable]
    public class DebugException : RuntimeException
    {
        public const int STOP = 0;

        private int mode;

        [LineNumberTable(new byte[]
        {
            159, 173, 232, 56, 231,
            73, 103
        })]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public DebugException(int mode)
        {
            var debugException = this;
            this.mode = 0;
            this.mode = mode;
        }

        public virtual int getMode()
        {
            return mode;
        }

        [LineNumberTable(new byte[]
        {
            0, 144, 134
        })]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override string getMessage()
        {
            // Other modes fall back to the base message, which is null because the constructor
            // passes no message to the base class.
            if (mode == 0)
            {
                return "DebugException - STOP";
            }

            return base.getMessage();
        }

        /// <summary>
        /// Deserialization constructor for .NET serialization; it hands the data straight to the
        /// base class.
        /// </summary>
        [HideFromJava]
        protected DebugException(SerializationInfo a, StreamingContext b)
            : base(a, b)
        {
        }
    }
}
