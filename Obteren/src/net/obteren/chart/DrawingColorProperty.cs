/*
 * Describes a chart colour as either a plain RGB value or a theme colour with tint, shade,
 * luminance and alpha settings, and resolves it to a concrete colour. getRgbColor picks a path: a
 * theme colour with no luminance setting goes through calculateLinearRgbColor, which converts to
 * linear light, applies tint then shade, and converts back; any other case goes to the base class,
 * whose calculateThemeHslColor and isThemeModSet are overridden here. getArgbInt packs the result
 * into an int whose top byte holds 255 minus alpha, the form TRANSPARENT and the hex and colour
 * helpers use. The dup methods copy the object and change one setting on the copy.
 */
using System.Runtime.CompilerServices;
using IKVM.Attributes;
using net.obteren.document;
using net.obteren.format.drawingml.color;

#pragma warning disable 108,164,162

namespace net.obteren.chart
{
	/// <summary>
	/// The theme colour name, tint, shade, alpha, RGB value and index live in the ColorProperty
	/// base and are read and written here directly as fields.
	/// </summary>
	[global::System.Serializable]
	public class DrawingColorProperty : global::net.obteren.document.ColorProperty
	{
        /// <summary>
        /// Only its alpha is read, by getArgbInt; the default and five-argument constructors create
        /// an empty one, and the copy constructor takes the source's.
        /// </summary>
        private ColorTransformation transformation;
        /// <summary>
        /// Null means not set; when set, getRgbColor skips the linear tint and shade path and lets
        /// the base class resolve the colour.
        /// </summary>
        private java.lang.Integer lumosityMod;
        private java.lang.Integer lumosityOffset;
        /// <summary>
        /// Stored, copied and returned by getSatMod.
        /// </summary>
        private java.lang.Integer satMod;

        /// <summary>
        /// Resolves the colour with no background, then lets the transformation's alpha, when set,
        /// replace the alpha from getRgbColor before packing.
        /// </summary>
        [LineNumberTable(new byte[] { 102, 142, 109, 108, 104, 191, 4 })]
        [MethodImpl(MethodImplOptions.NoInlining)]
		public virtual int getArgbInt(global::net.obteren.document.Theme theme)
		{
			global::java.awt.Color color = this.getRgbColor(theme, null).getJavaColor();
			if (this.transformation.isSet())
			{
				global::net.obteren.document.xml.XmlValueProperty.XmlIntProperty alpha = this.transformation.getAlpha();
				if (alpha.isSet())
				{
					color = new global::java.awt.Color(color.getRed(), color.getGreen(), color.getBlue(), alpha.getValue());
				}
			}

			int rgb = argbColorToInt(color);
			return rgb;
		}

        /// <summary>
        /// Formats all 32 bits as uppercase hex, padded to at least six digits; Java's %X treats a
        /// negative int as unsigned, so the inverted-alpha byte shows only when non-zero:
        /// 0x00FF0000 gives FF0000, TRANSPARENT gives FF000000.
        /// </summary>
        [LineNumberTable(new byte[] { 160, 136, 122 })]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string argbIntToHex(int argbColor)
        {
            string hex = java.lang.String.format("%06X", new object[] { java.lang.Integer.valueOf(argbColor) });
            return hex;
        }

        /// <summary>
        /// Copies this class's settings on top of what the base copy constructor copies; each dup
        /// method builds its copy here. The Integer values are immutable, so replacing a field on
        /// one object later does not touch the other.
        /// </summary>
        [LineNumberTable(new byte[] { 159, 186, 105, 108, 108, 108, 108 })]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public DrawingColorProperty(global::net.obteren.chart.DrawingColorProperty src) : base(src)
        {
		    lumosityMod = src.lumosityMod;
		    lumosityOffset = src.lumosityOffset;
		    satMod = src.satMod;
		    transformation = src.transformation;
		}

        /// <summary>
        /// Fully transparent black packs to 0xFF000000, the same bits as COLOR_NOVALUE.
        /// </summary>
        [global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Final)]
        public static int TRANSPARENT
        {
            [global::IKVM.Attributes.HideFromJava]
            get
            {
                return transparentArgb;
            }
        }

