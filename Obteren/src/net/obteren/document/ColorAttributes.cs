/*
 * Holds one RGB color as three 0–255 channels, with flags for automatic and explicitly used
 * colors, an optional palette index, tint and shade percentages, and theme reference strings. The
 * tint and shade setters parse text in decimal, hex or per-100000 form. They pass the color
 * through the static TintColor and ShadeColor helpers, which work via HSLColor, and copy the
 * adjusted channels back, so they change this object in place. An automatic color keeps
 * placeholder channels until calcAutoColor picks black or white against a background. Hashing and
 * ordering use the packed RGB value, while equals treats automatic colors as equal only to each
 * other.
 */
using System;
using System.Runtime.Serialization;
using IKVM.Attributes;
using IKVM.Runtime;

namespace net.obteren.document
{
    [Obsolete, SerializableAttribute, ImplementsAttribute(new string[] { "java.io.Serializable", "java.lang.Comparable" })]
    public class ColorAttributes : global::java.lang.Object, global::java.io.Serializable.__Interface, global::java.lang.Comparable, ISerializable
    {
        public static void __clinit() { 
        }

        // Copies the channels of an RgbColor and marks the color as used and not automatic; unlike
        // the int constructor, it asserts no range.
        [LineNumberTableAttribute(new byte[] { 7, 232, 42, 231, 87, 108, 108, 108, 103, 103 })]
        public ColorAttributes(global::net.obteren.document.RgbColor color)
            : base() { 
            this.index = -1;
            this.red = color.getRed();
            this.green = color.getGreen();
            this.blue = color.getBlue();
            this.useColor = true;
            this.auto = false;
        }

        public virtual int getRed() { 
            return this.red;
        }

        public virtual int getGreen() { 
            return this.green;
        }

        public virtual int getBlue() { 
            return this.blue;
        }

        // Skips the 0–255 assertions and takes useColor directly, which lets BLACK, WHITE and
        // factory create unused colors.
        [LineNumberTableAttribute(new byte[] { 159, 123, 131, 232, 21, 231, 109, 103, 103, 103, 103, 103 })]
        internal ColorAttributes(int red, int green, int blue, bool useColor)
            : base() { 
            this.index = -1;
            this.red = red;
            this.green = green;
            this.blue = blue;
            this.useColor = useColor;
            this.auto = false;
        }

        // Copies every field of src, including index, tint, shade and all six theme strings, so
        // afterwards both equals and isThemeStuffEqual hold between the two; src must not be null.
        [LineNumberTableAttribute(new byte[] { 89, 108, 108, 108, 108, 108, 108, 108, 140, 108, 108, 140, 108, 108, 108 })]
        public virtual void assign(global::net.obteren.document.ColorAttributes src) { 
            this.red = src.red;
            this.green = src.green;
            this.blue = src.blue;
            this.useColor = src.useColor;
            this.auto = src.auto;
            this.themeColor = src.themeColor;
            this.themeTint = src.themeTint;
            this.themeShade = src.themeShade;
            this.themeFill = src.themeFill;
            this.themeFillTint = src.themeFillTint;
            this.themeFillShade = src.themeFillShade;
            this.tint = src.tint;
            this.shade = src.shade;
            this.index = src.index;
        }

        // Packs the channels into one int with red in bits 16–23, green in 8–15 and blue in 0–7;
        // for example (255,128,0) gives 0xFF8000. hashCode and compareTo both rely on this value.
        public virtual int getColor() { 
            return this.red << 16 | this.green << 8 | this.blue;
        }

        // A tint of zero or more lightens through TintColor, and a negative one darkens through
        // ShadeColor after adding 1, so -0.25 becomes a shade of 0.75. Only red, green and blue
        // are replaced; the tint and shade fields are left to the callers.
        [LineNumberTableAttribute(new byte[] { 161, 114, 105, 139, 144, 108, 108, 108 })]
        private void setTintColor(float tintValue) { 
            float f = tintValue;
            global::net.obteren.document.ColorAttributes colorAttribute = (!((float)f >= 0f) ? ShadeColor(this, (float)((float)f + 1f)) : TintColor(this, (float)f));
            this.red = colorAttribute.red;
            this.green = colorAttribute.green;
            this.blue = colorAttribute.blue;
        }

