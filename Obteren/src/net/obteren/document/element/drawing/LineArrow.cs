/*
 * Models the marker drawn at one end of a line: its shape type, its length and width as size
 * steps, the line width and a color. The constructor stores these values and turns a null type
 * into Type.none. getHeight and getWidth turn a size into a scale factor through getScale,
 * multiply the fixed extent 127000 by it, round, and add the line width. getScale does not switch
 * on the Size ordinal directly: it reads the nested SwitchMaps table, which is filled once from
 * the Size constants. A single shared no-arrow instance, built in the static constructor, is
 * handed out by NONE and basa.
 */
namespace net.obteren.document.element.drawing
{
    public class LineArrow : global::java.lang.Object
    {
        /// <summary>
        /// Shape of the marker; the internal constructor never leaves it null, because a null
        /// argument becomes Type.none.
        /// </summary>
        private global::net.obteren.document.element.drawing.LineArrow.Type type;

        /// <summary>
        /// Size step along the line, read by getWidth; it may be null, and getScale then treats it
        /// as full size (1.0).
        /// </summary>
        private global::net.obteren.document.element.drawing.LineArrow.Size length;

        /// <summary>
        /// Size step across the line, read by getHeight; a null value also scales as 1.0.
        /// </summary>
        private global::net.obteren.document.element.drawing.LineArrow.Size width;

        /// <summary>
        /// Added to both getHeight and getWidth and subtracted in getContainingHeight; the code
        /// places no limit on it, and it is 0 for the shared no-arrow instance.
        /// </summary>
        private int lineWidth;

        /// <summary>
        /// Stored and returned as given, with no copy and no null check.
        /// </summary>
        private global::java.awt.Color color;

        /// <summary>
        /// Single shared no-arrow instance created in the static constructor; every caller of NONE
        /// or basa gets this same object.
        /// </summary>
        internal static global::net.obteren.document.element.drawing.LineArrow noneArrow;

        // The no-arrow instance and the class initialisation, under the hashed names callers use.
        internal static global::net.obteren.document.element.drawing.LineArrow basa
        {
            get { return noneArrow; }
        }

        public static void __clinit()
        {
        }

        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [global::IKVM.Attributes.LineNumberTable(new byte[] { 159, 176, 104, 113, 103, 103, 104, 104 })]
        internal LineArrow(global::net.obteren.document.element.drawing.LineArrow.Type type, global::net.obteren.document.element.drawing.LineArrow.Size length, global::net.obteren.document.element.drawing.LineArrow.Size width, int lineWidth, global::java.awt.Color color) : base()
        {
            // A missing type falls back to Type.none, so getType never returns null for instances
            // built here.
            this.type = type == null ? global::net.obteren.document.element.drawing.LineArrow.Type.none : type;
            // Sizes are stored unchecked; a null size later gives scale 1.0 in getScale, the same
            // as lg.
            this.length = length;
            this.width = width;
            this.lineWidth = lineWidth;
            this.color = color;
        }

        [global::IKVM.Attributes.HideFromJava]
        public static global::net.obteren.document.element.drawing.LineArrow NONE
        {
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                // Returns the same shared object on every call, not a new arrow.
                return global::net.obteren.document.element.drawing.LineArrow.noneArrow;
            }
        }

        public virtual int getLineWidth()
        {
            return this.lineWidth;
        }

        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [global::IKVM.Attributes.LineNumberTable(new byte[] { 13, 99, 166, 159, 2, 166, 198 })]
        public virtual float getScale(global::net.obteren.document.element.drawing.LineArrow.Size size)
        {
            // A null size counts as full size, so arrows without a size step measure the same as
            // lg.
            if (size == null)
            {
                return 1.0f;
            }
            // The ordinal is turned into a case label through sizeSwitchMap: sm maps to 1, med to
            // 2 and lg to 3. Reading the map also runs the SwitchMaps static constructor the first
            // time.
            switch(global::net.obteren.document.element.drawing.LineArrow.SwitchMaps.sizeSwitchMap[size.ordinal()])
            {
                // sm halves the extent: 127000 × 0.5 = 63500 before the line width is added.
                case 1:
                {
                    return 0.5f;
                }
                // med gives two thirds: 127000 × 0.6666667 ≈ 84666.67, which getHeight or getWidth
                // rounds to 84667.
                case 2:
                {
                    return 0.6666667f;
                }
                // lg (label 3) and any ordinal left at 0 in the map land here, at the full extent.
                default:
                {
                    return 1.0f;
                }
            }
        }

        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [global::IKVM.Attributes.LineNumberTable(new byte[] { 159, 171, 104, 107 })]
        private LineArrow(global::net.obteren.document.element.drawing.LineArrow.Type type) : base()
        {
            // Sets type to none whatever argument is given. Length, width and color stay null and
            // lineWidth stays 0, so on this instance getHeight and getWidth both return 127000 and
            // getContainingHeight returns 127000.
            this.type = global::net.obteren.document.element.drawing.LineArrow.Type.none;
        }

