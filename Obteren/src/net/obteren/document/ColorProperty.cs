using System;
using ikvm.@internal;
using IKVM.Attributes;
using IKVM.Runtime;
using java.io;
using java.lang;
using Serialization = ikvm.@internal.Serialization;
using Double = java.lang.Double;
using Long = java.lang.Long;
using Math = java.lang.Math;
using String = java.lang.String;
using StringBuilder = java.lang.StringBuilder;
namespace net.obteren.document{ 
	
	/// <summary>
	/// Holds one color three ways: a plain RGB value, an entry in an indexed palette (index &gt;=
	/// 0), or a theme color name with an optional tint and shade. A negative index means "not
	/// indexed". Equality and hashing cover all six fields, so two colors that render the same can
	/// still be unequal.
	/// </summary>
	[Implements(new string[]{"java.io.Serializable"})]
	[System.Serializable]
	public class ColorProperty:java.lang.Object, java.io.Serializable.__Interface, System.Runtime.Serialization.ISerializable
	{
		/// <summary>Class initialisation (the static-init hook callers trigger).</summary>
		public static void __clinit()
		{
		}

		
		/// <summary> White color. </summary>
		public static net.obteren.document.ColorProperty WHITE;
		
		/// <summary> Black color. </summary>
		public static net.obteren.document.ColorProperty BLACK;
		
		/// <summary> Automatic color. </summary>
		public static net.obteren.document.ColorProperty AUTO;
		[LineNumberTable(new byte[]{159, 164, 175, 175})]
		static ColorProperty()
		{
			WHITE = new net.obteren.document.ColorProperty(net.obteren.document.RgbProperty.WHITE);
			BLACK = new net.obteren.document.ColorProperty(net.obteren.document.RgbProperty.BLACK);
			AUTO = new net.obteren.document.ColorProperty(net.obteren.document.RgbProperty.AUTO);
		}
		/// <summary> Maximum tint value. Theme tint and shade values are stored as a ratio of this value.
		/// </summary>
		protected internal const double MAX_TINT = 2.55E7;
		
		/// <summary> Get color from theme, tinted and shaded within theme.
		/// 
		/// </summary>
		[LineNumberTable(new byte[]{160, 116, 115, 104, 98, 175, 109, 104, 104, 135})]
		public virtual net.obteren.document.RgbColor getRgbColor(net.obteren.document.Theme theme, net.obteren.document.RgbColor background)
		{
			// Theme resolution needs all three of a theme, a theme that reports content, and a
			// theme color name. If any is missing, the stored RGB is used instead, and with no RGB
			// the result is null.
			if (theme == null || !theme.hasTheme() || this.themeColor == null)
			{
				if (this.rgbProp == null)
					return null;
				// The background is passed through, presumably so that automatic or transparent
				// values can resolve against it.
				return this.rgbProp.getRgbColor(background);
			}
			
			net.obteren.document.RgbColor color = theme.getThemeColor(this.themeColor);
			// Tint is applied before shade when both are set, so a color that carries both gets
			// both adjustments in that order.
			if (this.isThemeModSet())
			{
				net.obteren.document.HSLColor hslClr = this.calculateThemeHslColor(color);
				color = hslClr.getRGBColor();
			}
			return color;
		}
		
		/// <summary>Creates a new instance of ColorProperty </summary>
		[LineNumberTable(new byte[]{108, 104, 110, 103})]
		public ColorProperty(int red, int green, int blue)
		{
			this.rgbProp = new net.obteren.document.RgbProperty(red, green, blue);
			this.index = - 1;
		}
		
		/// <summary> Get RGB properties. </summary>
		public virtual net.obteren.document.RgbProperty getRgbProperty()
		{
			return this.rgbProp;
		}
		