        // A zero amount returns the same instance unchanged, so callers copy their own channels
        // back. Otherwise it returns a new object built from the tinted HSLColor, with useColor
        // true and all other fields at their defaults.
        [LineNumberTableAttribute(new byte[] { 161, 214, 105, 130, 103, 105 })]
        public static global::net.obteren.document.ColorAttributes TintColor(global::net.obteren.document.ColorAttributes color, float tintAmount) { 
            float f = tintAmount;
            if ((float)f != 0f)
            {
                global::net.obteren.document.HSLColor hSLColor = new HSLColor(color.getRgbColor());
                hSLColor.tint((float)f);
                color = new ColorAttributes(hSLColor.getRGBColor());
            }
            return color;
        }

        // Mirrors TintColor: zero returns color itself, and any other amount yields a new object
        // from the shaded HSLColor.
        [LineNumberTableAttribute(new byte[] { 161, 229, 105, 130, 103, 105 })]
        public static global::net.obteren.document.ColorAttributes ShadeColor(global::net.obteren.document.ColorAttributes color, float shadeAmount) { 
            float f = shadeAmount;
            if ((float)f != 0f)
            {
                global::net.obteren.document.HSLColor hSLColor = new HSLColor(color.getRgbColor());
                hSLColor.shade((float)f);
                color = new ColorAttributes(hSLColor.getRGBColor());
            }
            return color;
        }

        // Prepends "0x" before handing the text to RgbColor, so num is given without that prefix,
        // e.g. "FF8000".
        [LineNumberTableAttribute(new byte[] { 15, 232, 34, 231, 95, 127, 6, 108, 108, 108, 103, 103 })]
        public ColorAttributes(string num)
            : base() { 
            this.index = -1;
            RgbColor.__clinit();
            java.lang.StringBuilder stringBuilder = new java.lang.StringBuilder();
            RgbColor rgbColor = new RgbColor(stringBuilder.append("0x").append(num).toString());
            this.red = rgbColor.getRed();
            this.green = rgbColor.getGreen();
            this.blue = rgbColor.getBlue();
            this.useColor = true;
            this.auto = false;
        }

        // Returns black with useColor false, the same state as the no-argument constructor.
        [LineNumberTableAttribute((ushort)75)]
        public static global::net.obteren.document.ColorAttributes factory() { 
            return new ColorAttributes(0, 0, 0, false);
        }

        [LineNumberTableAttribute(new byte[] { 40, 232, 9, 231, 120, 125, 103, 103 })]
        public ColorAttributes()
            : base() { 
            this.index = -1;
            this.green = 0;
            this.blue = 0;
            this.red = 0;
            this.useColor = false;
            this.auto = false;
        }

        // Asserts through AssertException._assert that each channel lies within 0–255 before
        // storing it.
        [LineNumberTableAttribute(new byte[] { 53, 232, 159, 188, 231, 160, 70, 117, 117, 117, 103, 103, 103, 103, 103 })]
        public ColorAttributes(int red, int green, int blue)
            : base() { 
            this.index = -1;
            global::net.obteren.util.AssertException._assert((0 > red || red > 255 ? false : true));
            global::net.obteren.util.AssertException._assert((0 > green || green > 255 ? false : true));
            global::net.obteren.util.AssertException._assert((0 > blue || blue > 255 ? false : true));
            this.red = red;
            this.green = green;
            this.blue = blue;
            this.useColor = true;
            this.auto = false;
        }

        // A null src yields a copy of the static BLACK, which has useColor false; otherwise assign
        // copies every field of src, index included.
        [LineNumberTableAttribute(new byte[] { 65, 232, 159, 176, 231, 160, 81, 99, 141, 105 })]
        public ColorAttributes(global::net.obteren.document.ColorAttributes src)
            : base() { 
            this.index = -1;
            if (src == null)
            {
                this.assign(global::net.obteren.document.ColorAttributes.BLACK);
            }
            else
            {
                this.assign(src);
            }
        }

