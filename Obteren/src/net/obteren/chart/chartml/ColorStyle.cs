/*
 * Maps a data point's index to a color transformation for a chart color style bound from a
 * colorStyle XML element. getVariationForIndex reads the mode from the meth attribute through
 * getCycleType, which defaults to cycle, and passes the index and data count to one of four linear
 * methods or to getCycleVariation. The linear methods turn the index into one number on a scale
 * where values above 100000 become a shade and the rest a tint, and createLinearColorTransform
 * builds that transform. The cycle path instead picks an entry from colorVariations, moving to the
 * next entry each time the index passes a full set of themeColors. The nested CycleType enum names
 * the five modes and parses the attribute text.
 */
using System;
using System.Runtime;
using IKVM.Attributes;

namespace net.obteren.chart.chartml
{

    /// <summary>
    /// The fields below are bound to this element: id and meth as attributes, and variation and
    /// schemeClr as repeated child elements.
    /// </summary>
    [global::javax.xml.bind.annotation.XmlRootElementAttribute(new object[]
    {
        (byte)64,
        "Ljavax/xml/bind/annotation/XmlRootElement;",
        "name",
        "colorStyle"
    })]
    public class ColorStyle : net.obteren.document.xml.BaseXmlProperty
    {
        private const int LINEAR_TINT_END = 2000;

        private const int LINEAR_SHADE_START = 70000;

        // 100000 is also the split point in createLinearColorTransform: a value above it becomes a
        // shade, and a value at or below it becomes a tint.
        private const int LINEAR_TINT_START = 100000;

        [global::javax.xml.bind.annotation.XmlAttributeAttribute(new object[]
        {
            (byte)64,
            "Ljavax/xml/bind/annotation/XmlAttribute;"
        })]
        public int id;

        // These are the transforms handed out in turn by the cycle mode. The linear modes ignore
        // this list and build a new transform each time.
        [global::javax.xml.bind.annotation.XmlElementAttribute(new object[]
        {
            (byte)64,
            "Ljavax/xml/bind/annotation/XmlElement;",
            "name",
            "variation"
        })]
        [global::IKVM.Attributes.Signature("Ljava/util/List<Lnet/windward/format/drawingml/color/ColorTransformation;>;")]
        public global::java.util.List colorVariations;

        // Only its size is used here, as the number of consecutive indexes that share one
        // variation before getCycleVariation moves on to the next.
        [global::javax.xml.bind.annotation.XmlElementAttribute(new object[]
        {
            (byte)64,
            "Ljavax/xml/bind/annotation/XmlElement;",
            "name",
            "schemeClr"
        })]
        [global::IKVM.Attributes.Signature("Ljava/util/List<Lnet/windward/document/xml/XmlValueProperty;>;")]
        public global::java.util.List themeColors;

