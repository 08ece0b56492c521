using System;
using ikvm.@internal;
using javax.xml.bind.annotation;
using net.obteren.document.xml;
using net.obteren.format.drawingml.color;
using java.lang;
using java.util;

namespace net.obteren.format.chartml
{
    /// <summary>
    /// Maps a chart colour style: the accent variations plus the cycling method that decides which
    /// variation or linear shade/tint each data point gets.
    /// </summary>
    [XmlRootElement(name = "colorStyle")]
    public class ColorStyle : BaseXmlProperty
    {
        /// <summary>
        /// User specified Id. This is not guaranteed to be unique or in sequence and should be ignored as a reference tool.
        /// This is a positive integer.
        /// </summary>
        [XmlAttribute]
        public int id = 0;

        /// <summary>
        /// A list of Color Transformations used for the Accent1 thru Accent6 in this color style.
        /// </summary>
        [XmlElement(name = "variation")]
        public List colorVariations;

        /// <summary>
        /// A list of Color Transformations that are applied to the Accent1 thru Accent6 colors from the Current Theme for a color style.
        /// </summary>
        [XmlElement(name = "schemeClr")]
        public List themeColors;

        /// <summary>
        /// The cycling method. This is used to determine how to handle larger lists.
        /// cycle - a simple cycle of the set of colors.
        /// withinLinear - For every cycle then it will shade it in a little more.
        /// acrossLinear - For each data point it will take the theme accent themeColor and shade in a little more.
        /// withinLinearReversed - For every cycle then it will tint it in a little more.
        /// acrossLinearReversed - For each point we will tint the theme accent color a little more.
        /// </summary>
        [XmlAttribute(name = "meth")]
        private string meth;

        public sealed class CycleType : java.lang.Enum
        {
            /// <summary>
            /// A simple cycle of the set of colors.
            /// </summary>
            public static readonly CycleType CYCLE = new CycleType("CYCLE", 0);
            /// <summary>
            /// For every cycle then it will shade it in a little more.
            /// </summary>
            public static readonly CycleType WITHINLINEAR = new CycleType("WITHINLINEAR", 1);
            /// <summary>
            /// For each data point it will take the theme accent themeColor and shade in a little more.
            /// </summary>
            public static readonly CycleType ACROSSLINEAR = new CycleType("ACROSSLINEAR", 2);
            /// <summary>
            /// For every cycle then it will tint it in a little more.
            /// </summary>
            public static readonly CycleType WITHINLINEARREVERSED = new CycleType("WITHINLINEARREVERSED", 3);
            /// <summary>
            /// For each point we will tint the theme accent color a little more.
            /// </summary>
            public static readonly CycleType ACROSSLINEARREVERSED = new CycleType("ACROSSLINEARREVERSED", 4);
            private static CycleType[] @__values = new CycleType[] { CYCLE, WITHINLINEAR, ACROSSLINEAR, WITHINLINEARREVERSED, ACROSSLINEARREVERSED };

            public static CycleType[] values()
            {
                // Returns a copy so callers cannot reorder or overwrite the array the enum relies
                // on.
                return (CycleType[])@__values.Clone();
            }

            public static ColorStyle.CycleType fromValue(string v)
            {
                // Upper-cases the attribute, so "withinLinear" maps to WITHINLINEAR. A name
                // matching no constant makes Enum.valueOf throw IllegalArgumentException.
                return valueOf(java.lang.String.instancehelper_toUpperCase(v));
            }

            public static ColorStyle.CycleType valueOf(string name)
            {
                return (ColorStyle.CycleType)java.lang.Enum.valueOf(ClassLiteral<ColorStyle.CycleType>.Value, name);
            }

            private CycleType(string name, int ordinal) : base(name, ordinal)
            {
                GC.KeepAlive(this);
            }
        }

        /// <summary>
        /// Amounts are in thousandths of a percent, so 100000 is 100%.
        /// </summary>
        private const int LINEAR_TINT_END = 2000;
        private const int LINEAR_SHADE_START = 70000;
        private const int LINEAR_TINT_START = 100000;
        
        /// <summary>
        /// Return the variation color transformation for a given index.
        /// </summary>
        /// <param name="index">index in data. Must be from 0 to (dataCount - 1).</param>
        /// <param name="dataCount">total number of data points in the series. Used for CycleType.WITHINLINEAR and </param>
        /// <returns>The ColorTransformations</returns>
        public virtual ColorTransformation getVariationForIndex(int index, int dataCount)
        {
            // The switch codes come from CycleTypeSwitch. Reversed methods run their forward
            // version with the index mirrored. CYCLE and any unmapped value fall to the default
            // branch.
            switch (CycleTypeSwitch.map[getCycleType().ordinal()])
            {
                case 1:
                    return getWithinLinearVariation(index, dataCount);
                case 2:
                    return getReverseWithinLinearVariation(index, dataCount);
                case 3:
                    return getAcrossLinearVariation(index, dataCount);
                case 4:
                    return getReverseAcrossLinearVariation(index, dataCount);
                default:
                    return getCycleVariation(index);
            }
        }

