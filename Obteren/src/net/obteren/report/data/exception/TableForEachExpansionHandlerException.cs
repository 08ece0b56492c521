/*
 * Exception raised while expanding a table foreach; it extends java.lang.Exception directly, so it
 * carries no tag and no separate type field, only a code folded into the message text.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.Serialization;
using IKVM.Attributes;
using Exception = java.lang.Exception;
using StringBuilder = java.lang.StringBuilder;

namespace net.obteren.report.data.exception
{
    [Serializable]
    public class TableForEachExpansionHandlerException : Exception
    {
        public const int FOREACH_GROUP_STARTED = 100;

        /// <summary>
        /// Joins the message and the code, e.g. "Group error" with 100 gives "Group error;
        /// Type=100".
        /// </summary>
        [LineNumberTable(23)]
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static string makeMessage(string message, int type)
        {
            return new StringBuilder().append(message).append("; Type=").append(type).toString();
        }

        /// <summary>
        /// The type exists only inside the message string, so it can be read back only by parsing
        /// that text.
        /// </summary>
        [LineNumberTable(new byte[]
        {
            159,
            161,
            111
        })]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public TableForEachExpansionHandlerException(string message, int type) : base(makeMessage(message, type))
        {
        }

        [HideFromJava]
        protected TableForEachExpansionHandlerException(SerializationInfo info, StreamingContext context) : base(info, context)
        {
        }
    }
}