        public virtual global::net.obteren.document.element.drawing.LineArrow.Type getType()
        {
            return this.type;
        }

        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [global::IKVM.Attributes.LineNumberTable(50)]
        public virtual int getContainingHeight()
        {
            // Fixed extent minus the line width; for example, lineWidth 12700 gives 127000 − 12700
            // = 114300.
            return 127000 - this.getLineWidth();
        }

        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [global::IKVM.Attributes.LineNumberTable(54)]
        public virtual int getHeight()
        {
            // Height follows the width size. Example: width sm and lineWidth 12700 give
            // round(127000 × 0.5) + 12700 = 63500 + 12700 = 76200.
            return global::java.lang.Math.round(127000f * this.getScale(this.width)) + this.getLineWidth();
        }

        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [global::IKVM.Attributes.LineNumberTable(58)]
        public virtual int getWidth()
        {
            // Width follows the length size. Example: length med and lineWidth 0 give
            // round(84666.67) + 0 = 84667.
            return global::java.lang.Math.round(127000f * this.getScale(this.length)) + this.getLineWidth();
        }

        public virtual global::net.obteren.document.element.drawing.LineArrow.Size getWidthSize()
        {
            return this.width;
        }

        public virtual global::net.obteren.document.element.drawing.LineArrow.Size getLengthSize()
        {
            return this.length;
        }

        public virtual global::java.awt.Color getColor()
        {
            return this.color;
        }

        [global::IKVM.Attributes.LineNumberTable(27)]
        static LineArrow()
        {
            // Reading Type.none here runs Type's static constructor first, so noneValue already
            // exists when the shared arrow is built.
            global::net.obteren.document.element.drawing.LineArrow.noneArrow = new global::net.obteren.document.element.drawing.LineArrow(global::net.obteren.document.element.drawing.LineArrow.Type.none);
        }

        [global::System.Serializable]
        [global::IKVM.Attributes.Signature("Ljava/lang/Enum<Lnet/obteren/document/element/drawing/LineArrow$Size;>;")]
        public sealed class Size : global::java.lang.Enum
        {
            /// <summary>
            /// The three Size constants live in these fields; med is also exposed as basg.
            /// </summary>
            internal static global::net.obteren.document.element.drawing.LineArrow.Size lgValue;

            // The default size (med), under the hashed name callers use.
            internal static global::net.obteren.document.element.drawing.LineArrow.Size basg
            {
                get { return medValue; }
            }

            internal static global::net.obteren.document.element.drawing.LineArrow.Size medValue;

            internal static global::net.obteren.document.element.drawing.LineArrow.Size smValue;

            private static global::net.obteren.document.element.drawing.LineArrow.Size[] allValues;

            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            [global::IKVM.Attributes.LineNumberTable(113)]
            public static global::net.obteren.document.element.drawing.LineArrow.Size valueOf(string name)
            {
                // The name must match a constant exactly: "lg", "med" or "sm". Java's Enum.valueOf
                // throws IllegalArgumentException for any other name.
                return (global::net.obteren.document.element.drawing.LineArrow.Size)global::java.lang.Enum.valueOf(global::ikvm.@internal.ClassLiteral<global::net.obteren.document.element.drawing.LineArrow.Size>.Value, name);
            }

            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            [global::IKVM.Attributes.LineNumberTable(113)]
            public static global::net.obteren.document.element.drawing.LineArrow.Size[] values()
            {
                // Returns a copy, so callers cannot reorder or overwrite the shared array.
                return (global::net.obteren.document.element.drawing.LineArrow.Size[])allValues.Clone();
            }

            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            [global::IKVM.Attributes.LineNumberTable(113)]
            private Size(string name, int ordinal) : base(name, ordinal)
            {
            }

