/*
 * Holds the colour scheme of a DrawingML theme, parsed from XML, so callers can look up each named
 * theme colour as a hex string or an integer. `parse` creates an empty `Theme` and passes it to
 * `Parser` as the root handler. Each `handle` method returns the object that should take the given
 * element. `Theme` hands `clrScheme` to its `ColorScheme`, which hands each known colour element
 * to its `ColorSchemeColor`, which reads an `srgbClr` value. All twelve colours exist from
 * construction, defaulting to black, so colours missing from the XML read as "000000".
 */
using System;

namespace net.obteren.format.drawingml
{
    public class Theme : java.lang.Object, net.obteren.format.drawingml.Parsable
    {
        /// <summary>
        /// Created in the constructor and never replaced, so it is never null.
        /// </summary>
        private Theme.ColorScheme colorScheme;

        public virtual Theme.ColorScheme getColorScheme()
        {
            return colorScheme;
        }

        /// <summary>
        /// The private constructor makes this the only way to get a `Theme`; the scheme is filled
        /// in by the `handle` calls that the parser makes on the returned objects.
        /// </summary>
        public static net.obteren.format.drawingml.Theme parse(string xml)
        {
            net.obteren.format.drawingml.Theme theme = new net.obteren.format.drawingml.Theme();
            new net.obteren.format.drawingml.Parser().parse(xml, theme);
            return theme;
        }

        private Theme()
        {
            colorScheme = new net.obteren.format.drawingml.Theme.ColorScheme();
        }

        /// <summary>
        /// Only `clrScheme` in the DrawingML main namespace is handed to the colour scheme; for any
        /// other element the theme keeps handling, so nested elements still reach this method.
        /// </summary>
        public virtual net.obteren.format.drawingml.Parsable handle(net.obteren.format.drawingml.Parser parser, net.obteren.env.xml.TinyElement elem, net.obteren.format.drawingml.QualifiedName name)
        {
            if (global::System.String.Equals(name.uri, "http://schemas.openxmlformats.org/drawingml/2006/main", StringComparison.Ordinal) && global::System.String.Equals(name.localName, "clrScheme", StringComparison.Ordinal))
            {
                return colorScheme;
            }
            return this;
        }

        public class ColorScheme : java.lang.Object, net.obteren.format.drawingml.Parsable
        {
            /// <summary>
            /// Names of the scheme slots; the constructor creates one colour per name, and
            /// `containsColor` decides both lookups and which elements `handle` hands on.
            /// </summary>
            private static string[] KNOWN_COLORS;
            private java.util.HashMap colors;

            /// <summary>
            /// Throws a `RuntimeException` for any name outside `KNOWN_COLORS`, for example
            /// "accent7"; known names always succeed.
            /// </summary>
            public virtual net.obteren.format.drawingml.Theme.ColorSchemeColor getColor(string name)
            {
                if (!containsColor(name))
                {
                    string text = new java.lang.StringBuilder().append("Color scheme does not contain color '").append(name).append("'").toString();
                    throw new java.lang.RuntimeException(text);
                }
                return (net.obteren.format.drawingml.Theme.ColorSchemeColor)colors.get(name);
            }

            private bool containsColor(string key)
            {
                return colors.containsKey(key);
            }

            public ColorScheme()
            {
                // The capacity is the number of known names, 12.
                colors = new global::java.util.HashMap(KNOWN_COLORS.Length);
                int index = 0;
                for (; ; )
                {
                    if (index >= KNOWN_COLORS.Length)
                    {
                        break;
                    }

                    colors.put(KNOWN_COLORS[index], new net.obteren.format.drawingml.Theme.ColorSchemeColor());
                    index++;
                }
            }

            public virtual net.obteren.format.drawingml.Parsable handle(net.obteren.format.drawingml.Parser parser, net.obteren.env.xml.TinyElement elem, net.obteren.format.drawingml.QualifiedName name)
            {
                // For example, an `accent1` element in the main namespace returns the `accent1`
                // colour object so its `srgbClr` child updates it; unknown or foreign elements
                // stay with the scheme.
                if (global::System.String.Equals(name.uri, "http://schemas.openxmlformats.org/drawingml/2006/main", StringComparison.Ordinal) && containsColor(name.localName))
                {
                    return (net.obteren.format.drawingml.Theme.ColorSchemeColor)colors.get(name.localName);
                }
                return this;
            }

            static ColorScheme()
            {
                KNOWN_COLORS = new string[] { "dk1", "lt1", "dk2", "lt2", "accent1", "accent2", "accent3", "accent4", "accent5", "accent6", "hlink", "folHlink" };
            }
        }

        public class ColorSchemeColor : java.lang.Object, net.obteren.format.drawingml.Parsable
        {
            private string value;

            public virtual string getValue()
            {
                return value;
            }

            public ColorSchemeColor()
            {
                // Black, kept when the XML gives no `srgbClr` for this slot.
                value = "000000";
            }

            public virtual string getHexValue()
            {
                return new java.lang.StringBuilder().append("0x").append(value).toString();
            }

            /// <summary>
            /// `Integer.decode` reads the "0x" prefix as hex: "FF0000" becomes "0xFF0000", giving
            /// 16711680. A value that is not hex makes it throw `NumberFormatException`.
            /// </summary>
            public virtual int getIntValue()
            {
                return java.lang.Integer.decode(getHexValue()).intValue();
            }

            public virtual net.obteren.format.drawingml.Parsable handle(net.obteren.format.drawingml.Parser parser, net.obteren.env.xml.TinyElement elem, net.obteren.format.drawingml.QualifiedName name)
            {
                // Only `srgbClr` sets the value; any other child element leaves the current value
                // unchanged.
                if (global::System.String.Equals(name.uri, "http://schemas.openxmlformats.org/drawingml/2006/main", StringComparison.Ordinal) && global::System.String.Equals(name.localName, "srgbClr", StringComparison.Ordinal))
                {
                    value = elem.getAttribute("val");
                }
                return this;
            }
        }
    }
}
