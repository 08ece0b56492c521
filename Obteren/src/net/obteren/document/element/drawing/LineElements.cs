/*
 * Groups two sets of line-style constants: Cap for line-end caps and Dash for dash patterns. Each
 * set is a Java-style enum with fixed names and ordinals, a values() method that returns a copy,
 * and a valueOf(string) lookup by exact name. The outer class holds no state and serves only as a
 * container, and some constants are also exposed under extra internal property names.
 */
namespace net.obteren.document.element.drawing
{
    /// <summary>
    /// Has no fields; creating an instance gives nothing beyond the nested enums, which are reached
    /// statically.
    /// </summary>
    public class LineElements : global::java.lang.Object
    {
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [global::IKVM.Attributes.LineNumberTable(17)]
        public LineElements() : base()
        {
        }

        /// <summary>
        /// Three line-end cap styles. Their ordinals follow the order of the static constructor, so
        /// any mapping keyed on ordinal depends on that order.
        /// </summary>
        [global::System.Serializable]
        [global::IKVM.Attributes.Signature("Ljava/lang/Enum<Lnet/obteren/document/element/drawing/LineElements$Cap;>;")]
        public sealed class Cap : global::java.lang.Enum
        {
            // flat, rnd and sq under the hashed names callers use.
            internal static global::net.obteren.document.element.drawing.LineElements.Cap bass
            {
                // Returns the same object as flat, so comparing it by reference with Cap.flat
                // succeeds.
                get { return flatValue; }
            }

            internal static global::net.obteren.document.element.drawing.LineElements.Cap bast
            {
                get { return rndValue; }
            }

            internal static global::net.obteren.document.element.drawing.LineElements.Cap basu
            {
                get { return sqValue; }
            }

            /// <summary>
            /// Filled once in the static constructor and not changed after that; the flat and bass
            /// properties both read it.
            /// </summary>
            internal static global::net.obteren.document.element.drawing.LineElements.Cap flatValue;

            /// <summary>
            /// Read by both rnd and bast.
            /// </summary>
            internal static global::net.obteren.document.element.drawing.LineElements.Cap rndValue;

            /// <summary>
            /// Read by both sq and basu.
            /// </summary>
            internal static global::net.obteren.document.element.drawing.LineElements.Cap sqValue;

            /// <summary>
            /// Master array in ordinal order; values() clones it instead of handing it out.
            /// </summary>
            private static global::net.obteren.document.element.drawing.LineElements.Cap[] allValues;

            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            [global::IKVM.Attributes.LineNumberTable(19)]
            public static global::net.obteren.document.element.drawing.LineElements.Cap[] values()
            {
                // Returns a new array on each call, so changes by a caller do not reach allValues
                // or later callers.
                return (global::net.obteren.document.element.drawing.LineElements.Cap[])allValues.Clone();
            }

            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            [global::IKVM.Attributes.LineNumberTable(19)]
            public static global::net.obteren.document.element.drawing.LineElements.Cap valueOf(string name)
            {
                // The name is matched exactly and is case-sensitive, so "flat" works but "Flat"
                // throws IllegalArgumentException.
                return (global::net.obteren.document.element.drawing.LineElements.Cap)global::java.lang.Enum.valueOf(global::ikvm.@internal.ClassLiteral<global::net.obteren.document.element.drawing.LineElements.Cap>.Value, name);
            }

            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            [global::IKVM.Attributes.LineNumberTable(19)]
            private Cap(string name, int ordinal) : base(name, ordinal)
            {
            }

            static Cap()
            {
                // Ordinals run flat 0, rnd 1, sq 2, and the names given here are the ones valueOf
                // accepts.
                flatValue = new global::net.obteren.document.element.drawing.LineElements.Cap("flat", 0);
                rndValue = new global::net.obteren.document.element.drawing.LineElements.Cap("rnd", 1);
                sqValue = new global::net.obteren.document.element.drawing.LineElements.Cap("sq", 2);
                // Order here is the ordinal order and the order values() returns.
                allValues = new global::net.obteren.document.element.drawing.LineElements.Cap[] { flatValue, rndValue, sqValue };
            }