        // A non-negative index makes isIndexed true and lets setIndexedColor replace the channels
        // later.
        [LineNumberTableAttribute(new byte[] { 77, 232, 159, 164, 231, 160, 94, 103, 108, 108, 140, 103, 103 })]
        public ColorAttributes(int index, global::net.obteren.document.RgbColor color)
            : base() { 
            this.index = -1;
            this.index = index;
            this.red = color.getRed();
            this.green = color.getGreen();
            this.blue = color.getBlue();
            this.auto = false;
            this.useColor = true;
        }

        // An automatic color equals only another automatic color, whatever their channels;
        // otherwise the three channels decide, and useColor, index, tint, shade and the theme
        // strings are ignored.
        [LineNumberTableAttribute(new byte[] { 115, 107, 130, 103, 104, 103, 104, 130 })]
        public override bool equals(object obj) { 
            bool equal;
            if (!(obj is global::net.obteren.document.ColorAttributes) || obj == null)
            {
                equal = false;
                return equal;
            }
            global::net.obteren.document.ColorAttributes colorAttribute = (global::net.obteren.document.ColorAttributes)obj;
            if (this.auto)
            {
                equal = colorAttribute.auto;
            }
            else if (colorAttribute.auto)
            {
                equal = false;
            }
            else
            {
                equal = (this.red != colorAttribute.red || this.green != colorAttribute.green ? false : !(this.blue != colorAttribute.blue));
            }
            return equal;
        }

        // Compares only the channels, so an automatic and a non-automatic color with the same RGB
        // match here but not under equals.
        [LineNumberTableAttribute(new byte[] { 160, 72, 104, 130, 103 })]
        public virtual bool equalsIgnoreAuto(object obj) { 
            bool equal;
            if (!(obj is global::net.obteren.document.ColorAttributes))
            {
                equal = false;
            }
            else
            {
                global::net.obteren.document.ColorAttributes colorAttribute = (global::net.obteren.document.ColorAttributes)obj;
                equal = (this.red != colorAttribute.red || this.green != colorAttribute.green ? false : !(this.blue != colorAttribute.blue));
            }
            return equal;
        }

        // Checks only the theme strings that are set on this object and skips the null ones, so an
        // object with no theme strings matches any src. A set string must equal the one on src,
        // and src must not be null.
        [LineNumberTableAttribute(new byte[] { 160, 80, 98, 104, 123, 104, 123, 104, 123, 104, 123, 104, 123, 104, 123 })]
        public virtual bool isThemeStuffEqual(global::net.obteren.document.ColorAttributes src) { 
            bool equal = true;
            if (this.themeColor != null)
            {
                equal = (!equal ? false : java.lang.String.instancehelper_equals(this.themeColor, src.themeColor));
            }
            if (this.themeTint != null)
            {
                equal = (!equal ? false : java.lang.String.instancehelper_equals(this.themeTint, src.themeTint));
            }
            if (this.themeShade != null)
            {
                equal = (!equal ? false : java.lang.String.instancehelper_equals(this.themeShade, src.themeShade));
            }
            if (this.themeFill != null)
            {
                equal = (!equal ? false : java.lang.String.instancehelper_equals(this.themeFill, src.themeFill));
            }
            if (this.themeFillTint != null)
            {
                equal = (!equal ? false : java.lang.String.instancehelper_equals(this.themeFillTint, src.themeFillTint));
            }
            if (this.themeFillShade != null)
            {
                equal = (!equal ? false : java.lang.String.instancehelper_equals(this.themeFillShade, src.themeFillShade));
            }
            return equal;
        }

        // The packed RGB value agrees with equals for non-automatic colors.
        [LineNumberTableAttribute((ushort)216)]
        public override int hashCode() { 
            return this.getColor();
        }

        public virtual bool isAuto() { 
            return this.auto;
        }

        // Copies the channels from autoColor, which must not be null, and sets useColor true even
        // when auto is false.
        [LineNumberTableAttribute(new byte[] { 159, 84, 130, 103, 103, 108, 108, 108 })]
        public virtual void setAuto(bool auto, global::net.obteren.document.ColorAttributes autoColor) { 
            this.auto = auto;
            this.useColor = true;
            this.red = autoColor.red;
            this.green = autoColor.green;
            this.blue = autoColor.blue;
        }

        public virtual int getIndex() { 
            return this.index;
        }