		[LineNumberTable(new byte[]
																				  	{113, 104, 103, 103, 103, 104, 104})]
        private ColorProperty(net.obteren.document.RgbProperty rgbProp, string themeColor, java.lang.Integer themeTint, java.lang.Integer themeShade, int index)
		{
			this.rgbProp = rgbProp;
			this.themeColor = themeColor;
			this.themeTint = themeTint;
			this.themeShade = themeShade;
			this.index = index;
		}

        protected internal virtual bool isThemeModSet()
        {
            // A zero tint still counts as set, because only null means absent.
            return (this.themeTint != null || this.themeShade != null ? 1 : 0) != 0;
        }

        [LineNumberTable(new byte[]
																					  	{161, 8, 103, 104, 124, 104, 124})]
        protected internal virtual net.obteren.document.HSLColor calculateThemeHslColor(net.obteren.document.RgbColor clr)
        {
            net.obteren.document.HSLColor clrHsl = new net.obteren.document.HSLColor(clr);
            if (this.themeTint != null)
            {
                // Dividing by MAX_TINT turns the stored integer into a fraction. For example,
                // 12,750,000 / 25,500,000 gives 0.5.
                clrHsl.tint(this.themeTint.intValue() / MAX_TINT);
            }

            if (this.themeShade != null)
            {
                clrHsl.shade(this.themeShade.intValue() / MAX_TINT);
            }

            return clrHsl;
        }

        [LineNumberTable(new byte[]{160, 196, 108, 105, 108})]
		private static string toHexString(int val)
		{
			// Pads to at least two hex digits, so 10 becomes "0A". Values above 255 keep all their
			// digits and are not clipped.
			StringBuilder idxClrHex = new StringBuilder(Integer.toHexString(val));
			while (idxClrHex.length() < 2)
				idxClrHex.insert(0, '0');
			return String.instancehelper_toUpperCase(idxClrHex.toString());
		}

        [LineNumberTable(new byte[]{85, 104, 103, 103, 99, 113})]
		public ColorProperty(net.obteren.document.RgbProperty rgb)
		{
			this.rgbProp = rgb;
			this.index = - 1;
			// Alpha is only captured when an RGB value is given. A null RGB leaves alpha null, and
			// this affects equality.
			if (rgb != null)
				this.alpha = Integer.valueOf(rgb.getAlpha());
		}
		
		[LineNumberTable(new byte[]{18, 104, 103})]
		protected internal ColorProperty()
		{
			this.index = - 1;
		}
		
		/// <param name="color">indexed color object.
		/// </param>
		/// <param name="index">indexed color at this index.
		/// </param>
		[LineNumberTable(new byte[]{22, 104, 108, 103})]
		public ColorProperty(net.obteren.document.RgbColor color, int index)
		{
			// This constructor and the string-based ones leave alpha null, so they never compare
			// equal to the same color built from an RgbProperty or RgbColor that carries alpha.
			this.rgbProp = new net.obteren.document.RgbProperty(color);
			this.index = index;
		}
		
		/// <param name="rgbVal">string indicating Color in hex argb or rgb. 
		/// </param>
		[LineNumberTable(new byte[]
				  																			{31, 104, 103, 108})]
		public ColorProperty(string rgbVal)
		{
			this.index = - 1;
			this.rgbProp = new net.obteren.document.RgbProperty(rgbVal);
		}
		
		/// <param name="rgbProp">Origin color</param>
		/// <param name="themeColor">one of 12 preset colors
		/// </param>
		/// <param name="themeTint">tint as a ratio of MAX_TINT
		/// </param>
		/// <param name="themeShade">shade as a ratio of MAX_TINT
		/// </param>
		[LineNumberTable(new byte[]{43, 104, 135, 103, 103, 103, 104})]
		public ColorProperty(net.obteren.document.RgbProperty rgbProp, string themeColor, java.lang.Integer themeTint, java.lang.Integer themeShade)
		{
			this.index = - 1;
			this.rgbProp = rgbProp;
			this.themeColor = themeColor;
			this.themeTint = themeTint;
			this.themeShade = themeShade;
		}
		