        /// <summary>
        /// Get the variation cycle method.
        /// </summary>
        /// <returns>enum for cycle type</returns>
        public virtual ColorStyle.CycleType getCycleType()
        {
            // A missing meth attribute means a simple cycle.
            if (meth == null)
            {
                return ColorStyle.CycleType.CYCLE;
            }
            return ColorStyle.CycleType.fromValue(meth);
        }

        /// <summary>
        /// Spreads the points evenly from shade to tint across a band of 168000. For dataCount 4: c
        /// = 168000 / 6 = 28000, so index 0..3 give 142000, 114000, 86000, 58000. That is shade
        /// 58000, shade 86000, tint 86000, tint 58000.
        /// </summary>
        private ColorTransformation getWithinLinearVariation(int index, int dataCount)
        {
            int f = 168000;
            int datapointCount = dataCount + 2;

            // Dividing by -1 is written as negation, which gives the same result without the
            // int.MinValue / -1 overflow case.
            int c = (datapointCount == -1) ? -f : f / datapointCount;
            int d = LINEAR_SHADE_START - c;
            int i = LINEAR_TINT_START + d - index * c;
            return this.createLinearColorTransform(i);
        }

        private ColorTransformation getReverseWithinLinearVariation(int index, int dataCount)
        {
            // Mirrors the index, so the last point gets the first point's transform.
            return this.getWithinLinearVariation(dataCount - index - 1, dataCount);
        }

        /// <summary>
        /// Starts at 170000, which is shade 30000, and steps by 168000 / dataCount. For dataCount 4
        /// the step is 42000, giving shade 30000, shade 72000, tint 86000, tint 44000.
        /// </summary>
        private ColorTransformation getAcrossLinearVariation(int index, int dataCount)
        {
            int f = 168000;
            int shadesCount = dataCount;

            int c = (shadesCount == -1) ? -f : f / shadesCount;
            int d = LINEAR_TINT_START + LINEAR_SHADE_START - index * c;
            return this.createLinearColorTransform(d);
        }

        private ColorTransformation getReverseAcrossLinearVariation(int index, int dataCount)
        {
            return this.getAcrossLinearVariation(dataCount - index - 1, dataCount);
        }

        /// <summary>
        /// Moves to the next variation each time the point index passes one full round of theme
        /// colours, wrapping around the variation list. With 6 theme colours and 3 variations,
        /// points 0-5 use variation 0, 6-11 use variation 1, and 18-23 wrap back to 0.
        /// </summary>
        private ColorTransformation getCycleVariation(int pointIndex)
        {
            int index = 0;
            // With no variations defined, every point gets an empty transform rather than an index
            // error.
            if (this.colorVariations.size() == 0)
            {
                return new ColorTransformation();
            }
            if (pointIndex != 0)
            {
                int c = pointIndex;
                int size = this.themeColors.size();
                int num = (size == -1) ? -c : (c / size);
                index = num;
            }
            return (ColorTransformation)this.colorVariations.get(index % this.colorVariations.size());
        }

        /// <summary>
        /// Amounts above 100% are mirrored into a shade: 142000 becomes shade 58000. Amounts of
        /// 100% or less are used directly as a tint.
        /// </summary>
        private ColorTransformation createLinearColorTransform(int amount)
        {
            ColorTransformation colorTransformation = new ColorTransformation();
            if (amount > 100000)
            {
                colorTransformation.shade.setValue(java.lang.String.valueOf(100000 - (amount - 100000)));
            }
            else
            {
                colorTransformation.tint.setValue(java.lang.String.valueOf(amount));
            }
            return colorTransformation;
        }

        public ColorStyle()
        {
            this.colorVariations = new ArrayList();
            this.themeColors = new ArrayList();
        }

        /// <summary>
        /// Switch codes are keyed by ordinal, so this stays correct if constants are reordered.
        /// Code 0 is never assigned.
        /// </summary>
        private static class CycleTypeSwitch
        {
            internal static int[] map;

            static CycleTypeSwitch()
            {
                map = new int[ColorStyle.CycleType.values().Length];
                map[ColorStyle.CycleType.WITHINLINEAR.ordinal()] = 1;
                map[ColorStyle.CycleType.WITHINLINEARREVERSED.ordinal()] = 2;
                map[ColorStyle.CycleType.ACROSSLINEAR.ordinal()] = 3;
                map[ColorStyle.CycleType.ACROSSLINEARREVERSED.ordinal()] = 4;
                map[ColorStyle.CycleType.CYCLE.ordinal()] = 5;
            }
        }
    }
}