            public static global::net.obteren.document.element.drawing.LineElements.Cap flat
            {
                [global::IKVM.Attributes.HideFromJava]
                get
                {
                    return flatValue;
                }
            }

            public static global::net.obteren.document.element.drawing.LineElements.Cap rnd
            {
                [global::IKVM.Attributes.HideFromJava]
                get
                {
                    return rndValue;
                }
            }

            public static global::net.obteren.document.element.drawing.LineElements.Cap sq
            {
                [global::IKVM.Attributes.HideFromJava]
                get
                {
                    return sqValue;
                }
            }
        }

        /// <summary>
        /// Twelve dash patterns. Its first constant is NONE, and solid sits at ordinal 7, so code
        /// that wants the first value gets NONE, not solid.
        /// </summary>
        [global::System.Serializable]
        [global::IKVM.Attributes.Signature("Ljava/lang/Enum<Lnet/obteren/document/element/drawing/LineElements$Dash;>;")]
        public sealed class Dash : global::java.lang.Enum
        {
            // The first dash (NONE), under the hashed name callers use.
            internal static global::net.obteren.document.element.drawing.LineElements.Dash basx
            {
                // Returns the same object as NONE, the constant with ordinal 0.
                get { return noneValue; }
            }

            /// <summary>
            /// Only constant with an uppercase name; all the others are lowercase camel case.
            /// </summary>
            internal static global::net.obteren.document.element.drawing.LineElements.Dash noneValue;

            internal static global::net.obteren.document.element.drawing.LineElements.Dash dashValue;

            internal static global::net.obteren.document.element.drawing.LineElements.Dash dashDotValue;

            internal static global::net.obteren.document.element.drawing.LineElements.Dash dotValue;

            internal static global::net.obteren.document.element.drawing.LineElements.Dash lgDashValue;

            internal static global::net.obteren.document.element.drawing.LineElements.Dash lgDashDotValue;

            internal static global::net.obteren.document.element.drawing.LineElements.Dash lgDashDotDotValue;

            /// <summary>
            /// solid is a separate constant from NONE and does not come first in the order.
            /// </summary>
            internal static global::net.obteren.document.element.drawing.LineElements.Dash solidValue;

            internal static global::net.obteren.document.element.drawing.LineElements.Dash sysDashValue;

            internal static global::net.obteren.document.element.drawing.LineElements.Dash sysDashDotValue;

            internal static global::net.obteren.document.element.drawing.LineElements.Dash sysDashDotDotValue;

            internal static global::net.obteren.document.element.drawing.LineElements.Dash sysDotValue;

            /// <summary>
            /// Master array of all twelve constants in ordinal order; values() copies it.
            /// </summary>
            private static global::net.obteren.document.element.drawing.LineElements.Dash[] allValues;

            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            [global::IKVM.Attributes.LineNumberTable(29)]
            public static global::net.obteren.document.element.drawing.LineElements.Dash valueOf(string name)
            {
                // The lookup is exact and case-sensitive: "NONE" matches the first constant, while
                // "none" throws IllegalArgumentException.
                return (global::net.obteren.document.element.drawing.LineElements.Dash)global::java.lang.Enum.valueOf(global::ikvm.@internal.ClassLiteral<global::net.obteren.document.element.drawing.LineElements.Dash>.Value, name);
            }

            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            [global::IKVM.Attributes.LineNumberTable(29)]
            private Dash(string name, int ordinal) : base(name, ordinal)
            {
            }

            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            [global::IKVM.Attributes.LineNumberTable(29)]
            public static global::net.obteren.document.element.drawing.LineElements.Dash[] values()
            {
                // A fresh copy each call keeps the shared array unchanged.
                return (global::net.obteren.document.element.drawing.LineElements.Dash[])allValues.Clone();
            }

