/*
 * Holds one immutable description of an Excel column range (min to max) and writes it as a "col"
 * XML element. Every optional attribute is a boxed value where null means "not given": getters
 * read null as false, 0 or the default width, and writeTo skips null attributes. Instances come
 * only from the nested Builder, which takes attribute strings, a packed flag int or a width in
 * twips, and copies everything into a new Column in build. Widths convert between twips and
 * character units with a 5-pixel padding at 96 DPI, and 120 twips is the default maximum digit
 * width.
 */
using net.obteren.util.xml;
using net.obteren.format;
using System;
using System.Runtime.CompilerServices;
using IKVM.Attributes;
using net.obteren;

#pragma warning disable 109
namespace net.obteren.document.element.excel
{
    /**
     * Definition of an Excel column.
     */
    public class Column : java.lang.Object {
        /**
         * "Best fit" column flag.
         */
        private static readonly int COLUMN_FLAG_BEST_FIT;

        /**
         * "Custom width".
         */
        private static readonly int COLUMN_FLAG_CUSTOM_WIDTH;

        /**
         * "Hidden".
         */
        private static readonly int COLUMN_FLAG_HIDDEN;

        /**
         * None.
         */
        private static readonly int COLUMN_FLAG_NONE;

        /**
         * Width of maximum digit in (default) normal font (actually '0' ). This is usually the widest. Double for rounding.
         */
        internal static readonly double DEFAULT_MAX_DIGIT_WIDTH_TWIPS = 120.0;

        /// <summary>
        /// Column width in twips for DEFAULT_WIDTH at the default digit width; with 10 characters
        /// and 120 twips per digit the static constructor makes this 1200.
        /// </summary>
        public static int DEFAULT_WIDTH_TWIPS
        {
            [HideFromJava]
            get { return defaultWidthTwips; }
        }

        /**
         * Column width when col definitions missing.
         */
        internal static readonly double DEFAULT_WIDTH = 10.0;

        // The default width (in characters) under the name callers use.
        internal static readonly double DEF_WIDTH = DEFAULT_WIDTH;

        /// <summary>
        /// Static and writable, and set once in the static constructor. Field initializers run
        /// before the static constructor body, so DEFAULT_WIDTH and DEFAULT_MAX_DIGIT_WIDTH_TWIPS
        /// already hold their values when it is computed.
        /// </summary>
        [Modifiers(Modifiers.Static)]
        internal static int defaultWidthTwips;

        /**
         * Lowest column index (1-based) that col applies to.
         */
        [Modifiers(Modifiers.Private | Modifiers.Final)]
        private int min;

        /**
         * Highest column index (1-based) that col applies to.
         */
        [Modifiers(Modifiers.Private | Modifiers.Final)]
        private int max;

        /**
         * Width of cols in default character width units to 1/256 of a character. This means we cannot support widths in the
         * range 0 - 1/256, but Excel doesn't anyway.
         */
        [Modifiers(Modifiers.Private | Modifiers.Final)]
        private java.lang.Double width;

        /**
         * Index to format (XF) record for cols.
         */
        [Modifiers(Modifiers.Private | Modifiers.Final)]
        private java.lang.Integer style;

        /**
         * Compound of the some flags including hidden.
         */
        [Modifiers(Modifiers.Private | Modifiers.Final)]
        private java.lang.Boolean hidden;

        /**
         * Compound of the some flags including bestFit.
         */
        [Modifiers(Modifiers.Private | Modifiers.Final)]
        private java.lang.Boolean bestFit;

        /**
         * Compound of the some flags including customWidth.
         */
        [Modifiers(Modifiers.Private | Modifiers.Final)]
        private java.lang.Boolean customWidth;

        /**
         * Compound of the some flags including phonetic.
         */
        [Modifiers(Modifiers.Private | Modifiers.Final)]
        private java.lang.Boolean phonetic;

        /**
         * Outline level of the columns.
         */
        [Modifiers(Modifiers.Private | Modifiers.Final)]
        private java.lang.Byte outlineLevel;

        /**
         * Whether the outlining of these columns is collapsed.
         */
        [Modifiers(Modifiers.Private | Modifiers.Final)]
        private java.lang.Boolean collapsed;