        /// <summary>
        /// Turns a copy into a plain RGB colour: clears the theme name, shade and tint, so
        /// getRgbColor's linear path, which needs a theme name, no longer applies, and sets index
        /// to -1. The dupRgb overloads call it and then replace the empty RgbProperty with the
        /// requested one.
        /// </summary>
        [LineNumberTable(new byte[] { 160, 149, 139, 103, 114, 103 })]
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void rgbPropOnly()
        {
            this.rgbProp = new global::net.obteren.document.RgbProperty();
            this.themeColor = null;
            global::net.obteren.chart.DrawingColorProperty local = this;
            this.themeShade = null;
            local.themeTint = null;
            this.index = -1;
        }

        /// <summary>
        /// Scales each channel to 0..1, moves it into linear light, applies tint and then shade
        /// there, converts back and rounds to 0..255. The null checks on the fields matter: a shade
        /// of 0 would multiply every channel to 0 and give black, so an unset shade must be
        /// skipped, not passed as 0.
        /// </summary>
        [LineNumberTable(new byte[] { 115, 115, 115, 147, 110, 110, 142, 104, 107, 107, 171, 104, 107, 107, 203, 105, 105, 169, 114, 115, 115 })]
        [MethodImpl(MethodImplOptions.NoInlining)]
        private RgbColor calculateLinearRgbColor(RgbColor clr, double tint, double shade)
        {
            double r = clr.getRed() / 255.0;
            double g = clr.getGreen() / 255.0;
            double b = clr.getBlue() / 255.0;
            r = rgbToLinearRgb(r);
            g = rgbToLinearRgb(g);
            b = rgbToLinearRgb(b);
            if (themeTint != null)
            {
                r = calcTint(tint, r);
                g = calcTint(tint, g);
                b = calcTint(tint, b);
            }

            if (themeShade != null)
            {
                r = calcShade(shade, r);
                g = calcShade(shade, g);
                b = calcShade(shade, b);
            }

            r = linearRgbToRgb(r);
            g = linearRgbToRgb(g);
            b = linearRgbToRgb(b);
            // Both conversion functions clamp to 0..1, so the rounded channels stay within 0..255.
            int red = (int)java.lang.Math.round(r * 255.0);
            int green = (int)java.lang.Math.round(g * 255.0);
            int blue = (int)java.lang.Math.round(b * 255.0);
            return new RgbColor(red, green, blue);
        }

        /// <summary>
        /// Unboxes the stored value, so callers must check it is set first, as
        /// calculateThemeHslColor does.
        /// </summary>
        [LineNumberTable(105)]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual int getLumosityMod()
        {
            return lumosityMod.intValue();
        }

        [LineNumberTable(109)]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual int getLumosityOffset()
        {
            return lumosityOffset.intValue();
        }

        /// <summary>
        /// Takes the linear path only when a theme name is set, the theme is present and has theme
        /// data, and neither luminance setting is set. Tint and shade are stored on the MAX_TINT
        /// scale and divided back here before use.
        /// </summary>
        [LineNumberTable(new byte[] { 72, 127, 4, 142, 141, 127, 4, 127, 4, 138, 104, 98 })]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override RgbColor getRgbColor(Theme theme, RgbColor background)
        {
            RgbColor rgb;
            if (lumosityMod != null || lumosityOffset != null || theme == null || !theme.hasTheme() || themeColor == null)
            {
                rgb = base.getRgbColor(theme, background);
            }
            else
            {
                RgbColor themesRgb = theme.getThemeColor(themeColor);
                double tint = (double)((themeTint == null ? 0 : themeTint.intValue()) / MAX_TINT);
                double shade = (double)((themeShade == null ? 0 : themeShade.intValue()) / MAX_TINT);
                rgb = calculateLinearRgbColor(themesRgb, tint, shade);
            }

            // An alpha set on this object is attached after either path; null keeps the resolved
            // colour as it is.
            if (alpha == null)
            {
                return rgb;
            }

            return new RgbColor(rgb, alpha.intValue());
        }

        /// <summary>
        /// The top byte holds 255 minus alpha, not alpha: Color(255, 0, 0, 255) gives 0x00FF0000
        /// and Color(0, 0, 0, 0) gives 0xFF000000, a negative int. Shift binds looser than
        /// subtraction, so the first line computes (255 - alpha) &lt;&lt; 24.
        /// </summary>
        [LineNumberTable(new byte[] { 160, 128, 112, 108, 107, 105 })]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static int argbColorToInt(java.awt.Color c)
        {
            int rgb = 255 - c.getAlpha() << 24;
            rgb += c.getRed() << 16;
            rgb += c.getGreen() << 8;
            rgb += c.getBlue();
            return rgb;
        }