            static Dash()
            {
                // Ordinals follow this sequence, from NONE at 0 to sysDot at 11.
                noneValue = new global::net.obteren.document.element.drawing.LineElements.Dash("NONE", 0);
                dashValue = new global::net.obteren.document.element.drawing.LineElements.Dash("dash", 1);
                dashDotValue = new global::net.obteren.document.element.drawing.LineElements.Dash("dashDot", 2);
                dotValue = new global::net.obteren.document.element.drawing.LineElements.Dash("dot", 3);
                lgDashValue = new global::net.obteren.document.element.drawing.LineElements.Dash("lgDash", 4);
                lgDashDotValue = new global::net.obteren.document.element.drawing.LineElements.Dash("lgDashDot", 5);
                lgDashDotDotValue = new global::net.obteren.document.element.drawing.LineElements.Dash("lgDashDotDot", 6);
                // solid gets ordinal 7, between the lg and sys groups.
                solidValue = new global::net.obteren.document.element.drawing.LineElements.Dash("solid", 7);
                sysDashValue = new global::net.obteren.document.element.drawing.LineElements.Dash("sysDash", 8);
                sysDashDotValue = new global::net.obteren.document.element.drawing.LineElements.Dash("sysDashDot", 9);
                sysDashDotDotValue = new global::net.obteren.document.element.drawing.LineElements.Dash("sysDashDotDot", 10);
                sysDotValue = new global::net.obteren.document.element.drawing.LineElements.Dash("sysDot", 11);
                // The array lists the constants in ordinal order, so values()[i].ordinal() equals
                // i.
                allValues = new global::net.obteren.document.element.drawing.LineElements.Dash[] { noneValue, dashValue, dashDotValue, dotValue, lgDashValue, lgDashDotValue, lgDashDotDotValue, solidValue, sysDashValue, sysDashDotValue, sysDashDotDotValue, sysDotValue };
            }

            /// <summary>
            /// Returns the ordinal-0 constant, the same object basx returns.
            /// </summary>
            public static global::net.obteren.document.element.drawing.LineElements.Dash NONE
            {
                [global::IKVM.Attributes.HideFromJava]
                get
                {
                    return noneValue;
                }
            }

            public static global::net.obteren.document.element.drawing.LineElements.Dash dash
            {
                [global::IKVM.Attributes.HideFromJava]
                get
                {
                    return dashValue;
                }
            }

            public static global::net.obteren.document.element.drawing.LineElements.Dash dashDot
            {
                [global::IKVM.Attributes.HideFromJava]
                get
                {
                    return dashDotValue;
                }
            }

            public static global::net.obteren.document.element.drawing.LineElements.Dash dot
            {
                [global::IKVM.Attributes.HideFromJava]
                get
                {
                    return dotValue;
                }
            }

            public static global::net.obteren.document.element.drawing.LineElements.Dash lgDash
            {
                [global::IKVM.Attributes.HideFromJava]
                get
                {
                    return lgDashValue;
                }
            }

            public static global::net.obteren.document.element.drawing.LineElements.Dash lgDashDot
            {
                [global::IKVM.Attributes.HideFromJava]
                get
                {
                    return lgDashDotValue;
                }
            }

            public static global::net.obteren.document.element.drawing.LineElements.Dash lgDashDotDot
            {
                [global::IKVM.Attributes.HideFromJava]
                get
                {
                    return lgDashDotDotValue;
                }
            }

            /// <summary>
            /// Returns the ordinal-7 constant; it is a different object from NONE.
            /// </summary>
            public static global::net.obteren.document.element.drawing.LineElements.Dash solid
            {
                [global::IKVM.Attributes.HideFromJava]
                get
                {
                    return solidValue;
                }
            }

            public static global::net.obteren.document.element.drawing.LineElements.Dash sysDash
            {
                [global::IKVM.Attributes.HideFromJava]
                get
                {
                    return sysDashValue;
                }
            }

            public static global::net.obteren.document.element.drawing.LineElements.Dash sysDashDot
            {
                [global::IKVM.Attributes.HideFromJava]
                get
                {
                    return sysDashDotValue;
                }
            }

            public static global::net.obteren.document.element.drawing.LineElements.Dash sysDashDotDot
            {
                [global::IKVM.Attributes.HideFromJava]
                get
                {
                    return sysDashDotDotValue;
                }
            }

            public static global::net.obteren.document.element.drawing.LineElements.Dash sysDot
            {
                [global::IKVM.Attributes.HideFromJava]
                get
                {
                    return sysDotValue;
                }
            }
        }
    }
}
