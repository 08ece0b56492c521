// Replacement for the Java runtime (JDK): java.awt.Color, an sRGB colour with alpha kept as Java's packed ARGB int, handed on to System.Drawing.Color.

namespace java.awt
{
	[global::System.Serializable]
	public class Color : java.lang.Object, Paint
	{
		/// <summary>
		/// Only white, gray and black, plus WHITE and BLACK, are defined here, unlike Java's Color,
		/// which also has GRAY, red, blue and the other named colours in both cases.
		/// </summary>
		public static readonly Color white = new Color(255, 255, 255);
		public static readonly Color WHITE = white;
		public static readonly Color gray = new Color(128, 128, 128);
		public static readonly Color black = new Color(0, 0, 0);
		public static readonly Color BLACK = black;

		// 0xAARRGGBB, as Java's getRGB gives it.
		private readonly int value;

		public Color(int r, int g, int b)
			: this(r, g, b, 255)
		{
		}

		public Color(int r, int g, int b, int a)
		{
			check(r, "Red");
			check(g, "Green");
			check(b, "Blue");
			check(a, "Alpha");
			value = ((a & 0xFF) << 24) | ((r & 0xFF) << 16) | ((g & 0xFF) << 8) | (b & 0xFF);
		}

		public Color(int rgb)
		{
			value = unchecked((int)0xFF000000) | rgb;
		}

		public Color(int rgba, bool hasalpha)
		{
			value = hasalpha ? rgba : unchecked((int)0xFF000000) | rgba;
		}

		private static void check(int v, string name)
		{
			if (v < 0 || v > 255)
			{
				throw new java.lang.IllegalArgumentException("Color parameter outside of expected range: " + name);
			}
		}

		// "#RRGGBB", "0xRRGGBB", octal or decimal, as Integer.decode reads it.
		public static Color decode(string nm)
		{
			int i = java.lang.Integer.decode(nm).intValue();
			return new Color((i >> 16) & 0xFF, (i >> 8) & 0xFF, i & 0xFF);
		}

		// The colour named by a system property holding a number, or null.
		public static Color getColor(string nm)
		{
			string text = nm == null ? null : java.lang.System.getProperty(nm);
			if (text == null)
			{
				return null;
			}
			try
			{
				return new Color(java.lang.Integer.decode(text).intValue() & 0xFFFFFF);
			}
			catch (java.lang.NumberFormatException)
			{
				return null;
			}
		}

		public virtual int getRed()
		{
			return (value >> 16) & 0xFF;
		}

		public virtual int getGreen()
		{
			return (value >> 8) & 0xFF;
		}

		public virtual int getBlue()
		{
			return value & 0xFF;
		}

		public virtual int getAlpha()
		{
			return (value >> 24) & 0xFF;
		}

		public virtual int getRGB()
		{
			return value;
		}

		// Java's darker and brighter, which the 3D rectangles draw with.
		internal Color darker()
		{
			return new Color(global::System.Math.Max((int)(getRed() * 0.7), 0), global::System.Math.Max((int)(getGreen() * 0.7), 0), global::System.Math.Max((int)(getBlue() * 0.7), 0), getAlpha());
		}

		/// <summary>
		/// Here darker and brighter are internal, while in Java's Color both are public.
		/// </summary>
		internal Color brighter()
		{
			int r = getRed();
			int g = getGreen();
			int b = getBlue();
			int i = (int)(1.0 / (1.0 - 0.7));
			if (r == 0 && g == 0 && b == 0)
			{
				return new Color(i, i, i, getAlpha());
			}
			if (r > 0 && r < i)
			{
				r = i;
			}
			if (g > 0 && g < i)
			{
				g = i;
			}
			if (b > 0 && b < i)
			{
				b = i;
			}
			return new Color(global::System.Math.Min((int)(r / 0.7), 255), global::System.Math.Min((int)(g / 0.7), 255), global::System.Math.Min((int)(b / 0.7), 255), getAlpha());
		}

		internal global::System.Drawing.Color toDrawing()
		{
			return global::System.Drawing.Color.FromArgb(value);
		}

		public override bool equals(object obj)
		{
			return obj is Color c && c.getRGB() == getRGB();
		}

		public override int hashCode()
		{
			return value;
		}

		public override string toString()
		{
			return getClass().getName() + "[r=" + getRed() + ",g=" + getGreen() + ",b=" + getBlue() + "]";
		}
	}
}