        /// <summary>
        /// The sRGB decoding curve with input clamped to 0..1: values up to 0.04045 use the
        /// straight segment, the rest the 2.4 power, so 0.5 becomes about 0.214.
        /// </summary>
        [LineNumberTable(new byte[] { 160, 84, 109, 102, 113, 113, 109, 159, 12 })]
        [MethodImpl(MethodImplOptions.NoInlining)]
        private double rgbToLinearRgb(double v)
        {
        #pragma warning disable 162
            if (v < 0.0)
            {
                v = 0.0;
            }
            else if (v <= 0.04045)
            {
                v = v / 12.92;
            }
            else if (v <= 1.0)
            {
                v = global::java.lang.Math.pow((v + 0.055) / 1.055, 2.4);
            }
            else
            {
                v = 1.0;
            }

            return v;
        #pragma warning restore 162
        }

        /// <summary>
        /// Positive tint moves the channel toward 1 as 1 - tint*(1 - c): tint 0.25 turns 0.2 into
        /// 0.8. Zero or negative tint scales toward 0: tint -0.25 turns 0.8 into 0.6, and tint 0
        /// leaves it unchanged.
        /// </summary>
        private double calcTint(double tint, double c)
        {
        #pragma warning disable 162
            if ((double)tint > 0.0)
            {
                return (double)(c * tint + (1.0 - tint));
            }
            else
            {
                return (double)(c * (1.0 + tint));
            }
        #pragma warning restore 162
        }

        /// <summary>
        /// Multiplies the channel by shade and clamps to 0..1: shade 0.6 turns 0.5 into 0.3.
        /// </summary>
        private double calcShade(double shade, double c)
        {
        #pragma warning disable 162
            if ((double)(c * shade) < 0.0)
            {
                return 0.0;
            }
            else if ((double)(c * shade) > 1.0)
            {
                return 1.0;
            }
            else
            {
                return (double)(c * shade);
            }
        #pragma warning restore 162
        }

        /// <summary>
        /// Inverse of rgbToLinearRgb; the exponent 0.41666... is 1/2.4, so 0.214 returns to about
        /// 0.5. Values at or above 1 give exactly 1.
        /// </summary>
        [LineNumberTable(new byte[] { 160, 95, 105, 102, 109, 109, 105, 159, 6 })]
        [MethodImpl(MethodImplOptions.NoInlining)]
        private double linearRgbToRgb(double c)
        {
        #pragma warning disable 162
            if ((double)c < 0.0)
            {
                return 0.0;
            }
            else if ((double)c <= 0.0031308)
            {
                return (double)(c * 12.92);
            }
            else if ((double)c < 1.0)
            {
                return 1.055 * global::java.lang.Math.pow((double)c, 0.4166666666666667) - 0.055;
            }
            else
            {
                return 1.0;
            }
        #pragma warning restore 162
        }

        /// <summary>
        /// The transformation must exist, since getArgbInt calls isSet on it.
        /// </summary>
        [LineNumberTable(new byte[] { 159, 175, 104, 107 })]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public DrawingColorProperty() : base()
        {
            this.transformation = new ColorTransformation();
        }

        /// <summary>
        /// Shade and tint arrive on a scale where 100000 maps to MAX_TINT, so 50000 stores half of
        /// MAX_TINT after rounding. Tint is text parsed with Long.parseLong, which throws
        /// NumberFormatException on non-numeric text; null or empty text leaves tint unset.
        /// </summary>
        [LineNumberTable(new byte[] { 2, 104, 103, 103, 135, 100, 126, 146, 141, 126, 146, 107 })]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public DrawingColorProperty(java.lang.Integer lumosityMod, java.lang.Integer lumosityOffset, java.lang.Integer satMod, java.lang.Integer shade, string tint) : base()
        {
            this.lumosityMod = lumosityMod;
            this.lumosityOffset = lumosityOffset;
            this.satMod = satMod;
            if (shade != null)
            {
                double f = shade.intValue() * MAX_TINT / 100000.0;
                this.themeShade = java.lang.Integer.valueOf((int)java.lang.Math.round(f));
            }

            if (tint != null && tint.Length != 0)
            {
                double f = java.lang.Long.parseLong(tint) * MAX_TINT / 100000;
                this.themeTint = java.lang.Integer.valueOf((int)java.lang.Math.round(f));
            }

            this.transformation = new ColorTransformation();
        }

