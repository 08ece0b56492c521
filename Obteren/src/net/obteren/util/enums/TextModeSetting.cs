using System;
using IKVM.Attributes;
using System.Runtime.CompilerServices;

namespace net.obteren.util.enums
{
    /// <summary>
    /// Enum of text-handling modes built on java.lang.Enum so the same constants work from both
    /// .NET and Java code.
    /// </summary>
    [Serializable]
    [Signature("Ljava/lang/Enum<Lnet/obteren/util/enums/TextModeSetting;>;")]
    [Modifiers(Modifiers.Public | Modifiers.Final | Modifiers.Super | Modifiers.Enum)]
    public sealed class TextModeSetting : java.lang.Enum
    {
        [Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
        internal static TextModeSetting ignoreValue;
        /// <summary>
        /// LINEBREAK is deprecated but still created and listed in values(), so its ordinal 1 stays
        /// reserved and the later ordinals do not shift.
        /// </summary>
        [Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
        [Obsolete]
        [java.lang.Deprecated]
        internal static TextModeSetting lineBreakValue;
        [Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
        internal static TextModeSetting newLineValue;
        [Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
        internal static TextModeSetting paragraphValue;
        [Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
        internal static TextModeSetting trimValue;
        [Modifiers(Modifiers.Private | Modifiers.Static | Modifiers.Final | Modifiers.Synthetic)]
        private static TextModeSetting[] allValues;

        /// <summary>
        /// GC.KeepAlive does not change behaviour. The name and ordinal passed here become name()
        /// and ordinal() for each constant.
        /// </summary>
        [LineNumberTable(6)]
        [MethodImpl(MethodImplOptions.NoInlining)]
        [Signature("()V")]
        private TextModeSetting(string str, int num) : base(str, num)
        {
            GC.KeepAlive(this);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        [LineNumberTable(6)]
        public static TextModeSetting[] values()
        {
            // A clone is returned so callers cannot reorder or replace the shared array.
            return (TextModeSetting[]) TextModeSetting.allValues.Clone();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        [LineNumberTable(6)]
        public static TextModeSetting valueOf(string name)
        {
            // The match on name is exact and case-sensitive, such as "TRIM". An unknown name
            // throws.
            return (TextModeSetting) java.lang.Enum.valueOf(ikvm.@internal.ClassLiteral<TextModeSetting>.Value, name);
        }

        [LineNumberTable(new byte[]
        {
            159, 149, 144, 176, 144, 144, 240,
            54
        })]
        static TextModeSetting()
        {
            // Construction order fixes the ordinals IGNORE 0 through TRIM 4, and they must match
            // __Enum and the order of allValues.
            TextModeSetting textModeSetting = new TextModeSetting("IGNORE", 0);
            TextModeSetting.ignoreValue = textModeSetting;
            textModeSetting = new TextModeSetting("LINEBREAK", 1);
            TextModeSetting.lineBreakValue = textModeSetting;
            textModeSetting = new TextModeSetting("NEWLINE", 2);
            TextModeSetting.newLineValue = textModeSetting;
            textModeSetting = new TextModeSetting("PARAGRAPH", 3);
            TextModeSetting.paragraphValue = textModeSetting;
            textModeSetting = new TextModeSetting("TRIM", 4);
            TextModeSetting.trimValue = textModeSetting;
            TextModeSetting.allValues = new TextModeSetting[5] { TextModeSetting.ignoreValue, TextModeSetting.lineBreakValue, TextModeSetting.newLineValue, TextModeSetting.paragraphValue, TextModeSetting.trimValue };
        }

        [Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
        public static TextModeSetting IGNORE
        {
            [HideFromJava]
            get => TextModeSetting.ignoreValue;
        }

        [Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
        public static TextModeSetting LINEBREAK
        {
            [HideFromJava]
            get => TextModeSetting.lineBreakValue;
        }

        [Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
        public static TextModeSetting NEWLINE
        {
            [HideFromJava]
            get => TextModeSetting.newLineValue;
        }

        [Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
        public static TextModeSetting PARAGRAPH
        {
            [HideFromJava]
            get => TextModeSetting.paragraphValue;
        }

        [Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
        public static TextModeSetting TRIM
        {
            [HideFromJava]
            get => TextModeSetting.trimValue;
        }

        /// <summary>
        /// This .NET enum mirrors the Java constants by position. Adding or reordering a constant
        /// means changing both lists together.
        /// </summary>
        [HideFromJava]
        [Serializable]
        public enum __Enum
        {
            IGNORE,
            LINEBREAK,
            NEWLINE,
            PARAGRAPH,
            TRIM
        }
    }
}
