/*
 * Exception for errors in foreach tags, passing a numeric type code, a message and the offending
 * tag to TagException. The codes 100 to 108 overlap the values LogicTagException uses for other
 * meanings. For example, 101 means an invalid property here but a missing end tag there, so a code
 * only has meaning together with the exception class.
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
    public class ForeachTagException : TagException
    {
        /// <summary>
        /// The type codes run consecutively from 100, and each one has its own value so that the
        /// kinds of error can be told apart.
        /// </summary>
        public const int TYPE_INVALID_PLACEMENT = 100;

        public const int TYPE_INVALID_PROPERTY = 101;

        public const int TYPE_GROUP_NOT_FOUND = 102;

        public const int TYPE_END_TAG_NOT_FOUND = 103;

        public const int TYPE_GROUP_NOT_NESTED = 104;

        public const int TYPE_PROCESSING = 105;

        public const int TYPE_INVALID_NESTING = 106;

        public const int TYPE_INVALID_HORIZONTAL_MERGE = 107;

        public const int TYPE_INVALID_VERTICAL_MERGE = 108;

        /// <summary>
        /// Arguments arrive as message, type, tag but go to the base as type, message, tag, so
        /// callers must follow this order and not the base's.
        /// </summary>
        [LineNumberTable(new byte[]
        {
            14,
            107
        })]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public ForeachTagException(string message, int type, BaseTag tag) : base(type, message, tag)
        {
        }

        /// <summary>
        /// Deserialization constructor; it passes the stored data straight to the base and adds
        /// nothing of its own.
        /// </summary>
        [HideFromJava]
        protected ForeachTagException(SerializationInfo info, StreamingContext context) : base(info, context)
        {
        }
    }
}