        // Valid only for indexed colors: it asserts the index is at least 0, then replaces the
        // channels while keeping the index.
        [LineNumberTableAttribute(new byte[] { 160, 141, 113, 108, 108, 108 })]
        public virtual void setIndexedColor(global::net.obteren.document.RgbColor color) { 
            global::net.obteren.util.AssertException._assert(this.index >= 0);
            this.red = color.getRed();
            this.green = color.getGreen();
            this.blue = color.getBlue();
        }

        // Each constructor sets index to -1, meaning no palette index, unless an index is
        // supplied.
        public virtual bool isIndexed() { 
            return this.index >= 0;
        }

        [LineNumberTableAttribute((ushort)279)]
        public virtual global::java.awt.Color getJavaColor() { 
            return new global::java.awt.Color(this.red, this.green, this.blue);
        }

        [LineNumberTableAttribute((ushort)283)]
        public virtual global::net.obteren.document.RgbColor getRgbColor() { 
            RgbColor.__clinit();
            return new global::net.obteren.document.RgbColor(this.red, this.green, this.blue);
        }

        // Asserts the value is within 0–255 before storing it; setGreen and setBlue follow the
        // same rule.
        [LineNumberTableAttribute(new byte[] { 160, 179, 117, 103 })]
        public virtual void setRed(int color) { 
            global::net.obteren.util.AssertException._assert((0 > color || color > 255 ? false : true));
            this.red = color;
        }

        [LineNumberTableAttribute(new byte[] { 160, 199, 117, 103 })]
        public virtual void setGreen(int color) { 
            global::net.obteren.util.AssertException._assert((0 > color || color > 255 ? false : true));
            this.green = color;
        }

        [LineNumberTableAttribute(new byte[] { 160, 219, 117, 103 })]
        public virtual void setBlue(int color) { 
            global::net.obteren.util.AssertException._assert((0 > color || color > 255 ? false : true));
            this.blue = color;
        }

        public virtual bool isUseColor() { 
            return this.useColor;
        }

        // Formats as RGB(r,g,b), or RGB(auto) for automatic colors, and appends ":USE" when
        // useColor is set; e.g. a used red gives "RGB(255,0,0):USE".
        [LineNumberTableAttribute((ushort)361)]
        public override string toString() { 
            string str;
            if (this.auto)
            {
                str = "auto";
            }
            else
            {
                java.lang.StringBuilder rgbBuilder = new java.lang.StringBuilder();
                str = rgbBuilder.append("").append(this.red).append(",").append(this.green).append(",").append(this.blue).toString();
            }
            java.lang.StringBuilder stringBuilder = new java.lang.StringBuilder();
            return stringBuilder.append("RGB(").append(str).append(")").append(!this.useColor ? "" : ":USE").toString();
        }

        // Orders colors by their packed RGB value; clr must be a ColorAttributes or the cast
        // throws.
        [LineNumberTableAttribute((ushort)365)]
        public virtual int compareTo(object clr) { 
            return this.getColor() - ((global::net.obteren.document.ColorAttributes)clr).getColor();
        }

        // Builds a six-digit lowercase hex string, left-padding each channel with zeros until the
        // buffer reaches 2, 4 and 6 characters. Example: (10,5,255) gives "a", padded to "0a";
        // then "0a5", padded to "0a05"; then "0a05ff".
        [LineNumberTableAttribute(new byte[] { 161, 4, 102, 114, 105, 111, 114, 105, 111, 114, 105, 111 })]
        public virtual string fullString() { 
            global::java.lang.StringBuffer stringBuffer = new java.lang.StringBuffer();
            stringBuffer.append(global::java.lang.Integer.toHexString(this.red));
            while (stringBuffer.length() < 2)
            {
                stringBuffer.insert(0, "0");
            }
            stringBuffer.append(global::java.lang.Integer.toHexString(this.green));
            while (stringBuffer.length() < 4)
            {
                stringBuffer.insert(2, "0");
            }
            stringBuffer.append(global::java.lang.Integer.toHexString(this.blue));
            while (stringBuffer.length() < 6)
            {
                stringBuffer.insert(4, "0");
            }
            return stringBuffer.toString();
        }

