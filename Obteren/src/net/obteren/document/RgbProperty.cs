namespace net.obteren.document
{
#pragma warning disable 108,162
	
	using System;
	
	/// <summary>  This representats an arbitrary RGB style.</summary>
	[Serializable]
	public sealed class RgbProperty : java.lang.Object
	{
		/// <summary>
		/// Color map that can be passed in place of INTERNAL_MAP to the constructors that take a
		/// ColorMap.
		/// </summary>
		public static readonly ColorMap HIGHLIGHT_MAP = new WordHighlightColorMap();
		private static readonly ColorMap INTERNAL_MAP = new RgbPropertyColorMap();
		
		/// <summary>
		/// Even for auto and hidden this holds a color (a copy of WHITE for auto, BLACK for
		/// hidden), so equals and hashCode can call it without a null check.
		/// </summary>
		private RgbColor rgbColor;
		private bool auto;
		private bool hidden;
		private ColorMap colorMapping;
		
		/// <summary> Get the value of this element as text.</summary>
		/// <returns> "auto", "hidden" or the value of the RGB color.
		/// </returns>
		public System.String getValue()
		{
			if (auto)
				return "auto";
			if (hidden)
				return "hidden";
			return rgbColor.getValue();
		}
		
		/// <summary>
		/// Uses INTERNAL_MAP for names. The given RgbColor is stored as is, not copied.
		/// </summary>
		public RgbProperty(RgbColor rgbColor)
		{
			colorMapping = INTERNAL_MAP;
			this.rgbColor = rgbColor;
			hidden = false;
			auto = false;
		}
		
		/// <summary> Creates a new instance of RgbProperty 
		/// -- equivalent to "new RgbProperty(color, RgbProperty.INTERNAL_MAP);". 
		/// </summary>
		/// <param name="color">The string value:
		/// "auto" = what word calls auto (based on background color), 
		/// "none" = invisible,                                       
		/// INTERNAL_MAP color names,                                       
		/// or hex (rrggbb).                                          
		/// </param>
		public RgbProperty(System.String color):this(color, INTERNAL_MAP)
		{
		}
		
		/// <returns> the alpha value (0 (transparent), 255 (opaque)). 
		/// </returns>
		public int getAlpha()
		{
			return rgbColor.getAlpha();
		}
		
		/// <summary> Creates a new instance of RgbProperty using the INTERNAL_MAP color names.
		/// </summary>
		/// <param name="red" >The red intensity between 0 and 255. 
		/// </param>
		/// <param name="green">The green intensity between 0 and 255. 
		/// </param>
		/// <param name="blue" >The blue intensity between 0 and 255. 
		/// </param>
		public RgbProperty(int red, int green, int blue):this(red, green, blue, INTERNAL_MAP)
		{
		}
		
		/// <summary> Get the java.awt.Color equivalent of this RgbProperty, taking into account
		/// what color the text appears on.  If isAuto() is called, the algorithm Word uses to determine that the state is:
		/// Create an HSL color by converting the RGB value of the background.
		/// If the HSL color's luminance is less than 0.6 - 0.35 * saturation (a dark background):
		///     The auto color is white (RGB value of 255,255,255).
		/// Otherwise:
		///     The auto color is black (RGB value of 0,0,0).
		/// <br>
		/// </summary>
		/// <param name="background">Will be non-null if differs from text; will be null (unknown color) or if same as text.
		/// </param>
		/// <returns> the java.awt.Color equivilent of this RGB value.
		/// </returns>
		public RgbColor getRgbColor(RgbColor background)
		{
			// A color that is not auto is returned as stored, whatever the background.
			if (!auto)
				return rgbColor;
			// With no known background, auto resolves to white.
			if (background == null)
				return RgbColor.WHITE;
			// calculate color of 'auto' word attribute
			HSLColor tmp = new HSLColor(background);
			// The threshold falls as saturation rises: at saturation 0 it is 0.6, at saturation 1
			// it is 0.25. A dark background (luminance at or below the threshold) gives white text;
			// a light one gives black.
			return (tmp.lum <= (0.6 - (tmp.sat * 0.35)))?RgbColor.WHITE:RgbColor.BLACK;
		}
		
		public override bool equals(System.Object o)
		{
			if (this == o)
				return true;
			if (o == null || this.GetType() != o.GetType())
				return false;
			
			RgbProperty prop = (RgbProperty) o;
			if (!rgbColor.equals(prop.rgbColor))
				return false;
			if (auto != prop.auto)
				return false;
			if (hidden != prop.hidden)
				return false;
			// The maps are compared by reference, so the same color under two map instances is not
			// equal.
			if (colorMapping != prop.colorMapping)
				return false;
			return true;
		}
		
		/// <summary> Java Object method. </summary>
		public override int hashCode()
		{
			// The flags are ORed into separate high bits, 16777216 being 1 << 24 and 33554432
			// being 1 << 25. The map's hash is ORed in as well, so equal properties always give
			// equal hashes.
			int hashValue = rgbColor.hashCode();
			hashValue = hashValue | (hidden?16777216:0);
			hashValue = hashValue | (auto?33554432:0);
			hashValue = hashValue | colorMapping.hashCode();
			return hashValue;
		}
		
		public bool isAuto()
		{
			return auto;
		}
		
		public bool isHidden()
		{
			return hidden;
		}
		
		/// <summary> Creates a new instance of RgbProperty. 
		/// </summary>
		/// <param name="color">A java.awt.Color value. 
		/// </param>
		public RgbProperty(java.awt.Color color)
		{
			colorMapping = INTERNAL_MAP;
			rgbColor = new RgbColor(color);
			hidden = false;
			auto = false;
		}
		
		/// <summary> Creates a new instance of RgbProperty with the default RgbColor. 
		/// </summary>
		public RgbProperty()
		{
			colorMapping = INTERNAL_MAP;
			rgbColor = new RgbColor();
			hidden = false;
			auto = false;
		}
		
		/// <summary> Creates a new instance of RgbProperty.
		/// </summary>
		/// <param name="red" >The red intensity between 0 and 255. 
		/// </param>
		/// <param name="green">The green intensity between 0 and 255. 
		/// </param>
		/// <param name="blue" >The blue intensity between 0 and 255. 
		/// </param>
		/// <param name="colorMapping">The map of color names to use.  
		/// </param>
		public RgbProperty(int red, int green, int blue, ColorMap colorMapping)
		{
			this.colorMapping = colorMapping;
			rgbColor = new RgbColor(red, green, blue);
			hidden = false;
			auto = false;
		}
		
		/// <summary> Creates a new instance of RgbProperty</summary>
		/// <param name="color">The string value:
		/// "auto" = what word calls auto (based on background color), 
		/// "none" = invisible,                                       
		/// INTERNAL_MAP color names,                                       
		/// or hex (rrggbb).                                          
		/// </param>
		public RgbProperty(System.String color, ColorMap colorMapping)
		{
			// A null color throws here, before any field but colorMapping is set.
			this.colorMapping = colorMapping;
			// Only exact, case-sensitive "auto", "hidden" or "none" are recognised. Any other
			// spelling falls through to the name and hex handling.
			if (color.Equals("auto"))
			{
				auto = true;
				hidden = false;
				rgbColor = new RgbColor(RgbColor.WHITE);
				return ;
			}
			// "hidden" and "none" give the same state. getValue reports it as "hidden", while
			// getTextColor reports it as "none".
			if (color.Equals("hidden") || color.Equals("none"))
			{
				hidden = true;
				auto = false;
				rgbColor = RgbColor.BLACK;
				return ;
			}
			auto = false;
			hidden = false;
			
			//replace & convert known colors to hex representation
			bool foundHash = (color.StartsWith("#"));
			// A leading '#' forces hex parsing, even when the rest also matches a color name.
			if (foundHash)
			{
				color = color.Substring(1);
			}
			// Anything from the first '[' on is dropped, so "red[1]" is looked up as "red".
			int sqPos = color.IndexOf('[');
			if (sqPos != - 1)
			{
				color = color.Substring(0, (sqPos) - (0));
			}
			// How a name matches (for example case and spaces) is decided by the map's contains.
			if (!foundHash && colorMapping.contains(color))
			{
				rgbColor = colorMapping.map(color);
			}
			else
			{
				// strip 0x values if it's hex
				if (color.StartsWith("0x"))
				{
					// Lets "0x12AB89" parse the same as "12AB89".
					color = color.Substring(2);
				}
				// Text that is not valid hex throws here. For "12AB89" the value is 1223561.
				long colorLong = java.lang.Long.parseLong(color, 16);
                System.Int32 colorInt = (System.Int32)colorLong;
				// Only the low 24 bits are kept, one byte per channel. 0x12AB89 gives red 18,
				// green 171, blue 137. Any higher digits are masked away.
				rgbColor = new RgbColor((colorInt >> 16) & 0xFF, (colorInt >> 8) & 0xFF, (colorInt) & 0xFF);
			}
		}
		
		/// <summary> Get the red value of the RGB for this element.
		/// For example, "12AB89" returns 18 decimal.  
		/// </summary>
		/// <param name="return">the red value.
		/// </param>
		public int getRed()
		{
			return rgbColor.getRed();
		}
		
		/// <summary> Get the green value of the RGB for this element.
		/// For example, "12AB89" returns 171 decimal.  
		/// </summary>
		/// <param name="return">the green value.
		/// </param>
		public int getGreen()
		{
			return rgbColor.getGreen();
		}
		
		/// <summary> Get the blue value of the RGB for this element.
		/// For example, "12AB89" returns 137 decimal.  
		/// </summary>
		/// <param name="return">the blue value.
		/// </param>
		public int getBlue()
		{
			return rgbColor.getBlue();
		}
		
		/// <summary> Get the integer value of this element based on red, then
		/// green, then blue.  For example, "12AB89" returns 1223561 decimal.  
		/// </summary>
		/// <returns> the intRgb value.
		/// </returns>
		public int getColor()
		{
			return rgbColor.getColor();
		}
		
		/// <summary> Creates a new, equivalent instance of RgbProperty.</summary>
		/// <param name="src">The instance to copy.
		/// </param>
		public RgbProperty(RgbProperty src)
		{
			colorMapping = src.colorMapping;
			// The RgbColor reference is shared with src, not copied.
			rgbColor = src.rgbColor;
			auto = src.auto;
			hidden = src.hidden;
		}
		
		/// <summary> Get the java.awt.Color equivalent of this RgbProperty. 
		/// <br>
		/// <br><b>NOTE:</b> if RgbProperty.isAuto() is set, no algorithm to determine the real color in use is used! 
		/// </summary>
		/// <returns> the java.awt.Color equivilent of this RGB value.
		/// </returns>
		public java.awt.Color getJavaColor()
		{
			// Auto and hidden are not resolved here: the stored color is converted as is. The
			// four-argument Color is used only when alpha is not 255.
			if (getAlpha() == 255)
				return new java.awt.Color(getRed(), getGreen(), getBlue());
			else
				return new java.awt.Color(getRed(), getGreen(), getBlue(), getAlpha());
		}
		
		public System.String getTextColor()
		{
			if (auto)
				return "auto";
			else if (hidden)
				return "none";
			else
			{
				// A null result means the map has no name for this color.
				System.String ret = colorMapping.map(rgbColor);
				if (ret != null)
					return ret;
				// Signals an unmapped color, then falls back to "none" so callers still get text.
				net.obteren.env.TRAP.trap();
				// programming error
				return "none";
			}
		}
		
		/// <summary>
		/// Returns if the color is none/hidden. </summary>
		/// <returns> if none. </returns>
		public bool isNone()
		{
			return hidden;
		}
		
		public override System.String toString()
		{
			if (rgbColor == null)
				return null;
			// The integer is written in hex without leading zeros, so blue (0,0,255) gives "0xff".
			return (new System.Text.StringBuilder("0x" + System.Convert.ToString(getColor(), 16))).ToString();
		}
		
		public static readonly RgbProperty BLACK = new RgbProperty(0, 0, 0);
		public static readonly RgbProperty WHITE = new RgbProperty(255, 255, 255);
		public static readonly RgbProperty AUTO = new RgbProperty("auto");
		public static readonly RgbProperty HIDDEN = new RgbProperty("hidden");
	}
	
	/// <summary>
	/// Built-in names for INTERNAL_MAP. The hyphenated and unhyphenated forms, and synonyms such as
	/// gray/darkgray or fuchsia/magenta, map to the same RGB values.
	/// </summary>
	[Serializable]
	internal class RgbPropertyColorMap:ColorMap
	{
		
		internal RgbPropertyColorMap()
		{
		}
		
		static RgbPropertyColorMap()
		{
			colors.put("black", new RgbColor(0, 0, 0));
			colors.put("blue", new RgbColor(0, 0, 255));
			colors.put("cyan", new RgbColor(0, 255, 255));
			colors.put("green", new RgbColor(0, 255, 0));
			colors.put("magenta", new RgbColor(255, 0, 255));
			colors.put("red", new RgbColor(255, 0, 0));
			colors.put("yellow", new RgbColor(255, 255, 0));
			colors.put("white", new RgbColor(255, 255, 255));
			colors.put("dark-blue", new RgbColor(0, 0, 128));
			colors.put("darkblue", new RgbColor(0, 0, 128));
			colors.put("dark-cyan", new RgbColor(0, 128, 128));
			colors.put("darkcyan", new RgbColor(0, 128, 128));
			colors.put("dark-green", new RgbColor(0, 128, 0));
			colors.put("darkgreen", new RgbColor(0, 128, 0));
			colors.put("dark-magenta", new RgbColor(128, 0, 128));
			colors.put("darkmagenta", new RgbColor(128, 0, 128));
			colors.put("dark-red", new RgbColor(128, 0, 0));
			colors.put("darkred", new RgbColor(128, 0, 0));
			colors.put("dark-yellow", new RgbColor(128, 128, 0));
			colors.put("darkyellow", new RgbColor(128, 128, 0));
			colors.put("dark-gray", new RgbColor(128, 128, 128));
			colors.put("darkgray", new RgbColor(128, 128, 128));
			colors.put("light-gray", new RgbColor(192, 192, 192));
			colors.put("lightgray", new RgbColor(192, 192, 192));
			colors.put("silver", new RgbColor(192, 192, 192));
			colors.put("gray", new RgbColor(128, 128, 128));
			colors.put("maroon", new RgbColor(128, 0, 0));
			colors.put("purple", new RgbColor(128, 0, 128));
			colors.put("fuchsia", new RgbColor(255, 0, 255));
			colors.put("lime", new RgbColor(0, 255, 0));
			colors.put("olive", new RgbColor(128, 128, 0));
			colors.put("navy", new RgbColor(0, 0, 128));
			colors.put("teal", new RgbColor(0, 128, 128));
			colors.put("aqua", new RgbColor(0, 255, 255));
		}
		
		/// <summary>
		/// Names are lowercased and trimmed by this method.
		/// </summary>
		internal override System.String use(System.String name)
		{
			return name.ToLower().Trim();
		}
	}
}
