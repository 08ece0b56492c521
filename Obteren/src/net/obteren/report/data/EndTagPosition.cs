/*
 * Records where an end tag sits in a grid: the tag object plus its row and column, kept in public
 * mutable fields.
 */
using System;
using System.Runtime.CompilerServices;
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

namespace net.obteren.report.data
{
    public class EndTagPosition : java.lang.Object
    {
        /// <summary>
        /// The tag itself; it may be null, because the constructor stores whatever it is given.
        /// </summary>
        public BaseTag endTag;

        public int row;

        public int col;

        [LineNumberTable(new byte[]
        {
            159, 166, 104, 103, 103, 103
        })]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public EndTagPosition(BaseTag endTag, int row, int col)
        {
            // Values are stored as given, with no range check, so negative row or column indices
            // are accepted.
            this.endTag = endTag;
            this.row = row;
            this.col = col;
        }
    }
}