            static Size()
            {
                // Ordinals run lg 0, med 1, sm 2. SwitchMaps indexes its table by these ordinals,
                // so getScale depends on this order.
                lgValue = new global::net.obteren.document.element.drawing.LineArrow.Size("lg", 0);
                medValue = new global::net.obteren.document.element.drawing.LineArrow.Size("med", 1);
                smValue = new global::net.obteren.document.element.drawing.LineArrow.Size("sm", 2);
                // The array order matches the ordinal order, which values() exposes to callers.
                allValues = new global::net.obteren.document.element.drawing.LineArrow.Size[] { lgValue, medValue, smValue };
            }

            public static global::net.obteren.document.element.drawing.LineArrow.Size lg
            {
                [global::IKVM.Attributes.HideFromJava]
                get
                {
                    return lgValue;
                }
            }

            public static global::net.obteren.document.element.drawing.LineArrow.Size med
            {
                [global::IKVM.Attributes.HideFromJava]
                get
                {
                    return medValue;
                }
            }

            public static global::net.obteren.document.element.drawing.LineArrow.Size sm
            {
                [global::IKVM.Attributes.HideFromJava]
                get
                {
                    return smValue;
                }
            }
        }

        [global::System.Serializable]
        [global::IKVM.Attributes.Signature("Ljava/lang/Enum<Lnet/obteren/document/element/drawing/LineArrow$Type;>;")]
        public sealed class Type : global::java.lang.Enum
        {
            internal static global::net.obteren.document.element.drawing.LineArrow.Type arrowValue;

            internal static global::net.obteren.document.element.drawing.LineArrow.Type diamondValue;

            internal static global::net.obteren.document.element.drawing.LineArrow.Type noneValue;

            internal static global::net.obteren.document.element.drawing.LineArrow.Type ovalValue;

            internal static global::net.obteren.document.element.drawing.LineArrow.Type stealthValue;

            internal static global::net.obteren.document.element.drawing.LineArrow.Type triangleValue;

            private static global::net.obteren.document.element.drawing.LineArrow.Type[] allValues;

            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            [global::IKVM.Attributes.LineNumberTable(100)]
            public static global::net.obteren.document.element.drawing.LineArrow.Type valueOf(string name)
            {
                // Accepts only the exact lowercase names below; any other name throws
                // IllegalArgumentException.
                return (global::net.obteren.document.element.drawing.LineArrow.Type)global::java.lang.Enum.valueOf(global::ikvm.@internal.ClassLiteral<global::net.obteren.document.element.drawing.LineArrow.Type>.Value, name);
            }

            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            [global::IKVM.Attributes.LineNumberTable(100)]
            private Type(string name, int ordinal) : base(name, ordinal)
            {
            }

            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            [global::IKVM.Attributes.LineNumberTable(100)]
            public static global::net.obteren.document.element.drawing.LineArrow.Type[] values()
            {
                // Gives a fresh copy each call, so the shared array stays unchanged.
                return (global::net.obteren.document.element.drawing.LineArrow.Type[])allValues.Clone();
            }

            static Type()
            {
                // Ordinals run arrow 0, diamond 1, none 2, oval 3, stealth 4, triangle 5; none
                // sits third, not first.
                arrowValue = new global::net.obteren.document.element.drawing.LineArrow.Type("arrow", 0);
                diamondValue = new global::net.obteren.document.element.drawing.LineArrow.Type("diamond", 1);
                noneValue = new global::net.obteren.document.element.drawing.LineArrow.Type("none", 2);
                ovalValue = new global::net.obteren.document.element.drawing.LineArrow.Type("oval", 3);
                stealthValue = new global::net.obteren.document.element.drawing.LineArrow.Type("stealth", 4);
                triangleValue = new global::net.obteren.document.element.drawing.LineArrow.Type("triangle", 5);
                // Array order is the ordinal order and is what values() returns.
                allValues = new global::net.obteren.document.element.drawing.LineArrow.Type[] { arrowValue, diamondValue, noneValue, ovalValue, stealthValue, triangleValue };
            }

