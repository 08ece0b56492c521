// Stand-in (stubs/) for the ChartDirector chart renderer: Chart, its constants and static helpers, only the members
// the engine calls. The stand-in keeps what is set on a chart and draws a plain image; it is not a renderer and
// holds no licence notion (setLicenseCode keeps the code and changes nothing).
using System;

namespace ChartDirector
{
	public class Chart
	{
		// Colours are 0xAARRGGBB with AA the transparency (00 opaque); this one draws nothing.
		public const int Transparent = unchecked((int)0xff000000);
		// A missing data value: layers skip it.
		public const double NoValue = 1.7E308;

		// Data combine methods of a layer.
		public const int Overlay = 0;
		public const int Stack = 1;
		public const int Side = 2;
		public const int Percentage = 3;

		// Alignments, laid out as a numeric keypad (7 8 9 / 4 5 6 / 1 2 3).
		public const int BottomCenter = 2;
		public const int TopLeft = 7;
		public const int TopCenter = 8;

		// Pie label layouts.
		public const int CircleLayout = 0;
		public const int SideLayout = 1;

		public const int XAxisAtOrigin = 1;
		public const int NoLegend = 2;
		public const int AntiAlias = 1;

		// The version the stand-in reports: 6.0.0.0 in ChartDirector's byte layout (major.minor.patch.build).
		private const int version = 6 << 24;

		private static string licenseCode;

		// Called by reflection (the engine's CheckLibraries), so no compile-time caller names it.
		public static int getVersion()
		{
			return version;
		}

		public static void setLicenseCode(string code)
		{
			licenseCode = code;
		}

		/// <summary>A chart time (seconds from 0001-01-01) as a DateTime.</summary>
		public static DateTime NTime(double t)
		{
			return new DateTime(1, 1, 1).AddSeconds(t);
		}

		/// <summary>The time as a chart time (seconds from 0001-01-01).</summary>
		internal static double CTime(DateTime t)
		{
			return (t - new DateTime(1, 1, 1)).TotalSeconds;
		}

		/// <summary>A flat border of the given thickness, as the border effect argument of setBorderColor.</summary>
		public static int flatBorder(int thickness)
		{
			return -Math.Max(thickness, 0) - 1;
		}
	}
}