        /**
         * Returns hidden, bestFit, and customWidth as a single int.
         *
         * @return The bit flags.
         */
        [MethodImpl(MethodImplOptions.NoInlining)]
        [LineNumberTable(new byte[]
        {
            160, 123, 98, 104, 132, 104, 132, 104,
            132
        })]
        public virtual int getFlags()
        {
            // With no flag true the result stays 0, the same value as COLUMN_FLAG_NONE.
            int flags = 0;
            // A null bestFit counts as false here, so "not given" and "false" pack the same way.
            if (isBestFit())
            {
                flags = (flags | COLUMN_FLAG_BEST_FIT);
            }

            if (isCustomWidth())
            {
                flags = (flags | COLUMN_FLAG_CUSTOM_WIDTH);
            }

            if (isHidden())
            {
                flags = (flags | COLUMN_FLAG_HIDDEN);
            }

            // Example: bestFit and hidden true and customWidth false give 1 | 4 = 5, and
            // Builder.setFlags(5) restores those three values.
            return flags;
        }

        /// <summary>
        /// Private, so Builder.build is the only way to make a Column. Each field is copied from
        /// the builder, so changing the builder afterwards does not change this column.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        [LineNumberTable(new byte[]
        {
            160, 67, 104, 108, 108, 108, 108, 108,
            108, 108, 108, 108, 108
        })]
        private Column(Column.Builder builder)
        {
            min = builder.min;
            max = builder.max;
            width = builder.width;
            style = builder.style;
            hidden = builder.hidden;
            bestFit = builder.bestFit;
            customWidth = builder.customWidth;
            phonetic = builder.phonetic;
            outlineLevel = builder.outlineLevel;
            collapsed = builder.collapsed;
        }

        /// <summary>
        /// Turns a twips width into character units, stored in steps of 1/256 of a character.
        /// Example with 1200 twips and 120-twip digits: 80 pixels, 8 pixels per digit, charCount
        /// (80 - 5) / 8 = 9.375 becomes 9.38, then (9.38 * 8 + 5) / 8 * 256 = 2561.28, truncated to
        /// 2561, giving 10.00390625.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        [LineNumberTable(new byte[]
        {
            160, 182, 120, 120, 127, 14
        })]
        private static double twipsToWidth(int twips, double maxDigitWidthTwips)
        {
            // 1440 twips make one inch and the code counts 96 pixels per inch, so pixels = twips /
            // 15.
            double widthPixels = (double)(twips / 1440.0 * 96.0);
            double digitPixels = (double)(maxDigitWidthTwips / 1440.0 * 96.0);
            // Removes the 5 pixels of padding before counting how many digit widths fit.
            double charCount = (double)(((widthPixels - 5.0) / digitPixels * 100.0 + 0.5) / 100.0);
            // Adds the padding back, scales by 256 and truncates, so the result is always a
            // multiple of 1/256.
            return truncate((charCount * digitPixels + 5.0) / digitPixels * 256.0) / 256.0;
        }

        /**
         * Returns whether the column has a style associated with it.
         *
         * @return <True if this column has associated style info.
         */
        public virtual bool hasStyle()
        {
            // True even when the stored style index is 0, because only null counts as "no style".
            return ((this).style != null) ? true : false;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        [LineNumberTable(225)]
        private bool isBestFit()
        {
            // A missing value reads as false, the same as an explicit false.
            return bestFit != null && bestFit.booleanValue();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        [LineNumberTable(229)]
        private bool isCustomWidth()
        {
            return customWidth != null && customWidth.booleanValue();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        [LineNumberTable(221)]
        public virtual bool isHidden()
        {
            // Null reads as false. writeTo still tells the two apart, because it writes hidden="0"
            // only when the value is non-null.
            return hidden != null && hidden.booleanValue();
        }

        private static double truncate(double d)
        {
            // d2i converts to int with Java rules, dropping the fraction toward zero. The result
            // is then widened back to double.
            return IKVM.Runtime.ByteCodeHelper.d2i(d);
        }

        /// <summary>
        /// Inverse of twipsToWidth. Example with DEFAULT_WIDTH 10 and 120 twips: digitPixels 8,
        /// truncate(128 / 8) = 16, (16 + 2560) / 256 * 8 = 80.5, truncated to 80 pixels, then 80 *
        /// 1440 / 96 = 1200 twips.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        [LineNumberTable(new byte[]
        {
            160, 191, 120, 127, 17
        })]
        public static int widthToTwips(double width, double maxDigitWidthTwips)
        {
            double digitPixels = maxDigitWidthTwips / 1440.0 * 96.0;
            // Both truncations drop fractions, so the pixel width is a whole number before it is
            // converted to twips.
            double widthPixels = truncate((truncate(128.0 / digitPixels) + 256.0 * width) / 256.0 * digitPixels);
            // The twips value is truncated to an int as well, so any fraction of a twip is
            // dropped.
            return IKVM.Runtime.ByteCodeHelper.d2i(widthPixels * 1440.0 / 96.0);
        }

        /**
         * @return the minimum column index this column applies to.
         */
        public virtual int getMin()
        {
            return min;
        }

        /**
         * @return the maxiumum column index this column applies to.
         */
        public virtual int getMax()
        {
            return max;
        }

        /**
         * @return the width of the column, in units of the maximum digit width (currently 8 pixels).
         */
        [MethodImpl(MethodImplOptions.NoInlining)]
        [LineNumberTable(203)]
        public virtual double getWidth()
        {
            // An unset width returns 10.0 here, but writeTo writes no width attribute for it.
            // Reading gives the same value, yet the written output differs.
            return width != null ? width.doubleValue() : DEFAULT_WIDTH;
        }

        /**
         * @return Column's style.
         */
        [MethodImpl(MethodImplOptions.NoInlining)]
        [LineNumberTable(217)]
        public virtual int getStyle()
        {
            // Returns 0 both when no style is set and when style 0 is set; hasStyle tells them
            // apart.
            return hasStyle() ? style.intValue() : 0;
        }

        /**
         * @return whether he columns is collapsed (rows in this column's outlining level are hidden)
         */
        [MethodImpl(MethodImplOptions.NoInlining)]
        [LineNumberTable(233)]
        public virtual bool isCollapsed()
        {
            // A null collapsed reads as false.
            return collapsed != null && collapsed.booleanValue();
        }

        /**
         * Writes the column in XML format.
         *
         * @param xmlCols Parent element element in XML.
         */
        [MethodImpl(MethodImplOptions.NoInlining)]
        [LineNumberTable(new byte[]
        {
            160, 141, 127, 1, 129, 108, 119, 119,
            104, 151, 104, 151, 104, 159, 6, 104,
            159, 6, 104, 159, 6, 104, 159, 6,
            104, 151, 104, 159, 6
        })]
        public virtual void writeTo(ITinyWriteElement xmlCols)
        {
            // A "col" element is written only if width, customWidth, hidden or collapsed is set. A
            // column that has only style, bestFit, phonetic or outlineLevel set writes nothing.
            if (width == null && customWidth == null && hidden == null &&
                collapsed == null)
            {
                return;
            }

            // min and max are always written, followed by the optional attributes in a fixed
            // order.
            ITinyWriteElement tinyWriteElement = xmlCols.addElement("col");
            tinyWriteElement.addAttribute("min", java.lang.String.valueOf(min));
            tinyWriteElement.addAttribute("max", java.lang.String.valueOf(max));

            if (width != null)
            {
                // Java's Double string form is used, so a width of 10 is written as "10.0".
                tinyWriteElement.addAttribute("width", java.lang.String.valueOf(width));
            }

            if (style != null)
            {
                tinyWriteElement.addAttribute("style", java.lang.String.valueOf(style));
            }

            if (hidden != null)
            {
                // Booleans are written as "1" or "0". An explicit false is still written because
                // only null is skipped.
                tinyWriteElement.addAttribute("hidden", !hidden.booleanValue() ? "0" : "1");
            }

            if (bestFit != null)
            {
                tinyWriteElement.addAttribute("bestFit", !bestFit.booleanValue() ? "0" : "1");
            }

            if (customWidth != null)
            {
                tinyWriteElement.addAttribute("customWidth", !customWidth.booleanValue() ? "0" : "1");
            }

            if (phonetic != null)
            {
                tinyWriteElement.addAttribute("phonetic", !phonetic.booleanValue() ? "0" : "1");
            }

            if (outlineLevel != null)
            {
                // The byte is written as a decimal number.
                tinyWriteElement.addAttribute("outlineLevel", java.lang.String.valueOf(outlineLevel));
            }

            if (collapsed != null)
            {
                tinyWriteElement.addAttribute("collapsed", !collapsed.booleanValue() ? "0" : "1");
            }
        }

        /// <summary>
        /// Sets the three flag bits that getFlags packs and Builder.setFlags unpacks: bestFit 1,
        /// customWidth 2, hidden 4, with 0 meaning none.
        /// </summary>
        [LineNumberTable(33)]
        static Column()
        {
            COLUMN_FLAG_NONE = 0;
            COLUMN_FLAG_BEST_FIT = 1;
            COLUMN_FLAG_CUSTOM_WIDTH = 2;
            COLUMN_FLAG_HIDDEN = 4;

            // Computes 1200 for the default 10-character width, as traced in widthToTwips.
            defaultWidthTwips = widthToTwips(DEFAULT_WIDTH, DEFAULT_MAX_DIGIT_WIDTH_TWIPS);
        }

        /**
         * Builder.
         */
        public class Builder : java.lang.Object {
            /// <summary>
            /// The builder's fields match Column's. min and max start at 0 and every boxed field
            /// starts null, meaning "not given", until a setter assigns it.
            /// </summary>
            internal int min;

            internal int max;

            internal java.lang.Double width;

            internal java.lang.Integer style;

            internal java.lang.Boolean hidden;

            internal java.lang.Boolean bestFit;

            internal java.lang.Boolean customWidth;

            internal java.lang.Boolean phonetic;

            internal java.lang.Byte outlineLevel;

            internal java.lang.Boolean collapsed;

            /// <summary>
            /// Leaves every attribute unset. Only the fields assigned before build appear in the
            /// Column.
            /// </summary>
            [MethodImpl(MethodImplOptions.NoInlining)]
            [LineNumberTable(new byte[]
                {
                    16, 136
                })]
            public Builder()
            {
            }

            /// <summary>
            /// Loads all fields from an existing column so a changed copy can be built without
            /// touching the original.
            /// </summary>
            [MethodImpl(MethodImplOptions.NoInlining)]
            [LineNumberTable(new byte[]
            {
                20, 104, 108, 108, 108, 108, 108, 108,
                108, 108, 108, 108
            })]
            internal Builder(Column column)
            {
                min = column.min;
                max = column.max;
                width = column.width;
                style = column.style;
                hidden = column.hidden;
                bestFit = column.bestFit;
                customWidth = column.customWidth;
                phonetic = column.phonetic;
                outlineLevel = column.outlineLevel;
                collapsed = column.collapsed;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            [LineNumberTable(new byte[]
            {
                34, 108
            })]
            public virtual Column.Builder setMin(string val)
            {
                // Integer.parseInt throws NumberFormatException for empty or non-numeric text.
                // Unlike the other string setters, this one does not skip empty input.
                min = java.lang.Integer.parseInt(val);
                return this;
            }

            public virtual Column.Builder setMin(int val)
            {
                min = val;
                return this;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            [LineNumberTable(new byte[]
            {
                44, 108
            })]
            public virtual Column.Builder setMax(string val)
            {
                // Same parsing as setMin: an empty or non-numeric string throws instead of being
                // ignored.
                max = java.lang.Integer.parseInt(val);
                return this;
            }

            public virtual Column.Builder setMax(int val)
            {
                max = val;
                return this;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            [LineNumberTable(new byte[]
            {
                54, 104, 145
            })]
            public virtual Column.Builder setWidth(string val)
            {
                // A null or empty string leaves width as it was, so an absent attribute keeps the
                // earlier value.
                if (!net.obteren.util.StringUtils.isNullOrEmpty(val))
                {
                    // Malformed text makes parseDouble throw NumberFormatException.
                    width = java.lang.Double.valueOf(java.lang.Double.parseDouble(val));
                }

                return this;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            [LineNumberTable(new byte[]
            {
                61, 109
            })]
            public virtual Column.Builder setWidth(double val)
            {
                width = java.lang.Double.valueOf(val);
                return this;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            [LineNumberTable(new byte[]
            {
                66, 104, 145
            })]
            public virtual Column.Builder setStyle(string val)
            {
                if (!net.obteren.util.StringUtils.isNullOrEmpty(val))
                {
                    // Integer.parseInt throws on non-numeric text. An empty value is skipped by
                    // the check above.
                    style = java.lang.Integer.valueOf(java.lang.Integer.parseInt(val));
                }

                return this;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            [LineNumberTable(new byte[]
            {
                73, 104, 145
            })]
            public virtual Column.Builder setHidden(string val)
            {
                if (!net.obteren.util.StringUtils.isNullOrEmpty(val))
                {
                    // Any non-empty value sets hidden to a non-null Boolean, even when it reads as
                    // false, so writeTo will then write hidden="0".
                    hidden = java.lang.Boolean.valueOf(OfficeMLParserBase.isTrueAttribute(val));
                }

                return this;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            [LineNumberTable(new byte[]
            {
                80, 104, 145
            })]
            public virtual Column.Builder setBestFit(string val)
            {
                if (!net.obteren.util.StringUtils.isNullOrEmpty(val))
                {
                    // Like setHidden, a non-empty value always makes bestFit non-null.
                    bestFit = java.lang.Boolean.valueOf(OfficeMLParserBase.isTrueAttribute(val));
                }

                return this;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            [LineNumberTable(new byte[]
            {
                87, 104, 145
            })]
            public virtual Column.Builder setCustomWidth(string val)
            {
                if (!net.obteren.util.StringUtils.isNullOrEmpty(val))
                {
                    // A non-empty value always makes customWidth non-null, and so is enough for
                    // writeTo to write the column.
                    customWidth = java.lang.Boolean.valueOf(OfficeMLParserBase.isTrueAttribute(val));
                }

                return this;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            [LineNumberTable(new byte[]
            {
                94, 104, 145
            })]
            public virtual Column.Builder setPhonetic(string val)
            {
                if (!net.obteren.util.StringUtils.isNullOrEmpty(val))
                {
                    // A non-empty value always makes phonetic non-null.
                    phonetic = java.lang.Boolean.valueOf(OfficeMLParserBase.isTrueAttribute(val));
                }

                return this;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            [LineNumberTable(new byte[]
            {
                101, 104, 146
            })]
            public virtual Column.Builder setOutlineLevel(string val)
            {
                if (!net.obteren.util.StringUtils.isNullOrEmpty(val))
                {
                    // Byte.parseByte accepts only -128 to 127 and throws NumberFormatException for
                    // anything outside that range.
                    outlineLevel = java.lang.Byte.valueOf((byte)(sbyte)java.lang.Byte.parseByte(val));
                }

                return this;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            [LineNumberTable(new byte[]
            {
                108, 104, 145
            })]
            public virtual Column.Builder setCollapsed(string val)
            {
                if (!net.obteren.util.StringUtils.isNullOrEmpty(val))
                {
                    // A non-empty value always makes collapsed non-null, and so is enough for
                    // writeTo to write the column.
                    collapsed = java.lang.Boolean.valueOf(OfficeMLParserBase.isTrueAttribute(val));
                }

                return this;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            [LineNumberTable(new byte[]
            {
                115, 116, 116, 116
            })]
            public virtual Column.Builder setFlags(int flags)
            {
                // All three booleans become non-null even when their bit is clear, so writeTo
                // writes all three afterwards. Example: flags 6 gives bestFit false, customWidth
                // true and hidden true. Bits above 4 are ignored.
                bestFit = java.lang.Boolean.valueOf(((flags & COLUMN_FLAG_BEST_FIT) != COLUMN_FLAG_NONE) ? true : false);
                customWidth = java.lang.Boolean.valueOf(((flags & COLUMN_FLAG_CUSTOM_WIDTH) != COLUMN_FLAG_NONE) ?
                    true : false);
                hidden = java.lang.Boolean.valueOf(((flags & COLUMN_FLAG_HIDDEN) != COLUMN_FLAG_NONE) ? true : false);
                return this;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            [LineNumberTable(new byte[]
            {
                122, 115
            })]
            public virtual Column.Builder setWidthTwips(int twips, double maxDigitWidthTwips)
            {
                // The width is stored in character units. Example: 1200 twips with 120-twip digits
                // store 10.00390625.
                width = java.lang.Double.valueOf(Column.twipsToWidth(twips, maxDigitWidthTwips));
                return this;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            [LineNumberTable(177)]
            public virtual Column build()
            {
                // Each call makes a new Column from the current values, so one builder can be
                // changed and built again.
                return new Column(this);
            }
        }
    }
}