        // Acts only for an automatic color with a non-null background. It weights the background
        // as 0.3R+0.59G+0.11B, and below 63.75, a quarter of 255, the color becomes white,
        // otherwise black. Example: background (50,50,50) weighs 50, giving white; (128,128,128)
        // weighs 128, giving black.
        [LineNumberTableAttribute(new byte[] { 161, 24, 107, 97, 127, 16, 104, 127, 2, 129, 125 })]
        public virtual void calcAutoColor(global::net.obteren.document.ColorAttributes backClr) { 
            if (this.auto && backClr != null)
            {
                float luminance = (float)((float)((float)(0.3f * backClr.red) + (float)(0.59f * backClr.green)) + (float)(0.11f * backClr.blue));
                if (luminance < 63.75f)
                {
                    this.blue = 255;
                    this.green = 255;
                    this.red = 255;
                }
                else
                {
                    this.blue = 0;
                    this.green = 0;
                    this.red = 0;
                }
            }
        }

        public virtual void setThemeColor(string themeColor) { 
            this.themeColor = themeColor;
        }

        public virtual string getThemeColor() { 
            return this.themeColor;
        }

        public virtual void setThemeTint(string themeTint) { 
            this.themeTint = themeTint;
        }

        // Stores the raw string before parsing, so it is kept even if parsing fails, in which case
        // the method returns with the channels unchanged. A negative value also records themeShade
        // as the value plus one, so "-0.25" stores "0.75", before setTintColor adjusts the
        // channels.
        [LineNumberTableAttribute(new byte[] { 161, 46, 103, 134, 103, 210, 226, 61, 129, 225, 69, 104, 147, 103 })]
        public virtual void setThemeTintDecimal(string themeTint) { 
            this.themeTint = themeTint;
            float tintFraction;
            try
            {
                global::java.lang.Double d = global::java.lang.Double.valueOf(themeTint);
                tintFraction = d.floatValue();
            }
            catch (global::java.lang.NumberFormatException)
            {
                return;
            }
            if (tintFraction < 0f)
            {
                this.themeShade = global::java.lang.Float.toString((float)(tintFraction + 1f));
            }
            this.setTintColor(tintFraction);
        }

        public virtual string getThemeTint() { 
            return this.themeTint;
        }

        public virtual void setThemeShade(string themeShade) { 
            this.themeShade = themeShade;
        }

        public virtual string getThemeShade() { 
            return this.themeShade;
        }

        // Reads an integer in units of 1/100000: "50000" gives fraction 0.5, stores tint 50 and
        // tints the channels by 0.5. Non-integer text makes parseInt throw, and negative values
        // reach TintColor as they are.
        [LineNumberTableAttribute(new byte[] { 161, 78, 103, 106, 110, 104, 108, 108, 108 })]
        public virtual void setTintPercentage(string _tint) { 
            float tintFraction = (float)(global::java.lang.Integer.parseInt(_tint) / 100000f);
            this.tint = tintFraction * 100f;
            global::net.obteren.document.ColorAttributes colorAttribute = TintColor(this, tintFraction);
            this.red = colorAttribute.red;
            this.green = colorAttribute.green;
            this.blue = colorAttribute.blue;
        }

        // Reads a hex byte as a fraction of 255: "80" is 128, giving tint about 50.2 and a
        // TintColor amount of about 0.502.
        [LineNumberTableAttribute(new byte[] { 161, 93, 106, 117, 116, 108, 108, 108 })]
        public virtual void setTintHex(string _themeTint) { 
            float hexValue = global::java.lang.Integer.parseInt(_themeTint, 16);
            this.tint = (float)(hexValue / 255f) * 100f;
            global::net.obteren.document.ColorAttributes colorAttribute = TintColor(this, (float)(this.tint / 100f));
            this.red = colorAttribute.red;
            this.green = colorAttribute.green;
            this.blue = colorAttribute.blue;
        }

        // Stores the parsed fraction times 100 as tint, then setTintColor lightens for zero or
        // more and darkens for negative values. Unlike setThemeTintDecimal, a parse failure is
        // thrown to the caller.
        [LineNumberTableAttribute(new byte[] { 161, 106, 103, 103, 110, 105 })]
        public virtual void setTintDecimal(string _decimal) { 
            float tintFraction = global::java.lang.Double.valueOf(_decimal).floatValue();
            this.tint = tintFraction * 100f;
            this.setTintColor(tintFraction);
        }

