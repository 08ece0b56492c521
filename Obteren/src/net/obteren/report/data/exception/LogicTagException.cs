/*
 * Exception for errors in logic tags, passing a type code, a message and the tag to TagException.
 * Its three codes reuse the numbers 100 to 102, which ForeachTagException gives other meanings.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.Serialization;
using IKVM.Attributes;
using IKVM.Runtime;
using ikvm.@internal;
using java.lang;
using java.util;
using net.obteren.datasource;
using net.obteren.report.data.exception;
using net.obteren.report.data.expansion;
using net.obteren.tags;
using Array = System.Array;
using Class = java.lang.Class;
using DateTime = System.DateTime;
using Double = System.Double;
using Enum = java.lang.Enum;
using Exception = java.lang.Exception;
using Float = System.Single;
using Integer = System.Int32;
using StackTraceElement = java.lang.StackTraceElement;
using String = System.String;
using StringBuilder = java.lang.StringBuilder;
using Throwable = java.lang.Throwable;

namespace net.obteren.report.data.exception
{
    [Serializable]
    public class LogicTagException : TagException
    {
        public const int TYPE_INVALID_PLACEMENT = 100;

        /// <summary>
        /// A missing end tag is 101 here but 103 in ForeachTagException, so code that switches on
        /// the type must know which class threw.
        /// </summary>
        public const int TYPE_END_TAG_NOT_FOUND = 101;

        public const int TYPE_INVALID_NESTING = 102;

        /// <summary>
        /// Arguments are message, type, tag, reordered to type, message, tag for the base.
        /// </summary>
        [LineNumberTable(new byte[]
        {
            159,
            177,
            107
        })]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public LogicTagException(string message, int type, BaseTag tag) : base(type, message, tag)
        {
        }

        /// <summary>
        /// Deserialization constructor that only forwards to the base.
        /// </summary>
        [HideFromJava]
        protected LogicTagException(SerializationInfo info, StreamingContext context) : base(info, context)
        {
        }
    }
}