		/// <param name="rgbVal">origin color
		/// </param>
		/// <param name="themeColor"> preset color
		/// </param>
		/// <param name="themeTint"> tint as a ratio of MAX_TINT
		/// </param>
		/// <param name="themeShade"> shade as a ratio of MAX_TINT
		/// </param>
		[LineNumberTable(new byte[]
																						{
																							59, 104, 135, 114, 103, 103, 104
																						})]
        public ColorProperty(string rgbVal, string themeColor, java.lang.Integer themeTint, java.lang.Integer themeShade)
        {
            this.index = -1;
            this.rgbProp = rgbVal != null ? new net.obteren.document.RgbProperty(rgbVal) : null;
            this.themeColor = themeColor;
            this.themeTint = themeTint;
            this.themeShade = themeShade;
        }

        [LineNumberTable(new byte[]
																						  	{
																						  		72, 104, 108, 108, 108, 108, 108, 108
																						  	})]
		public ColorProperty(net.obteren.document.ColorProperty src)
		{
			this.rgbProp = src.rgbProp;
			this.themeColor = src.themeColor;
			this.themeTint = src.themeTint;
			this.themeShade = src.themeShade;
			this.alpha = src.alpha;
			this.index = src.index;
		}
		
		/// <param name="rgb">rgb
		/// </param>
		[LineNumberTable(new byte[]
																						{
																							96, 104, 108, 103, 113
																						})]
		public ColorProperty(net.obteren.document.RgbColor rgb)
		{
			this.rgbProp = new net.obteren.document.RgbProperty(rgb);
			this.index = - 1;
			this.alpha = Integer.valueOf(rgb.getAlpha());
		}
		
		/// <summary> Same as this color, but with attributes overwritten (if no null) from parameters.
		/// 
		/// </summary>
		/// <param name="rgbProp">new color; null to leave unchanged.
		/// </param>
		/// <param name="themeColor">one of 12 preset colors; null to leave unchanged.
		/// </param>
		/// <param name="themeTint">tint as a ratio of MAX_TINT; null to leave unchanged.
		/// </param>
		/// <param name="themeShade">shade as a ratio of MAX_TINT; null to leave unchanged.
		/// </param>
		[LineNumberTable(180)]
		public virtual net.obteren.document.ColorProperty dupWithOverrides(net.obteren.document.RgbProperty rgbProp, string themeColor, java.lang.Integer themeTint, java.lang.Integer themeShade)
		{
			// Index is always copied from this color in this overload. Null arguments keep the
			// current values, so a field that is already set can't be cleared to null through this
			// method.
			return new net.obteren.document.ColorProperty(rgbProp == null?this.rgbProp:rgbProp, themeColor == null?this.themeColor:themeColor, themeTint == null?this.themeTint:themeTint, themeShade == null?this.themeShade:themeShade, this.index);
		}
		
		/// <summary> Same as this color, but with attributes overwritten (if no null) from parameters.
		/// 
		/// </summary>
		/// <param name="rgbProp">new color; null to leave unchanged.
		/// </param>
		/// <param name="themeColor">one of 12 preset colors; null to leave unchanged.
		/// </param>
		/// <param name="themeTint">tint as a ratio of MAX_TINT; null to leave unchanged.
		/// </param>
		/// <param name="themeShade">shade as a ratio of MAX_TINT; null to leave unchanged.
		/// </param>
		/// <param name="index">indexed color at this index; null to leave unchanged.
		/// </param>
		[LineNumberTable(new byte[]{160, 84, 255, 25, 69, 244, 59})]
		public virtual net.obteren.document.ColorProperty dupWithOverrides(net.obteren.document.RgbProperty rgbProp, string themeColor, java.lang.Integer themeTint, java.lang.Integer themeShade, java.lang.Integer index)
		{
			return new net.obteren.document.ColorProperty(rgbProp == null?this.rgbProp:rgbProp, themeColor == null?this.themeColor:themeColor, themeTint == null?this.themeTint:themeTint, themeShade == null?this.themeShade:themeShade, index == null?this.index:index.intValue());
		}
		