        // Uses the same scale as setTintPercentage: "25000" stores shade 25 and shades the
        // channels by 0.25.
        [LineNumberTableAttribute(new byte[] { 161, 130, 103, 106, 110, 104, 108, 108, 108 })]
        public virtual void setShadePercentage(string _shade) { 
            float shadeFraction = (float)(global::java.lang.Integer.parseInt(_shade) / 100000f);
            this.shade = shadeFraction * 100f;
            global::net.obteren.document.ColorAttributes colorAttribute = ShadeColor(this, shadeFraction);
            this.red = colorAttribute.red;
            this.green = colorAttribute.green;
            this.blue = colorAttribute.blue;
        }

        // Scales a hex byte by 255 as setTintHex does: "40" is 64, giving shade about 25.1 and a
        // ShadeColor amount of about 0.251.
        [LineNumberTableAttribute(new byte[] { 161, 145, 106, 112, 103, 111, 108, 108, 108 })]
        public virtual void setShadeHex(string _themeShade) { 
            float shadeFraction = (float)(global::java.lang.Integer.parseInt(_themeShade, 16) / 255f);
            float shadePercent = (float)(shadeFraction * 100f);
            this.shade = shadePercent;
            global::net.obteren.document.ColorAttributes colorAttribute = ShadeColor(this, (float)(shadePercent / 100f));
            this.red = colorAttribute.red;
            this.green = colorAttribute.green;
            this.blue = colorAttribute.blue;
        }

        // Scales the fraction by 255 and truncates it to a two-digit hex byte: "0.5" gives 127, or
        // "7f", and "0.02" gives 5, padded to "05". Any negative value gives "00".
        [LineNumberTableAttribute(new byte[] { 161, 161, 103, 168, 134, 115, 105, 125 })]
        public static string convertDecimalToHex(string @decimal) { 
            float fraction = global::java.lang.Float.parseFloat(@decimal);
            string hexString = (!((float)fraction < 0f) ? global::java.lang.Integer.toHexString(ByteCodeHelper.f2i((float)(fraction * 255f))) : "00");
            if (global::java.lang.String.instancehelper_length(hexString) == 1)
            {
                java.lang.StringBuilder stringBuilder = new java.lang.StringBuilder();
                hexString = stringBuilder.append("0").append(hexString).toString();
            }
            return hexString;
        }

        // Reverses the scale of convertDecimalToHex: "ff" gives 1.0 and "80" about 0.502.
        [LineNumberTableAttribute(new byte[] { 161, 179, 106, 105 })]
        public static float convertHexToDecimal(string hex) { 
            float value = global::java.lang.Integer.parseInt(hex, 16);
            return (float)(value / 255f);
        }

        // The text is parsed as a decimal integer and used directly as a position in clrOrder, so
        // it must be 0 to 11; for example "4" gives "accent1".
        [LineNumberTableAttribute((ushort)561)]
        public static string colorNameForIndex(string index) { 
            return global::net.obteren.document.ColorAttributes.clrOrder[global::java.lang.Integer.parseInt(index)];
        }

        // Returns the position of name in clrOrder, e.g. 10 for "hlink". An unknown name also
        // returns 0, the same as "background1".
        [LineNumberTableAttribute(new byte[] { 161, 200, 107, 111, 2, 198 })]
        public static int colorIndexForName(string name) { 
            for (int i = 0; i < global::net.obteren.document.ColorAttributes.clrOrder.Length; i++)
            {
                if (java.lang.String.instancehelper_equals(name, global::net.obteren.document.ColorAttributes.clrOrder[i]))
                {
                    return i;
                }
            }
            return 0;
        }

        public virtual float getTint() { 
            return this.tint;
        }

        public virtual float getShade() { 
            return this.shade;
        }