            public static global::net.obteren.document.element.drawing.LineArrow.Type arrow
            {
                [global::IKVM.Attributes.HideFromJava]
                get
                {
                    return arrowValue;
                }
            }

            public static global::net.obteren.document.element.drawing.LineArrow.Type diamond
            {
                [global::IKVM.Attributes.HideFromJava]
                get
                {
                    return diamondValue;
                }
            }

            public static global::net.obteren.document.element.drawing.LineArrow.Type none
            {
                [global::IKVM.Attributes.HideFromJava]
                get
                {
                    return noneValue;
                }
            }

            public static global::net.obteren.document.element.drawing.LineArrow.Type oval
            {
                [global::IKVM.Attributes.HideFromJava]
                get
                {
                    return ovalValue;
                }
            }

            public static global::net.obteren.document.element.drawing.LineArrow.Type stealth
            {
                [global::IKVM.Attributes.HideFromJava]
                get
                {
                    return stealthValue;
                }
            }

            public static global::net.obteren.document.element.drawing.LineArrow.Type triangle
            {
                [global::IKVM.Attributes.HideFromJava]
                get
                {
                    return triangleValue;
                }
            }
        }

        /// <summary>
        /// Holds the table that getScale uses to turn a Size ordinal into a case label. Its static
        /// constructor runs the first time getScale is called with a non-null size.
        /// </summary>
        [global::IKVM.Attributes.EnclosingMethod((string)null, (string)null, (string)null)]
        [global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Synthetic | global::IKVM.Attributes.Modifiers.Super)]
        internal class SwitchMaps : global::java.lang.Object
        {
            [global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Synthetic)]
            internal static int[] sizeSwitchMap;

            [global::IKVM.Attributes.LineNumberTable(67)]
            static SwitchMaps()
            {
                // One slot per Size constant, all starting at 0. A slot that keeps 0 matches no
                // case in getScale and falls to the default of 1.0.
                sizeSwitchMap = new int[global::net.obteren.document.element.drawing.LineArrow.Size.values().Length];
                // Each entry is filled in its own try, so a failure on one constant does not stop
                // the others from being set.
                try
                {
                    global::net.obteren.document.element.drawing.LineArrow.SwitchMaps.sizeSwitchMap[global::net.obteren.document.element.drawing.LineArrow.Size.sm.ordinal()] = 1;
                }
                catch (global::System.Exception ex)
                {
                    // Only a NoSuchFieldError is swallowed, which leaves that slot at 0; any other
                    // exception is rethrown.
                    if (global::IKVM.Runtime.ByteCodeHelper.MapException<global::java.lang.NoSuchFieldError>(ex, global::IKVM.Runtime.ByteCodeHelper.MapFlags.Unused) == null)
                    {
                        throw;
                    }
                }
                try
                {
                    global::net.obteren.document.element.drawing.LineArrow.SwitchMaps.sizeSwitchMap[global::net.obteren.document.element.drawing.LineArrow.Size.med.ordinal()] = 2;
                }
                catch (global::System.Exception ex)
                {
                    if (global::IKVM.Runtime.ByteCodeHelper.MapException<global::java.lang.NoSuchFieldError>(ex, global::IKVM.Runtime.ByteCodeHelper.MapFlags.Unused) == null)
                    {
                        throw;
                    }
                }
                try
                {
                    // lg gets label 3, which getScale has no case for, so it takes the default
                    // branch and the full 1.0 scale.
                    global::net.obteren.document.element.drawing.LineArrow.SwitchMaps.sizeSwitchMap[global::net.obteren.document.element.drawing.LineArrow.Size.lg.ordinal()] = 3;
                }
                catch (global::System.Exception ex)
                {
                    if (global::IKVM.Runtime.ByteCodeHelper.MapException<global::java.lang.NoSuchFieldError>(ex, global::IKVM.Runtime.ByteCodeHelper.MapFlags.Unused) == null)
                    {
                        throw;
                    }
                }
            }

            internal SwitchMaps() : base()
            {
            }
        }
    }
}