        // Holds the raw cycle-mode text. Null means the attribute was missing, and getCycleType
        // reads that as cycle.
        [global::javax.xml.bind.annotation.XmlAttributeAttribute(new object[]
        {
            (byte)64,
            "Ljavax/xml/bind/annotation/XmlAttribute;",
            "name",
            "meth"
        })]
        private string meth;

        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [global::IKVM.Attributes.LineNumberTable(new byte[]
        {
            14,
            104,
            102
        })]
        public virtual ColorStyle.CycleType getCycleType()
        {
            // Any text other than null is upper-cased and must then match a CycleType name
            // exactly, so "withinLinear" works, but an unknown value throws from Enum.valueOf on
            // every call.
            if (meth == null)
            {
                return ColorStyle.CycleType.CYCLE;
            }
            return ColorStyle.CycleType.fromValue(meth);
        }

        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [global::IKVM.Attributes.LineNumberTable(new byte[]
        {
            49,
            178,
            200,
            140
        })]
        private global::net.obteren.format.drawingml.color.ColorTransformation getWithinLinearVariation(int a, int b)
        {
            // Spreads shades and tints evenly over b points: step c = 168000 / (b + 2), result
            // 170000 - (a + 1) * c. For b = 3, c = 33600, a = 0 gives 136400 (shade 63600) and a =
            // 2 gives 69200 (tint 69200). b = -2 divides by zero and throws.
            int range = 168000;
            // With b + 2 steps, the first point sits one step below 170000 and the last sits two
            // steps above 2000, so neither end of the range is reached. For b = 3 the last point
            // is 2000 + 2 * 33600 = 69200.
            int divisor = b + 2;
            int c;
            // Division by -1 is done by negation so that the int minimum value cannot overflow in
            // the division.
            if (b + 2 == -1)
            {
                c = -range;
            }
            else
            {
                c = range / divisor;
            }
            // Together with the next line this gives 170000 - (a + 1) * c, so index 0 already sits
            // one step below 170000.
            int firstOffset = 70000 - c;
            return createLinearColorTransform(100000 + firstOffset - a * c);
        }

        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [global::IKVM.Attributes.LineNumberTable((ushort)112)]
        private global::net.obteren.format.drawingml.color.ColorTransformation getReverseWithinLinearVariation(int a, int b)
        {
            // Mirrors the index so that the order runs backwards. For b = 3, index 0 reads
            // position 2 and gets tint 69200, and index 2 reads position 0 and gets shade 63600.
            return getWithinLinearVariation(b - a - 1, b);
        }

        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [global::IKVM.Attributes.LineNumberTable(new byte[]
        {
            67,
            112,
            138
        })]
        private global::net.obteren.format.drawingml.color.ColorTransformation getAcrossLinearVariation(int a, int b)
        {
            // Splits 168000 into b steps starting exactly at 170000, so index 0 is the darkest
            // shade. For b = 4, c = 42000, and indexes 0 to 3 give 170000, 128000, 86000 and
            // 44000, which become shade 30000, shade 72000, tint 86000 and tint 44000. A b of 0
            // divides by zero and throws.
            int range = 168000;
            int c;
            // Division by -1 is done by negation so that the int minimum value cannot overflow in
            // the division.
            if (b == -1)
            {
                c = -range;
            }
            else
            {
                c = range / b;
            }
            // The index is not compared with the count, so an index of b or more keeps lowering
            // the value by c. With b = 4, a = 4 reaches 2000, which becomes tint 2000.
            return createLinearColorTransform(170000 - a * c);
        }

        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [global::IKVM.Attributes.LineNumberTable((ushort)124)]
        private global::net.obteren.format.drawingml.color.ColorTransformation getReverseAcrossLinearVariation(int a, int b)
        {
            // Uses the same mirroring as the within reverse. For b = 4, index 0 reads position 3
            // and gets tint 44000.
            return getAcrossLinearVariation(b - a - 1, b);
        }

        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [global::IKVM.Attributes.LineNumberTable(new byte[]
        {
            36,
            98,
            109,
            136,
            99,
            118
        })]
        private global::net.obteren.format.drawingml.color.ColorTransformation getCycleVariation(int a)
        {
            // cycleNumber counts how many full passes over themeColors the index has made, and
            // index 0 stays in pass 0.
            int cycleNumber = 0;
            // With no variations an empty transform is returned, and this happens before the
            // division, so an empty themeColors list does no harm here.
            if (colorVariations.size() == 0)
            {
                return new global::net.obteren.format.drawingml.color.ColorTransformation();
            }
            // Index 0 skips the division. Any other index with an empty themeColors list divides
            // by zero and throws.
            if (a != 0)
            {
                int colorCount = themeColors.size();
                if (colorCount == -1)
                {
                    cycleNumber = -a;
                }
                else
                {
                    // Example: with 6 theme colors and 3 variations, index 13 is in pass 2 and
                    // gets variation 2, while index 20 is in pass 3 and wraps around to variation
                    // 0.
                    cycleNumber = a / colorCount;
                }
            }
            global::java.util.List variations = colorVariations;
            int variationIndex = cycleNumber;
            int variationCount = colorVariations.size();
            int index;
            // A size is never -1, so the modulo always runs. It keeps the variation index inside
            // the list.
            if (variationCount == -1)
            {
                index = 0;
            }
            else
            {
                // An index of minus the theme-color count or lower gives a negative pass and a
                // negative remainder, and the get below then throws.
                index = variationIndex % variationCount;
            }
            // The stored transform object itself is returned, so any change a caller makes to it
            // also shows in colorVariations.
            return (global::net.obteren.format.drawingml.color.ColorTransformation)variations.get(index);
        }

        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [global::IKVM.Attributes.LineNumberTable(new byte[]
        {
            78,
            134,
            104,
            159,
            0,
            145
        })]
        private global::net.obteren.format.drawingml.color.ColorTransformation createLinearColorTransform(int a)
        {
            global::net.obteren.format.drawingml.color.ColorTransformation colorTransformation = new global::net.obteren.format.drawingml.color.ColorTransformation();
            // Values above 100000 are mirrored around it: 130000 becomes shade 70000, and 170000
            // becomes shade 30000. 100000 and anything below it become a tint of that same number.
            if (a > 100000)
            {
                // The value is stored as a string, not a number, and the same holds for the tint
                // below.
                colorTransformation.shade.setValue(global::java.lang.String.valueOf(100000 - (a - 100000)));
            }
            else
            {
                colorTransformation.tint.setValue(global::java.lang.String.valueOf(a));
            }
            return colorTransformation;
        }

        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [global::IKVM.Attributes.LineNumberTable(new byte[]
        {
            8,
            104,
            107,
            107
        })]
        public ColorStyle()
        {
            // Both lists start empty, so size() works on an object that was built without
            // unmarshalling, and getCycleVariation then returns an empty transform.
            colorVariations = new global::java.util.ArrayList();
            themeColors = new global::java.util.ArrayList();
        }

        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [global::IKVM.Attributes.LineNumberTable(new byte[]
        {
            20,
            159,
            15,
            139,
            139,
            139,
            171
        })]
        public virtual global::net.obteren.format.drawingml.color.ColorTransformation getVariationForIndex(int index, int dataCount)
        {
            // index is the data point's position and dataCount is the number of points. Only the
            // four linear modes use dataCount.
            ColorStyle.CycleType cycleType = getCycleType();
            if (cycleType == ColorStyle.CycleType.WITHINLINEAR)
            {
                // Example: index 1 of 3 points gives 170000 - 2 * 33600 = 102800, which becomes
                // shade 97200.
                return getWithinLinearVariation(index, dataCount);
            }
            if (cycleType == ColorStyle.CycleType.WITHINLINEARREVERSED)
            {
                return getReverseWithinLinearVariation(index, dataCount);
            }
            if (cycleType == ColorStyle.CycleType.ACROSSLINEAR)
            {
                return getAcrossLinearVariation(index, dataCount);
            }
            if (cycleType == ColorStyle.CycleType.ACROSSLINEARREVERSED)
            {
                return getReverseAcrossLinearVariation(index, dataCount);
            }
            // Cycle is the fallback, and the null-meth default also lands here.
            return getCycleVariation(index);
        }