        /// <summary>
        /// Like every dup method, leaves this object unchanged and returns a copy with one setting
        /// replaced.
        /// </summary>
        [LineNumberTable(new byte[] { 20, 103, 103 })]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual DrawingColorProperty dupSetTransformation(ColorTransformation setTransformation)
        {
            DrawingColorProperty clr = new DrawingColorProperty(this);
            clr.transformation = setTransformation;
            return clr;
        }

        /// <summary>
        /// Only the name changes; tint, shade and luminance settings carry over to the copy.
        /// </summary>
        [LineNumberTable(new byte[] { 27, 103, 103 })]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual DrawingColorProperty dupThemeColor(string themeColor)
        {
            DrawingColorProperty clr = new DrawingColorProperty(this);
            clr.themeColor = themeColor;
            return clr;
        }

        /// <summary>
        /// Theme settings are cleared first, so the copy is a plain RGB colour, while alpha and
        /// luminance settings carry over.
        /// </summary>
        [LineNumberTable(new byte[] { 37, 103, 102, 108 })]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual DrawingColorProperty dupRgb(string color)
        {
            DrawingColorProperty clr = new DrawingColorProperty(this);
            clr.rgbPropOnly();
            clr.rgbProp = new RgbProperty(color);
            return clr;
        }

        [LineNumberTable(new byte[] { 48, 103, 102, 108 })]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual DrawingColorProperty dupRgb(java.awt.Color color)
        {
            DrawingColorProperty clr = new DrawingColorProperty(this);
            clr.rgbPropOnly();
            clr.rgbProp = new RgbProperty(color);
            return clr;
        }

        /// <summary>
        /// Applies the luminance modifier before the offset, each only when set; the getters would
        /// fail on a null value, so the null checks must stay ahead of them.
        /// </summary>
        [LineNumberTable(new byte[] { 87, 103, 104, 140, 104, 140 })]
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected internal override net.obteren.document.HSLColor calculateThemeHslColor(net.obteren.document.RgbColor clr)
        {
            global::net.obteren.document.HSLColor myHsl = new global::net.obteren.document.HSLColor(clr);
            if (lumosityMod != null)
            {
                myHsl.applyLumMod(getLumosityMod());
            }

            if (lumosityOffset != null)
            {
                myHsl.applyLumOff(getLumosityOffset());
            }

            return myHsl;
        }

        /// <summary>
        /// Tint, shade or a luminance modifier count as a theme modification; a luminance offset
        /// alone or satMod does not.
        /// </summary>
        protected internal override bool isThemeModSet()
        {
            if (themeTint == null && themeShade == null && lumosityMod == null)
            {
                return false;
            }

            return true;
        }

        [LineNumberTable(238)]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual int getSatMod()
        {
            return satMod.intValue();
        }

        /// <summary>
        /// Keeps only the low 24 bits, so the inverted-alpha byte from argbColorToInt is dropped
        /// and the decoded colour is opaque: 0xFF00FF00 becomes #00FF00.
        /// </summary>
        [LineNumberTable(new byte[] { 160, 141, 127, 1 })]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static global::java.awt.Color rgbIntToColor(int rgbColor)
        {
            string rgbStr = java.lang.String.format("#%06X", new object[] { java.lang.Integer.valueOf(16777215 & rgbColor) });
            return java.awt.Color.decode(rgbStr);
        }

        /// <summary>
        /// A luminance modifier on the copy sends its getRgbColor down the base-class path;
        /// dupSetLumosityOffset has the same effect.
        /// </summary>
        [LineNumberTable(new byte[] { 160, 159, 103, 108 })]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual global::net.obteren.chart.DrawingColorProperty dupSetLumosityMod(int lumosity)
        {
            global::net.obteren.chart.DrawingColorProperty clr = new global::net.obteren.chart.DrawingColorProperty(this);
            clr.lumosityMod = global::java.lang.Integer.valueOf(lumosity);
            return clr;
        }

        [LineNumberTable(new byte[] { 160, 165, 103, 108 })]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual global::net.obteren.chart.DrawingColorProperty dupSetSatMod(int satMod)
        {
            global::net.obteren.chart.DrawingColorProperty clr = new global::net.obteren.chart.DrawingColorProperty(this);
            clr.satMod = global::java.lang.Integer.valueOf(satMod);
            return clr;
        }