		/// <summary> Return true if this color is set (false if it is a place holder).
		/// </summary>
		/// <returns> true or false
		/// </returns>
		public virtual bool hasValue()
		{
			// A color with no RGB, no theme name and a negative index is a placeholder. Tint and
			// shade alone do not make it count as set.
			return (this.rgbProp == null && this.themeColor == null && this.index < 0? 0: 1) != 0;
		}
		
		/// <summary> Get tint value in range 0 - 255, as used in Docx.
		/// 
		/// </summary>
		/// <returns>HexString computed tintvalue
		/// </returns>
		[LineNumberTable(new byte[]{160, 139, 127, 3})]
		public virtual string getDocxThemeTint()
		{
			// Scales to 0-255 for Docx. For example, 12,750,000 * 255 / 25,500,000 = 127.5, which
			// rounds to 128 and is written as "80". This throws if themeTint is null.
			double value = this.themeTint.intValue() * 255d / MAX_TINT;
			return toHexString((int) Math.round(value));
		}
		
		/// <summary> Get tint value as I.NN, as used in Xlsx.
		/// 
		/// </summary>
		/// <returns>tint or shade value, depending on what value was used to create this color object
		/// </returns>
		[LineNumberTable(new byte[]{160, 148, 104, 120, 137, 126})]
		public virtual string getXlsxThemeTint()
		{
			if (this.themeTint != null)
			{
				//NOTE: tint values range from -1.0 to 1.0 and are represented as -1.0 to 1.0 (within the xml) as of v. 1.4.2
				double tint = this.themeTint.intValue() / MAX_TINT;
				// A positive Xlsx value is a tint fraction, so 12,750,000 gives "0.5".
				return Double.toString(tint);
			}
			
			// Without a tint, the shade is mapped into the negative range: fraction - 1. A shade
			// of 19,125,000 (0.75) gives "-0.25". This throws if both tint and shade are null.
			double shade = this.themeShade.intValue() / MAX_TINT - 1.0;
			return Double.toString((double) shade);
		}
		
		/// <summary> Get tint value in range 0 - 100,000 as used in DrawingML.
		/// </summary>
		/// <returns>computed tint value
		/// </returns>
		[LineNumberTable(new byte[]{160, 157, 127, 3})]
		public virtual int getDrawingMLThemeTint()
		{
			// DrawingML uses 0-100,000. For example, 12,750,000 gives 50000. This throws if
			// themeTint is null.
			double value = this.themeTint.intValue() * 100000d / MAX_TINT;
			return (int) Math.round(value);
		}
		
		/// <summary> Get tint value as a fraction of the maximum tint.
		/// </summary>
		/// <returns>computed tint value
		/// 
		/// </returns>
		[LineNumberTable(276)]
		public virtual double getDrawingMLThemeTintPct()
		{
			return this.themeTint.intValue() / MAX_TINT;
		}
		
		/// <summary> Get shade value in range 0 - 100,000 as used in DrawingML.
		/// </summary>
		/// <returns>shadevalue computed int
		/// </returns>
		[LineNumberTable(new byte[]{160, 166, 127, 3})]
		public virtual int getDrawingMLThemeShade()
		{
			double value = this.themeShade.intValue() * 100000d / MAX_TINT;
			return (int) Math.round(value);
		}
		
		/// <summary> Get shade value in range 0 - 255, as used in Docx.
		/// 
		/// </summary>
		/// <returns>HexString computed shadevalue
		/// </returns>
		[LineNumberTable(new byte[]{160, 175, 127, 3})]
		public virtual string getDocxThemeShade()
		{
			double value = this.themeShade.intValue() * 255d / MAX_TINT;
			return toHexString((int) Math.round(value));
		}
		
