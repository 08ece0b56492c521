using System;

using Serializable = java.io.Serializable;

namespace net.obteren.document
{
	using Color = java.awt.Color;
	using BaseColor = com.itextpdf.text.BaseColor;

	/// <summary>
	/// Handles RGB colors, and convert between formats.
	/// 
	/// 
	/// If using the jar version of the report sdk (ObriTro.jar), constructing an RgbColor
	/// requires satisfying its dependencies. To minimize overhead, only the IKVM libraries for java's AWT GUI
	/// package and the packages it relies on are needed. Add all of the jars with 'iKVM' in their file name
	/// to your project's library dependencies, except for 'IKVM.OpenJDK.MEDIA.jar'. If using an ASP.NET project,
	/// Use the 'Copy Local' feature to copy the dependencies to your ASP.NET project.
	/// 
	/// 
	/// These are the things you can do with this object:
	/// 
	/// <ul>
	/// <li>Creates a color object from a hex code</li>
	/// <li>Serialize and deserialize this object</li>
	/// <li>Convert it to: integer, hexadecimal, ChartDirector color integer, Java Color, iText Color</li>
	/// </ul>
	/// 
	/// @since 9.6.0 re-write of old Word class.
	/// @since 9.6.4 Simplified to just handle specifying an RGB color.
	/// </summary>
	[System.Serializable]
	public sealed class RgbColor : java.lang.Object, java.io.Serializable.__Interface, java.lang.Comparable, System.Runtime.Serialization.ISerializable
	{
		/// <summary>
		/// Fields are set only in constructors, so these shared instances never change.
		/// </summary>
		public static readonly RgbColor white = new net.obteren.document.RgbColor(255, 255, 255);
		/// <summary>
		/// Each upper-case name refers to the same instance as its lower-case twin.
		/// </summary>
		public static readonly RgbColor WHITE = white;
		public static readonly RgbColor lightGray = new net.obteren.document.RgbColor(192, 192, 192);
		public static readonly RgbColor LIGHT_GRAY = lightGray;
		public static readonly RgbColor gray = new net.obteren.document.RgbColor(128, 128, 128);
		public static readonly RgbColor GRAY = gray;
		public static readonly RgbColor darkGray = new net.obteren.document.RgbColor(64, 64, 64);
		public static readonly RgbColor DARK_GRAY = darkGray;
		public static readonly RgbColor black = new net.obteren.document.RgbColor(0, 0, 0);
		public static readonly RgbColor BLACK = black;
		public static readonly RgbColor red = new net.obteren.document.RgbColor(255, 0, 0);
		public static readonly RgbColor RED = red;
		public static readonly RgbColor pink = new net.obteren.document.RgbColor(255, 175, 175);
		public static readonly RgbColor PINK = pink;
		public static readonly RgbColor orange = new net.obteren.document.RgbColor(255, 200, 0);
		public static readonly RgbColor ORANGE = orange;
		public static readonly RgbColor yellow = new net.obteren.document.RgbColor(255, 255, 0);
		public static readonly RgbColor YELLOW = yellow;
		public static readonly RgbColor green = new net.obteren.document.RgbColor(0, 255, 0);
		public static readonly RgbColor GREEN = green;
		public static readonly RgbColor magenta = new net.obteren.document.RgbColor(255, 0, 255);
		public static readonly RgbColor MAGENTA = magenta;
		public static readonly RgbColor cyan = new net.obteren.document.RgbColor(0, 255, 255);
		public static readonly RgbColor CYAN = cyan;
		public static readonly RgbColor blue = new net.obteren.document.RgbColor(0, 0, 255);
		public static readonly RgbColor BLUE = blue;
		/// <summary>
		/// The color a new RgbColor() holds: opaque black.
		/// </summary>
		public static readonly RgbColor DEFAULT = black;

		/// <summary>Class initialisation (the IKVM static-init hook callers trigger).</summary>
		public static void __clinit()
		{
		}

		private byte r = 0;
		private byte g = 0;
		private byte b = 0;
		/// <summary>
		/// The unchecked cast of -1 gives 255, so a new color starts out opaque.
		/// </summary>
		private byte alpha = unchecked((byte)-1);

		/// <summary>
		/// Converts this to the number supported by ChartDirector.
		/// </summary>
		public int getChartDirectorColor()
		{
			// ChartDirector stores transparency rather than opacity in the top byte, so alpha is
			// inverted: (alpha ^ -1) & 255 equals 255 - alpha. Opaque 255 gives a top byte of 0,
			// and alpha 128 gives 0x7F000000.
			return (((getAlpha() ^ -1) & 255) << 24) | (getRed() << 16) | (getGreen() << 8) | getBlue();
		}

