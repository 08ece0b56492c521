/*
 * Turns fill descriptions (gradient, pattern and solid fills) into ChartDirector color integers
 * for one chart. When no fill area is given, the driver's chart area is used. Gradient stops are
 * flattened into position and color pairs. A linear gradient becomes a line scaled to the fill
 * area, and a path gradient becomes a radial gradient placed from the chart's size. A pattern
 * whose image cannot be loaded falls back to its background color. CDTextFillBrush differs only in
 * its default color.
 */
using java.awt.geom;
using java.lang;
using java.util;
using net.obteren.document;
using net.obteren.env;
using net.obteren.format.drawingml.color;
using net.obteren.format.drawingml.shape;
using net.obteren.util.geom;
using IKVM.Runtime;
using ikvm.@internal;

#pragma warning disable CS1634, CS0219

namespace net.obteren.chart.chartdirector
{
	public partial class CDFillBrushFactory : FillBrushFactory
	{
		public static Logger log;

		// The chart the gradients and patterns are made for, and its driver (whose chart area is the default fill
		// area).
		private ChartDirector.BaseChart chart;
		private CDChartDriver driver;

		public static void __clinit()
		{
		}

		public CDFillBrushFactory(CDChartDriver paramCDChartDriver, Theme paramTheme)
			: base(paramTheme)
		{
			chart = paramCDChartDriver.chart;
			driver = paramCDChartDriver;
			theme = paramTheme;
		}

		protected internal override Rectangle2D.Double getDefaultFillArea() => driver.getChartArea();

		/// <summary>
		/// The angle vector is scaled by the area's size, so (1, 0) over a 200 by 100 area becomes
		/// (200, 0). It is then turned into a line and moved to the area's origin.
		/// </summary>
		private Integer linearGradientFill(GradientFill paramGradientFill, Rectangle2D.Double paramDouble)
		{
			int[] arrayOfInt = createGradientStopArray(paramGradientFill.getStops());
			Point2D.Double localDouble = paramGradientFill.linearGradient.getAngleVector();
			localDouble.x = localDouble.x * paramDouble.getWidth();
			localDouble.y = localDouble.y * paramDouble.getHeight();
			Line localLine = Line.angleVectorToLine(localDouble);
			localLine = localLine.translate(paramDouble.x, paramDouble.y);
			return Integer.valueOf(chart.linearGradientColor2(localLine.x1AsInt(), localLine.y1AsInt(), localLine.x2AsInt(), localLine.y2AsInt(), arrayOfInt));
		}

		/// <summary>
		/// Placement comes from the chart's size and the focus rectangle. Width and height are sums
		/// of the absolute focus edges. The center is the midpoint of the chart size and the focus
		/// center, so with a chart width of 400 and a focus center x of 100, m = (400 + 100) / 2 =
		/// 250.
		/// </summary>
		private Integer radialGradientFill(GradientFill paramGradientFill, Rectangle2D.Double paramDouble)
		{
			int[] arrayOfInt = createGradientStopArray(paramGradientFill.getStops());
			RelativeRect localRelativeRect = paramGradientFill.pathGradient.fillToRect;
			// createFocus receives the height first and then the width.
			RelativeRect.FocusRect localFocusRect = localRelativeRect.createFocus(chart.getHeight(), chart.getWidth());
			int i = Math.abs(localFocusRect.left) + Math.abs(localFocusRect.right);
			int j = Math.abs(localFocusRect.top) + Math.abs(localFocusRect.bottom);
			int k = (chart.getHeight() + localFocusRect.getCenterY()) / 2;
			int m = (chart.getWidth() + localFocusRect.getCenterX()) / 2;
			return Integer.valueOf(chart.radialGradientColor2(m, k, i, j, arrayOfInt));
		}

		/// <summary>
		/// The array holds two entries per stop, laid out as position0, argb0, position1, argb1 and
		/// so on; an empty stop list gives an empty array.
		/// </summary>
		private int[] createGradientStopArray(List paramList)
		{
			int[] arrayOfInt = new int[paramList.size() * 2];
			for (int i = 0; i < paramList.size(); i++)
			{
				GradientFill.GradientStop localGradientStop = (GradientFill.GradientStop)paramList.get(i);
				arrayOfInt[2 * i] = localGradientStop.getPosition();
				arrayOfInt[2 * i + 1] = localGradientStop.getColor().getArgbInt(theme);
			}
			return arrayOfInt;
		}

		protected internal override object createGradientColor(GradientFill paramGradientFill, Rectangle2D.Double paramDouble)
		{
			if (paramDouble == null)
				paramDouble = getDefaultFillArea();
			// If both a linear and a path gradient are set, the linear gradient wins; with neither
			// set, a plain gradient is built from the stops.
			if (paramGradientFill.linearGradient != null)
				return linearGradientFill(paramGradientFill, paramDouble);
			if (paramGradientFill.pathGradient != null)
				return radialGradientFill(paramGradientFill, paramDouble);
			return Integer.valueOf(chart.gradientColor(createGradientStopArray(paramGradientFill.getStops())));
		}

		protected internal override object createPatternColor(PatternFill paramPatternFill)
		{
			try
			{
				byte[] arrayOfByte = paramPatternFill.patternImage(theme);
				return Integer.valueOf(ChartDirectorWrapper.imageToIntArray(arrayOfByte, chart));
			}
			catch (global::System.Exception localException)
			{
				Exception mappedException = ByteCodeHelper.MapException<Exception>(localException, ByteCodeHelper.MapFlags.None);
				// A throwable that does not map to a Java Exception is rethrown unchanged.
				if (mappedException == null)
					throw;
				log.error("Error loading image file for chart pattern fills.Defaulting to solid fill.", mappedException);
				// The fallback uses the background's RGB color instead of an ARGB value.
				return Integer.valueOf(paramPatternFill.getBackgroundColor().getRgbColor(theme, null).getColor());
			}
		}

		protected internal override object createSolidColor(SolidFill paramSolidFill) => Integer.valueOf(paramSolidFill.getColor().getArgbInt(theme));

		protected internal override object createDefaultColor() => Integer.valueOf(-16777216);

		static CDFillBrushFactory() => log = Logger.getLogger(ClassLiteral<CDFillBrushFactory>.Value);

		public class CDTextFillBrush : CDFillBrushFactory
		{
			public CDTextFillBrush(CDChartDriver paramCDChartDriver, Theme paramTheme)
				: base(paramCDChartDriver, paramTheme)
			{
			}

			public static void __clinit()
			{
			}

			/// <summary>
			/// Only the default color differs for text fills; all other fill conversions are
			/// inherited.
			/// </summary>
			protected internal override object createDefaultColor() => Integer.valueOf(-65534);
		}
	}
}