        // These are the five modes that meth can name. Each constant is held in a lowercase static
        // field and exposed through an upper-case property, and fromValue maps attribute text onto
        // the constant names.
        [Serializable]
        [InnerClass(null, Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
        [Signature("Ljava/lang/Enum<Lnet/windward/chart/chartml/ColorStyle$CycleType;>;")]
        [global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Super | global::IKVM.Attributes.Modifiers.Enum)]
        public sealed class CycleType : global::java.lang.Enum
        {
            [global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Enum | global::IKVM.Attributes.Modifiers.Public)]
            internal static global::net.obteren.chart.chartml.ColorStyle.CycleType cycle;
            [global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Enum | global::IKVM.Attributes.Modifiers.Public)]
            internal static global::net.obteren.chart.chartml.ColorStyle.CycleType withinLinear;
            [global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Enum | global::IKVM.Attributes.Modifiers.Public)]
            internal static global::net.obteren.chart.chartml.ColorStyle.CycleType acrossLinear;
            [global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Enum | global::IKVM.Attributes.Modifiers.Public)]
            internal static global::net.obteren.chart.chartml.ColorStyle.CycleType withinLinearReversed;
            [global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Enum | global::IKVM.Attributes.Modifiers.Public)]
            internal static global::net.obteren.chart.chartml.ColorStyle.CycleType acrossLinearReversed;
            /// <summary>
            /// Filled once in the static constructor. values() hands out clones of it.
            /// </summary>
            [global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Synthetic | global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Private | global::IKVM.Attributes.Modifiers.Final)]
            private static global::net.obteren.chart.chartml.ColorStyle.CycleType[] allValues;

            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            [global::IKVM.Attributes.LineNumberTable((ushort)34)]
            public static global::net.obteren.chart.chartml.ColorStyle.CycleType[] values()
            {
                // A copy is returned, so callers cannot reorder or replace the shared array.
                return (global::net.obteren.chart.chartml.ColorStyle.CycleType[])global::net.obteren.chart.chartml.ColorStyle.CycleType.allValues.Clone();
            }

            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            [global::IKVM.Attributes.LineNumberTable((ushort)42)]
            public static global::net.obteren.chart.chartml.ColorStyle.CycleType fromValue(string v)
            {
                // Upper-casing makes the match ignore case, so "acrossLinearReversed" resolves to
                // ACROSSLINEARREVERSED. getCycleType never passes null here, because it tests meth
                // first.
                return global::net.obteren.chart.chartml.ColorStyle.CycleType.valueOf(global::java.lang.String.instancehelper_toUpperCase(v));
            }

            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            [global::IKVM.Attributes.LineNumberTable((ushort)34)]
            public static global::net.obteren.chart.chartml.ColorStyle.CycleType valueOf(string name)
            {
                // Matches only the exact constant names given in the static constructor, such as
                // "CYCLE". Any other text throws IllegalArgumentException.
                return (global::net.obteren.chart.chartml.ColorStyle.CycleType)global::java.lang.Enum.valueOf(global::ikvm.@internal.ClassLiteral<global::net.obteren.chart.chartml.ColorStyle.CycleType>.Value, name);
            }

            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            [global::IKVM.Attributes.LineNumberTable((ushort)34)]
            [global::IKVM.Attributes.Signature("()V")]
            private CycleType(string name, int ordinal) : 
                base(name, ordinal)
            {
                GC.KeepAlive(this);
            }

            [global::IKVM.Attributes.LineNumberTable(new byte[]
            {
                159,
                177,
                112,
                112,
                112,
                112,
                240,
                59
            })]
            static CycleType()
            {
                // The strings are the names that valueOf matches, and the numbers are the
                // ordinals.
                global::net.obteren.chart.chartml.ColorStyle.CycleType.cycle = new global::net.obteren.chart.chartml.ColorStyle.CycleType("CYCLE", 0);
                global::net.obteren.chart.chartml.ColorStyle.CycleType.withinLinear = new global::net.obteren.chart.chartml.ColorStyle.CycleType("WITHINLINEAR", 1);
                global::net.obteren.chart.chartml.ColorStyle.CycleType.acrossLinear = new global::net.obteren.chart.chartml.ColorStyle.CycleType("ACROSSLINEAR", 2);
                global::net.obteren.chart.chartml.ColorStyle.CycleType.withinLinearReversed = new global::net.obteren.chart.chartml.ColorStyle.CycleType("WITHINLINEARREVERSED", 3);
                global::net.obteren.chart.chartml.ColorStyle.CycleType.acrossLinearReversed = new global::net.obteren.chart.chartml.ColorStyle.CycleType("ACROSSLINEARREVERSED", 4);
                // The array order must match the ordinals passed above, because values() returns
                // it as it stands.
                global::net.obteren.chart.chartml.ColorStyle.CycleType.allValues = new global::net.obteren.chart.chartml.ColorStyle.CycleType[]
                {
                    global::net.obteren.chart.chartml.ColorStyle.CycleType.cycle,
                    global::net.obteren.chart.chartml.ColorStyle.CycleType.withinLinear,
                    global::net.obteren.chart.chartml.ColorStyle.CycleType.acrossLinear,
                    global::net.obteren.chart.chartml.ColorStyle.CycleType.withinLinearReversed,
                    global::net.obteren.chart.chartml.ColorStyle.CycleType.acrossLinearReversed
                };
            }

            /// <summary>
            /// These properties return the same instances as the fields, so the reference
            /// comparisons with == in getVariationForIndex hold.
            /// </summary>
            [global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Enum | global::IKVM.Attributes.Modifiers.Public)]
            public static global::net.obteren.chart.chartml.ColorStyle.CycleType CYCLE
            {
                [HideFromJava]
                get
                {
                    return global::net.obteren.chart.chartml.ColorStyle.CycleType.cycle;
                }
            }

            [global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Enum | global::IKVM.Attributes.Modifiers.Public)]
            public static global::net.obteren.chart.chartml.ColorStyle.CycleType WITHINLINEAR
            {
                [HideFromJava]
                get
                {
                    return global::net.obteren.chart.chartml.ColorStyle.CycleType.withinLinear;
                }
            }

            [global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Enum | global::IKVM.Attributes.Modifiers.Public)]
            public static global::net.obteren.chart.chartml.ColorStyle.CycleType ACROSSLINEAR
            {
                [HideFromJava]
                get
                {
                    return global::net.obteren.chart.chartml.ColorStyle.CycleType.acrossLinear;
                }
            }

            [global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Enum | global::IKVM.Attributes.Modifiers.Public)]
            public static global::net.obteren.chart.chartml.ColorStyle.CycleType WITHINLINEARREVERSED
            {
                [HideFromJava]
                get
                {
                    return global::net.obteren.chart.chartml.ColorStyle.CycleType.withinLinearReversed;
                }
            }

            [global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Enum | global::IKVM.Attributes.Modifiers.Public)]
            public static global::net.obteren.chart.chartml.ColorStyle.CycleType ACROSSLINEARREVERSED
            {
                [HideFromJava]
                get
                {
                    return global::net.obteren.chart.chartml.ColorStyle.CycleType.acrossLinearReversed;
                }
            }
        }
    }
}