        // Copies only the fields of the record that are non-null. Skipped ones keep their defaults
        // of 0, false or null, and index stays -1, and no channel is range-checked.
        [LineNumberTableAttribute(new byte[] { 161, 253, 232, 157, 180, 231, 162, 77, 121, 121, 121, 121, 121, 121, 121, 121, 116, 116, 116, 116, 116, 116 })]
        public ColorAttributes(global::net.obteren.document.atweb.ColorAttributesFields fields)
            : base() { 
            this.index = -1;
            if (fields.red != null)
            {
                this.red = fields.red.intValue();
            }
            if (fields.green != null)
            {
                this.green = fields.green.intValue();
            }
            if (fields.blue != null)
            {
                this.blue = fields.blue.intValue();
            }
            if (fields.tint != null)
            {
                this.tint = fields.tint.floatValue();
            }
            if (fields.shade != null)
            {
                this.shade = fields.shade.floatValue();
            }
            if (fields.index != null)
            {
                this.index = fields.index.intValue();
            }
            if (fields.isUseColor != null)
            {
                this.useColor = fields.isUseColor.booleanValue();
            }
            if (fields.isAuto != null)
            {
                this.auto = fields.isAuto.booleanValue();
            }
            if (fields.themeColor != null)
            {
                this.themeColor = fields.themeColor;
            }
            if (fields.themeTint != null)
            {
                this.themeTint = fields.themeTint;
            }
            if (fields.themeShade != null)
            {
                this.themeShade = fields.themeShade;
            }
            if (fields.themeFill != null)
            {
                this.themeFill = fields.themeFill;
            }
            if (fields.themeFillTint != null)
            {
                this.themeFillTint = fields.themeFillTint;
            }
            if (fields.themeFillShade != null)
            {
                this.themeFillShade = fields.themeFillShade;
            }
        }

        // BLACK and WHITE use the internal constructor with useColor false. clrOrder lists twelve
        // theme color names by position for colorNameForIndex and colorIndexForName.
        [LineNumberTableAttribute(new byte[] { 0, 238, 69, 250, 161, 242 })]
        static ColorAttributes() { 
            ColorAttributes.BLACK = new ColorAttributes(0, 0, 0, false);
            ColorAttributes.WHITE = new ColorAttributes(255, 255, 255, false);
            ColorAttributes.clrOrder = new string[] { "background1", "text1", "background2", "text2", "accent1", "accent2", "accent3", "accent4", "accent5", "accent6", "hlink", "folHlink" };
        }

        [HideFromJavaAttribute]
        public static implicit operator java.io.Serializable(ColorAttributes a)
        {
            return java.io.Serializable.Cast(a);
        }

        // Gives .NET comparisons the same packed RGB ordering as compareTo.
        int System.IComparable.CompareTo(object a)
        {
            return this.compareTo(a);
        }
        
        // Object state is written here and read back in the protected constructor below, both
        // through the IKVM runtime serialization helpers.
        [HideFromJavaAttribute, System.Security.SecurityCritical]
        protected virtual void GetObjectData(SerializationInfo a, StreamingContext b)
        {
            ikvm.@internal.Serialization.writeObject(this, a);
        }

        void ISerializable.GetObjectData(SerializationInfo p0, StreamingContext p1)
        {
            this.GetObjectData(p0, p1);
        }
        
        [HideFromJavaAttribute]
        protected ColorAttributes(SerializationInfo a, StreamingContext b)
        {
            ikvm.@internal.Serialization.readObject(this, a);
        }
        
        // The asserting constructor and setters keep these within 0–255; the other constructors
        // and assign store values unchecked.
        private int red, green, blue;

        // Stored as percentages: the tint and shade setters keep the parsed fraction times 100.
        private float tint, shade;

        // Holds -1 when the color has no palette index.
        private int index;

        // auto makes equals and toString ignore the channels; useColor is read only by isUseColor,
        // toString and assign.
        private bool useColor, auto;

        // Theme references are kept as raw strings, compared by isThemeStuffEqual and copied by
        // assign.
        private string themeColor, themeTint, themeShade, themeFill, themeFillTint, themeFillShade;

        [ModifiersAttribute(Modifiers.Private | Modifiers.Static | Modifiers.Final)]
        private static global::net.obteren.document.ColorAttributes BLACK;

        [ModifiersAttribute(Modifiers.Private | Modifiers.Static | Modifiers.Final)]
        private static global::net.obteren.document.ColorAttributes WHITE;

        private static string[] clrOrder;
    }
}