        [LineNumberTable(new byte[] { 160, 171, 103, 108 })]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual global::net.obteren.chart.DrawingColorProperty dupSetLumosityOffset(int lumosityOffset)
        {
            global::net.obteren.chart.DrawingColorProperty clr = new global::net.obteren.chart.DrawingColorProperty(this);
            clr.lumosityOffset = global::java.lang.Integer.valueOf(lumosityOffset);
            return clr;
        }

        /// <summary>
        /// The alpha is applied at the end of getRgbColor, after either path.
        /// </summary>
        [LineNumberTable(new byte[] { 160, 183, 103, 108 })]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual global::net.obteren.chart.DrawingColorProperty dupSetAlpha(int alpha)
        {
            global::net.obteren.chart.DrawingColorProperty clr = new global::net.obteren.chart.DrawingColorProperty(this);
            clr.alpha = global::java.lang.Integer.valueOf(alpha);
            return clr;
        }

        /// <summary>
        /// Null or empty text returns an unchanged copy rather than clearing the tint; otherwise
        /// parsing and scaling follow the five-argument constructor.
        /// </summary>
        [LineNumberTable(new byte[]
        {
            160, 193, 103, 107, 130, 125,
            114
        })]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual global::net.obteren.chart.DrawingColorProperty dupSetDrawingMLThemeTint(string tint)
        {
            global::net.obteren.chart.DrawingColorProperty clr = new global::net.obteren.chart.DrawingColorProperty(this);
            if (tint == null || tint.Length == 0)
            {
                return clr;
            }

            double f = java.lang.Long.parseLong(tint) * MAX_TINT / 100000;
            clr.themeTint = global::java.lang.Integer.valueOf((int)global::java.lang.Math.round(f));
            return clr;
        }

        /// <summary>
        /// Same 100000-to-MAX_TINT scaling as the constructor, from an int.
        /// </summary>
        [LineNumberTable(new byte[] { 160, 203, 103, 120, 114 })]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual global::net.obteren.chart.DrawingColorProperty dupSetDrawingMLThemeShade(int shade)
        {
            global::net.obteren.chart.DrawingColorProperty clr = new global::net.obteren.chart.DrawingColorProperty(this);
            double f = shade * MAX_TINT / 100000;
            clr.themeShade = global::java.lang.Integer.valueOf((int)global::java.lang.Math.round(f));
            return clr;
        }

        /// <summary>
        /// Unlike dupSetDrawingMLThemeShade, this changes the object in place, so every holder of
        /// the reference sees the new shade.
        /// </summary>
        [LineNumberTable(new byte[] { 160, 211, 120, 114 })]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual void setShade(int shade)
        {
            double f = shade * MAX_TINT / 100000;
            this.themeShade = global::java.lang.Integer.valueOf((int)global::java.lang.Math.round(f));
        }

        /// <summary>
        /// In-place counterpart of dupSetAlpha.
        /// </summary>
        [LineNumberTable(new byte[] { 160, 221, 108 })]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual void setAlpha(int alpha)
        {
            this.alpha = java.lang.Integer.valueOf(alpha);
        }

        /// <summary>
        /// Computes the packed value once, so TRANSPARENT returns a stored field.
        /// </summary>
        [LineNumberTable(24)]
        static DrawingColorProperty()
        {
            transparentArgb = argbColorToInt(new java.awt.Color(0, 0, 0, 0));
        }

        /// <summary>
        /// Set only by the static constructor; internal, so code in the same assembly reads it
        /// without the property.
        /// </summary>
        internal static int transparentArgb;

        /// <summary>
        /// Class-init hook the colour classes of the drawing model call from their static
        /// constructors, so that this class's static state (the transparent colour) is set first.
        /// </summary>
        public static void __clinit()
        {
        }

        /// <summary>
        /// The colour of what is not shown (an axis without labels, hidden labels): it draws
        /// nothing, as the fully transparent chart colour.
        /// </summary>
        public const int COLOR_NOVALUE = unchecked((int)0xFF000000);

        /// <summary>
        /// Deserialization constructor for the Serializable attribute; it passes everything to the
        /// base and sets none of this class's fields.
        /// </summary>
        [global::IKVM.Attributes.HideFromJava]
        protected DrawingColorProperty(global::System.Runtime.Serialization.SerializationInfo arg0, global::System.Runtime.Serialization.StreamingContext arg1) : base(arg0, arg1)
        {
        }
    }
}