		/// <summary>
		/// Takes a hex string and converts it to an RgbColor. Supports values like:
		/// "0xff0000" or "#ff0000".
		///  
		/// @param number The hex number.
		/// </summary>
		public RgbColor(string number)
		{
			// Color.decode reports an alpha of 255, so the result is always opaque.
			Color c = Color.decode(number);
			r = (byte) c.getRed();
			g = (byte) c.getGreen();
			b = (byte) c.getBlue();
			alpha = (byte) c.getAlpha();
		}

		/// <summary>
		/// Converts this to a RGB number
		/// </summary>
		public int getColor()
		{
			// Alpha is dropped, leaving a value from 0 to 16777215; pure red is 0xFF0000, which is
			// 16711680.
			return (getRed() << 16) | (getGreen() << 8) | getBlue();
		}

		/// <summary>
		/// Creates a new RgbColor based on the passed in components and sets alpha to 255.
		/// </summary>
		/// <param name="red"> Red component in RGB </param>
		/// <param name="green"> Green component in RGB </param>
		/// <param name="blue"> Blue component in RGB </param>
		public RgbColor(int red, int green, int blue)
		{
			// The byte cast keeps only the low 8 bits, so out-of-range input wraps instead of
			// clamping: 256 becomes 0 and -1 becomes 255.
			r = (byte) red;
			g = (byte) green;
			b = (byte) blue;
			alpha = unchecked((byte)-1);
		}

		/// <summary>
		/// Return the Red color integer </summary>
		/// <returns> The Red color integer </returns>
		public int getRed()
		{
			// Masking keeps each getter in the range 0 to 255.
			return r & 255;
		}

		/// <summary>
		/// Return the Green color component integer </summary>
		/// <returns> The Green color integer </returns>
		public int getGreen()
		{
			return g & 255;
		}

		/// <summary>
		/// Return the Blue component color integer </summary>
		/// <returns> The Blue component color integer </returns>
		public int getBlue()
		{
			return b & 255;
		}

		/// <summary>
		/// Return a hexadecimal string representing the stored components </summary>
		/// <returns> Hexadecimal representation of the RGB color </returns>
		public string toHexString()
		{
			// This has no padding and is lower case, so green gives "ff00". toString builds on it
			// and yields "0xff00".
			return Convert.ToString(getColor(), 16);
		}

		/// <summary>
		/// Return a string representation of the RGB color. .Net friendly name (for drawing code).
		/// </summary>
		public string getValue()
		{
			return toHexString(getColor());
		}

		/// <summary>
		/// Return the alpha component color integer
		/// </summary>
		public int getAlpha()
		{
			return alpha & 255;
		}

		/// <summary>
		/// Creates a new RgbColor based on the passed in RGB + new alpha.
		/// </summary>
		/// <param name="alpha"> Alpha value. 0 -> completely transparent and 255 -> opaque </param>

		public RgbColor(RgbColor src, int alpha)
		{
			// A null src throws here. Only alpha is taken from the argument.
			r = src.r;
			g = src.g;
			b = src.b;
			this.alpha = (byte) alpha;
		}

		/// <summary>
		/// Creates a Java equivalent Color object </summary>
		/// <returns> A Java Color object initialized with the stored RGB values. </returns>
		public Color getJavaColor()
		{
			// AWT Color rejects components outside 0 to 255, and the getters stay inside that
			// range.
			return new Color(getRed(), getGreen(), getBlue(), getAlpha());
		}

		/// <summary>
		/// All four components, alpha included, must match for two colors to be equal.
		/// </summary>
		public override bool equals(object o)
		{
			if (this == o)
			{
				return true;
			}
			if (o == null || this.GetType() != o.GetType())
			{
				return false;
			}

			net.obteren.document.RgbColor color = (net.obteren.document.RgbColor) o;

			if ((sbyte) b != (sbyte) color.b)
			{
				return false;
			}

			if ((sbyte) g != (sbyte) color.g)
			{
				return false;
			}

			if ((sbyte) r != (sbyte) color.r)
			{
				return false;
			}

			if ((sbyte) alpha != (sbyte) color.alpha)
			{
				return false;
			}

			return true;
		}

		public RgbColor(int red, int green, int blue, int alpha)
		{
			r = (byte) red;
			g = (byte) green;
			b = (byte) blue;
			this.alpha = (byte) alpha;
		}

		/// <summary>
		/// Build the hexadecimal string representation for an int value

		/// @param a integer value to convert </summary>
		/// <returns> Hexadecimal string representation </returns>
		private static string toHexString(int a)
		{
			java.lang.StringBuffer _out = new java.lang.StringBuffer(Convert.ToString(a, 16));
			// Eight digits are used only when the top byte is set. getValue passes getColor(),
			// which has no alpha bits, so it always gets six digits; green becomes "00FF00".
			int size = (a & -16777216) != 0 ? 8 : 6;
			while (_out.length() < size)
			{
				_out.insert(0, "0");
			}
			return _out.ToString().ToUpper();
		}

