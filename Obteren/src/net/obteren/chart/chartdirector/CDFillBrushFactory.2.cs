/*
 * Turns DrawingML fill descriptions into ChartDirector color values for the chart held by the
 * driver. Gradient fills go through createGradientStopArray and then to a linear, radial or plain
 * gradient call on the chart. Pattern fills become an image-backed color, and the background color
 * is used if loading fails. Solid and default fills map straight to integers, and the theme given
 * at construction resolves each themed color.
 */
using System;
using net.obteren.env;
using net.obteren.document;
using net.obteren.format.drawingml.color;
using net.obteren.format.drawingml.shape;
using net.obteren.util.geom;

namespace net.obteren.chart.chartdirector
{
	public partial class CDFillBrushFactory : FillBrushFactory {

		/// <summary>
		/// Keeps the driver so the default fill area can be asked for later, and keeps its chart,
		/// which builds each gradient and pattern color.
		/// </summary>
		public CDFillBrushFactory(CDChartDriver cdcd, Theme t) : base(t) {
			chart = cdcd.chart;
			driver = cdcd;
			theme = t;
		}

		protected internal override java.awt.geom.Rectangle2D.Double getDefaultFillArea() {
			return driver.getChartArea();
		}

		private java.lang.Integer linearGradientFill(GradientFill gradientFill, java.awt.geom.Rectangle2D.Double rdd) {

			int[] colors = createGradientStopArray(gradientFill.getStops());

			// Find out what fraction of the image this fill covers.
			java.awt.geom.Point2D.Double vector = gradientFill.linearGradient.getAngleVector();
			// Scales the unit direction to the fill area in pixels, e.g. a vector of (1, 0.5) over
			// a 200 by 100 area becomes (200, 50).
			vector.x *= rdd.getWidth();
			vector.y *= rdd.getHeight();

			// Now find out where this lies in the image.
			Line l = Line.angleVectorToLine(vector);
			// The line is built around the origin, so it is shifted to the area's top-left corner.
			l = l.translate(rdd.x, rdd.y);

			return java.lang.Integer.valueOf(chart.linearGradientColor2(l.x1AsInt(), l.y1AsInt(), l.x2AsInt(), l.y2AsInt(), colors));
		}

		private java.lang.Integer radialGradientFill(GradientFill gradientFill, java.awt.geom.Rectangle2D.Double rdd) {

			int[] colors = createGradientStopArray(gradientFill.getStops());

			// Define the circle.
			RelativeRect fillToRect = gradientFill.pathGradient.fillToRect;
			RelativeRect.FocusRect focus = fillToRect.createFocus(chart.getHeight(), chart.getWidth());

			// Center of the circle.
			int xCenter = (chart.getWidth() + focus.getCenterX()) / 2;
			int yCenter = (chart.getHeight() + focus.getCenterY()) / 2;
			// The span is the sum of the absolute edge offsets, e.g. a left of -30 and a right of
			// 50 give 80.
			int width   = java.lang.Math.abs(focus.left) + java.lang.Math.abs(focus.right);
			int height  = java.lang.Math.abs(focus.top)  + java.lang.Math.abs(focus.bottom);

			return java.lang.Integer.valueOf(chart.radialGradientColor2(xCenter, yCenter, width, height, colors));
		}

		/// <summary>
		/// Interleaves each stop's position with its themed ARGB color, so two stops give four
		/// entries and an empty list gives an empty array.
		/// </summary>
		private int[] createGradientStopArray(java.util.List gradList)
		{
			var grads = new int[gradList.size() * 2];

			for(var i=0; i<gradList.size(); i++)
			{
				var gs = (GradientFill.GradientStop)gradList.get(i);
				grads[i * 2] = gs.getPosition();
				grads[i * 2 + 1] = gs.getColor().getArgbInt(theme);
			}
			return grads;
		}

		/// <summary>
		/// A null area falls back to the chart area. A linear gradient wins over a path gradient
		/// when both are set, and with neither the stops go to a plain gradient.
		/// </summary>
		protected internal virtual java.lang.Integer createGradientColor(GradientFill gf, java.awt.geom.Rectangle2D.Double rdd) {
			if (rdd == null) rdd = getDefaultFillArea();

			if (gf.linearGradient != null) return linearGradientFill(gf, rdd);

			if (gf.pathGradient != null) return radialGradientFill(gf, rdd);

			return java.lang.Integer.valueOf(chart.gradientColor(createGradientStopArray(gf.getStops())));
		}

		protected internal virtual java.lang.Integer createPatternColor(PatternFill pf) {
			int res;
			try {
				var img = pf.patternImage(theme);
				res = ChartDirectorWrapper.imageToIntArray(img, chart);
			} catch (Exception e) {
				log.error("Error loading image file for chart pattern fills.Defaulting to solid fill.", e);
				res = pf.getBackgroundColor().getRgbColor(theme, null).getColor();
			}
			return java.lang.Integer.valueOf(res);
		}

		protected internal virtual java.lang.Integer createSolidColor(SolidFill sf) {
			return java.lang.Integer.valueOf(sf.getColor().getArgbInt(theme));
		}

		protected internal virtual java.lang.Integer createDefaultColor() {
			return java.lang.Integer.valueOf(-16777216);
		}

		static CDFillBrushFactory() {
			log = Logger.getLogger(ikvm.@internal.ClassLiteral<CDFillBrushFactory>.Value);
		}

		public class CDTextFillBrush : CDFillBrushFactory {

			public CDTextFillBrush(CDChartDriver cdcd, Theme t) : base(cdcd, t) {}

			/// <summary>
			/// Only the default color differs from the outer factory.
			/// </summary>
			protected internal override java.lang.Integer createDefaultColor() {
		return java.lang.Integer.valueOf(-65534);
	}
}
	}
}