		public virtual bool isIndexed()
		{
			return this.index >= 0;
		}

        public virtual int getIndex()
        {
            return this.index;
        }

        [LineNumberTable(new byte[]{160, 208, 107, 98, 127, 0})]
		public static java.lang.Integer convertDocxThemeTint(string tint)
		{
			if (tint == null || String.instancehelper_length(tint) == 0)
				return null;
			// Parses the value as hex and scales it from 255 up to MAX_TINT. "80" (128) becomes
			// 12,800,000. A non-hex string throws NumberFormatException.
			double adjust = Integer.parseInt(tint, 16) * MAX_TINT / 255.0f;
			return Integer.valueOf((int) Math.round(adjust));
		}
		
		[LineNumberTable(new byte[]{160, 220, 107, 98, 127, 0})]
		public static java.lang.Integer convertDocxThemeShade(string shade)
		{
			if (shade == null || String.instancehelper_length(shade) == 0)
				return null;
			double adjust = Integer.parseInt(shade, 16) * MAX_TINT / 255.0f;
			return Integer.valueOf((int) Math.round(adjust));
		}
		
		[LineNumberTable(new byte[]{160, 231, 107, 130, 125})]
		public static java.lang.Integer convertDrawingMLThemeTint(string tint)
		{
			if (tint == null || String.instancehelper_length(tint) == 0)
				return null;
			// This is the inverse of getDrawingMLThemeTint: 50000 becomes 12,750,000. The input
			// must be a decimal integer or NumberFormatException is thrown.
			double adjust = Long.parseLong(tint) * MAX_TINT / 100000.0d;
			return Integer.valueOf((int) Math.round(adjust));
		}
		
		/// <summary> Turn an xlsx theme tint/shade value rated I.NN into a tint or shade value: [I, null] for values >= 0 and [null, I]
		/// for values less than zero.
		/// </summary>
		/// <param name="tint">-1.0 to +1.0
		/// </param>
		/// <returns> {tintvalue or null, shadevalue or null}
		/// </returns>
		[LineNumberTable(new byte[]{160, 244, 107, 111, 104, 104, 114, 148, 120})]
		public static java.lang.Integer[] convertXlsxThemeTintShade(string tint)
		{
			if (tint == null || String.instancehelper_length(tint) == 0)
				return new java.lang.Integer[]{null, null};
			
			//NOTE: tint values range from -1.0 to 1.0 and are represented as -1.0 to 1.0 (within the xml) as of v. 1.4.2
			double tintValue = Double.parseDouble(tint);
			// Zero and positive values become a tint. Negative values become a shade of (value +
			// 1), so -0.25 is stored as 0.75 * MAX_TINT = 19,125,000. This mirrors
			// getXlsxThemeTint.
			if (tintValue >= 0)
			{
				int val = (int) Math.round(tintValue * MAX_TINT);
				return new java.lang.Integer[]{Integer.valueOf(val), null};
			}
			else
			{
				int val = (int) Math.round((tintValue + 1.0) * MAX_TINT);
				return new java.lang.Integer[]{null, Integer.valueOf(val)};
			}
		}
		
		[LineNumberTable(new byte[]{161, 1, 107, 98, 125})]
		public static java.lang.Integer convertDrawingMLThemeShade(string shade)
		{
			if (shade == null || String.instancehelper_length(shade) == 0)
				return null;
			double adjust = Long.parseLong(shade) * MAX_TINT / 100000.0d;
			return Integer.valueOf((int) Math.round(adjust));
		}
		
		/// <summary> This is the index color as used in XLS.
		/// 
		/// </summary>
		protected internal int index;
		
		/// <summary> Color is from specified RGB. Might be null if it is a place holder (e.g. for font colors) or it is
		/// indexed.
		/// </summary>
		protected internal net.obteren.document.RgbProperty rgbProp;
		