		/// <summary>
		/// Converts this to the number supported by IText.
		/// </summary>
		public int getColorWithAlpha()
		{
			// An alpha of 255 sets the sign bit, so opaque white packs to 0xFFFFFFFF, which is -1.
			return (getAlpha() << 24) | (getRed() << 16) | (getGreen() << 8) | getBlue();
		}

		/// <summary>
		/// Creates a new opaque black RgbColor.
		/// </summary>
		public RgbColor()
		{
			// The chained assignment sets all three channels to 0.
			this.r = this.b = this.g = 0;
			alpha = unchecked((byte)-1);
		}

		/// <summary>
		/// Creates a clone of RgbColor.
		/// </summary>
		public RgbColor(RgbColor src)
		{
			r = src.r;
			g = src.g;
			b = src.b;
			alpha = src.alpha;
		}

		/// <summary>
		/// Creates a new RgbColor based on a Java color.
		/// </summary>
		public RgbColor(Color clr)
		{
			r = (byte) clr.getRed();
			g = (byte) clr.getGreen();
			b = (byte) clr.getBlue();
			alpha = (byte) clr.getAlpha();
		}

		/// <summary>
		/// Creates a new RgbColor object based on the passed in hex code. The color code is
		/// the RRGGBB hex string (R=Red, G=Green, B=Blue), case insensitive, with or without
		/// a preceding hash mark. The alpha is set to FF (the opaque value).
		/// For example, '#FF0000' is recognized as the primary RED color.
		/// </summary>
		public static RgbColor fromHexCode(string hex)
		{
			// Every '#' is stripped and then a single one is prepended, so "FF0000" and "#FF0000"
			// parse alike. A null hex throws when Replace is called.
			Color c = Color.decode("#" + hex.Replace("#", ""));
			return new RgbColor(c.getRed(), c.getGreen(), c.getBlue(), c.getAlpha());
		}

		/// <summary>
		/// Creates an iText equivalent color object </summary>
		/// <returns> An iText BaseColor object initialized with the stored RGB values. </returns>
		public com.itextpdf.text.BaseColor getITextColor()
		{
			return new com.itextpdf.text.BaseColor(getRed(), getGreen(), getBlue(), getAlpha());
		}

		/// <summary>
		/// Creates hashCode for this instance. </summary>
		/// <returns> hashcode </returns>
		public override int hashCode()
		{
			// This packs all four components, the same set equals compares, so equal colors always
			// hash alike.
			return getColorWithAlpha();
		}

		/// <summary>
		/// Creates string representation of this instance. </summary>
		/// <returns> string representation </returns>
		public override string toString()
		{
			return new java.lang.StringBuilder().append("0x").append(this.toHexString()).toString();
		}

		/// <summary>
		/// Returns a nicely lined up string of the color components

		/// @return space padded string of the color componenets
		/// </summary>
		public string prettyPrint()
		{
			return java.lang.String.format("%s, %s, %s, %s)", java.lang.Integer.valueOf(getRed()), java.lang.Integer.valueOf(getGreen()), java.lang.Integer.valueOf(getBlue()), java.lang.Integer.valueOf(getAlpha()));
		}

		/// <summary>
		/// Compare colors. </summary>
		/// <param name="obj"> object to compare. </param>
		/// <returns> negative, 0, positive as less, equal, greater. </returns>
		public int compareTo(object obj)
		{
			if (!(obj is RgbColor))
			{
				return 0;
			}
			// Alpha is ignored here, so colors that differ only in alpha compare as 0 even though
			// equals returns false. getColor is at most 0xFFFFFF, so the subtraction cannot
			// overflow. A non-RgbColor argument also compares as 0.
			return getColor() - ((RgbColor) obj).getColor();
		}

		/// <summary>
		/// This lets an RgbColor be passed wherever a Java Serializable is expected.
		/// </summary>
		public static implicit operator Serializable(net.obteren.document.RgbColor o)
		{
			return Serializable.Cast(o);
		}
		/// <summary>
		/// This forwards to compareTo so that .NET sorting uses the same order.
		/// </summary>
		int IComparable.CompareTo(object obj)
		{
			return compareTo(obj);
		}
		/// <summary>
		/// This and the protected constructor below must stay paired, since both go through IKVM
		/// serialization of the same fields.
		/// </summary>
		[System.Security.SecurityCritical]
		void System.Runtime.Serialization.ISerializable.GetObjectData(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
		{
			ikvm.@internal.Serialization.writeObject(this, info);
		}
		protected RgbColor(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
		{
			ikvm.@internal.Serialization.readObject(this, info);
		}
	}

}
