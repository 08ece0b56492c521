/*
 * Java enum represented as a .NET class: four singleton instances are created once in the static
 * constructor and exposed through read-only static properties. values() and valueOf() allow lookup
 * of every constant or of one by name. The nested .NET enum __Enum repeats the same four names in
 * the same order.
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

namespace net.obteren.report.data.expansion
{
    [Modifiers(Modifiers.Public | Modifiers.Final | Modifiers.Super | Modifiers.Enum)]
    [Signature("Ljava/lang/Enum<Lnet/obteren/report/data/expansion/ElementAction;>;")]
    [Serializable]
    public sealed class ElementAction : Enum
    {
        /// <summary>
        /// Backing field for ADD_ALL; it is internal rather than public, so code outside the
        /// assembly reaches the constant through the property.
        /// </summary>
        [Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
        internal static ElementAction addAll;

        [Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
        internal static ElementAction addNoBody;

        [Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
        internal static ElementAction skipTillForeach;

        [Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
        internal static ElementAction skip;

        /// <summary>
        /// Holds the instances in ordinal order; it stays private and is only handed out as a copy.
        /// </summary>
        [Modifiers(Modifiers.Synthetic | Modifiers.Private | Modifiers.Static | Modifiers.Final)]
        private static ElementAction[] allValues;

        /// <summary>
        /// Private, so the four instances built in the static constructor are the only ones;
        /// java.lang.Enum keeps the name and ordinal for name(), ordinal() and compareTo.
        /// </summary>
        [Signature("()V")]
        [LineNumberTable(17)]
        [MethodImpl(MethodImplOptions.NoInlining)]
        private ElementAction(string name, int ordinal) : base(name, ordinal)
        {
            GC.KeepAlive(this);
        }

        [Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
        public static ElementAction ADD_ALL
        {
            [HideFromJava]
            get
            {
                return addAll;
            }
        }

        [Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
        public static ElementAction ADD_NO_BODY
        {
            [HideFromJava]
            get
            {
                return addNoBody;
            }
        }

        [Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
        public static ElementAction SKIP_TILL_FOREACH
        {
            [HideFromJava]
            get
            {
                return skipTillForeach;
            }
        }

        [Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
        public static ElementAction SKIP
        {
            [HideFromJava]
            get
            {
                return skip;
            }
        }

        /// <summary>
        /// Returns a copy of allValues, so callers can reorder or overwrite the result without
        /// changing the shared array; each call allocates a new four-element array.
        /// </summary>
        [LineNumberTable(17)]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static ElementAction[] values()
        {
            return (ElementAction[])allValues.Clone();
        }

        /// <summary>
        /// Matches the exact constant name set in the static constructor, e.g. "SKIP" returns SKIP;
        /// java.lang.Enum.valueOf throws IllegalArgumentException for an unknown name and
        /// NullPointerException for null.
        /// </summary>
        [LineNumberTable(17)]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static ElementAction valueOf(string name)
        {
            return (ElementAction)Enum.valueOf(ClassLiteral<ElementAction>.Value, name);
        }

        /// <summary>
        /// Creates each constant with its name and an ordinal from 0 to 3, then fills allValues in
        /// that same order, so values()[i].ordinal() equals i. Any reordering must keep names,
        /// ordinals and array positions consistent.
        /// </summary>
        [LineNumberTable(new byte[]
        {
            159,
            160,
            112,
            112,
            112,
            240,
            60
        })]
        static ElementAction()
        {
            addAll = new ElementAction("ADD_ALL", 0);
            addNoBody = new ElementAction("ADD_NO_BODY", 1);
            skipTillForeach = new ElementAction("SKIP_TILL_FOREACH", 2);
            skip = new ElementAction("SKIP", 3);
            allValues = new ElementAction[]
            {
                addAll,
                addNoBody,
                skipTillForeach,
                skip
            };
        }

        /// <summary>
        /// Lists the constants for .NET code in the same order as the ordinals, so ADD_ALL is 0 and
        /// SKIP is 3 in both.
        /// </summary>
        [Serializable]
        [HideFromJava]
        public enum __Enum
        {
            ADD_ALL,
            ADD_NO_BODY,
            SKIP_TILL_FOREACH,
            SKIP
        }
    }
}
