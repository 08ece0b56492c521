/*
 * Parses length strings such as "12pt", "10px" or "1.5in" and converts them to pixels. Input that
 * is empty, has no known unit or has an unparseable number yields a shared 0px default.
 */
using System;

namespace net.obteren.format.drawingml
{
	public class Length : java.lang.Object
	{
		private static readonly Length DEFAULT_LENGTH = new Length(0.0, "px");

		private double value;

		private string units;

		private static int findUnitsIndex(string @string)
		{
			if (@string == null || @string.Length == 0)
			{
				return -1;
			}

			// Units are tried in the order pt, px, in, and the first one found anywhere wins, not
			// the one that occurs earliest in the string.
			string[] array = new string[] { "pt", "px", "in" };
			int unitsIndex = -1;
			for (int i = 0; i < array.Length; i++)
			{
				unitsIndex = @string.IndexOf(array[i]);
				if (unitsIndex != -1)
				{
					break;
				}
			}

			return unitsIndex;
		}

		public static Length parse(string @string)
		{
			int unitsIndex = Length.findUnitsIndex(@string);
			if (unitsIndex == -1)
			{
				return Length.DEFAULT_LENGTH;
			}
			try
			{
				// The number is the text before the unit, and the units are the rest of the
				// string, so "12pt" gives 12 and "pt".
				return new Length(java.lang.Double.parseDouble(@string.Substring(0, unitsIndex)), @string.Substring(unitsIndex));
			}
			catch (java.lang.NumberFormatException)
			{
			}
			return Length.DEFAULT_LENGTH;
		}

		public Length(double value, string units)
		{
			this.value = value;
			this.units = units;
		}

		public override string toString()
		{
			string text = java.lang.String.valueOf(this.value) + this.units;
			return text;
		}

		public virtual double toPixels()
		{
			// Points convert at 0.75 pt per pixel, so 12pt gives 16 px; inches use 96 px each, so
			// 0.5in gives 48 px; px and any other unit pass through unchanged.
			if (this.units.Equals("pt"))
			{
				return this.value / 0.75;
			}

			if (this.units.Equals("in"))
			{
				double pixelsPerInch = 96.0;
				return this.value * pixelsPerInch;
			}

			return this.value;
		}
	}
}