		/// <summary> If the color was derived from the theme, this is the theme color being specified. Null if RGB or indexed.
		/// 
		/// </summary>
		protected internal string themeColor;
		
		/// <summary> If the color was derived from the theme, this is the (int) amount the color was tinted, else null. This is
		/// a ratio of MAX_TINT.
		/// </summary>
		protected internal java.lang.Integer themeTint;
		
		/// <summary> If the color was derived from the theme, this is the (int) amount the color was shaded, else null. This is
		/// a ratio of MAX_TINT.
		/// </summary>
		protected internal java.lang.Integer themeShade;
		
		protected internal java.lang.Integer alpha;

        public virtual string getThemeColor()
        {
            return this.themeColor;
        }

        public virtual void setThemeColor(string newTheme)
        {
            this.themeColor = newTheme;
        }

        public virtual Integer getThemeTint()
        {
            return this.themeTint;
        }

        public virtual Integer getThemeShade()
        {
            return this.themeShade;
        }

		[LineNumberTable(new byte[]{161, 18, 102, 147, 135, 112, 127, 8, 127, 8, 127, 8, 127, 8, 159, 8})]
		public override bool equals(object o)
		{
			if (this == o)
				return true;
			if (o == null || this.GetType() != o.GetType())
				return false;
			
			net.obteren.document.ColorProperty that = (net.obteren.document.ColorProperty) o;
			
			// Index is compared first because it is the cheapest check. Alpha is part of equality
			// even though getRgbColor never reads it.
			if (this.index != that.index)
				return false;
			if (this.rgbProp != null?!this.rgbProp.equals(that.rgbProp):that.rgbProp != null)
				return false;
			if (this.themeColor != null?!this.themeColor.Equals(that.themeColor):that.themeColor != null)
				return false;
			if (this.themeTint != null?!this.themeTint.Equals(that.themeTint):that.themeTint != null)
				return false;
			if (this.themeShade != null?!this.themeShade.Equals(that.themeShade):that.themeShade != null)
				return false;
			if (this.alpha != null?!this.alpha.Equals(that.alpha):that.alpha != null)
				return false;
			
			return true;
		}
		[LineNumberTable(new byte[]{161, 35, 119, 124, 124, 124, 124, 108})]
		public override int hashCode()
		{
			int result = this.rgbProp != null?this.rgbProp.hashCode():0;
			result = 31 * result + (this.alpha != null?this.alpha.hashCode():0);
			result = 31 * result + (this.themeColor != null?String.instancehelper_hashCode(this.themeColor):0);
			result = 31 * result + (this.themeTint != null?this.themeTint.hashCode():0);
			result = 31 * result + (this.themeShade != null?this.themeShade.hashCode():0);
			// This uses the same fields as equals, keeping hashCode consistent with it.
			result = 31 * result + this.index;
			return result;
		}
		
		[LineNumberTable(new byte[]{161, 45, 104, 98, 122, 110})]
		public override string toString()
		{
			// Returns null, not an empty string, for indexed or theme-only colors with no RGB.
			if (this.rgbProp == null)
				return null;
			// Auto and hidden values are returned as they are. Only real RGB values get the "0x"
			// prefix.
			if (this.rgbProp.isAuto() || this.rgbProp.isHidden())
				return this.rgbProp.getValue();
			else
				return (new StringBuilder().append("0x").append(this.rgbProp.getValue()).toString());
		}

        [System.Security.SecurityCritical, HideFromJava]
        protected virtual void GetObjectData(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
        {
            Serialization.writeObject(this, info);
        }
        void System.Runtime.Serialization.ISerializable.GetObjectData(System.Runtime.Serialization.SerializationInfo p0, System.Runtime.Serialization.StreamingContext p1)
        {
            GetObjectData(p0, p1);
        }
        [HideFromJava]
        protected ColorProperty(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
        {
            Serialization.readObject(this, info);
        }
    }
}
