/*
 * Resolves the width and fill of four gridline styles, major and minor for each of two axes, from
 * the axes' ChartML gridline settings. The constructor gives each LineProperties a 15-twip width
 * and a null fill. determineGridlines then overwrites these from the axes, and the getters hand
 * out the same mutable objects afterwards. Each gridline passes through setGridlineFromAxis, which
 * sets the fill by precedence and then the width. A filled minor gridline can afterwards pass its
 * width and fill to the major gridline of the same axis.
 */
using System;
using java.lang;
using java.util;
using net.obteren.format.drawingml.color;
using net.obteren.format.drawingml.shape;

namespace net.obteren.chart.chartml
{
	public class GridlineProperties : java.lang.Object
	{
		private const string DEFAULT_MAJOR_COLOR = "868686";
		private const string DEFAULT_MINOR_HEX_COLOR = "B7B7B7";
		private const int DEFAULT_LINE_WIDTH_TWIPS = 15;
		internal GridlineProperties.LineProperties horzMajor;
		internal GridlineProperties.LineProperties horzMinor;
		internal GridlineProperties.LineProperties verticalMajor;
		internal GridlineProperties.LineProperties verticalMinor;
		public GridlineProperties()
		{
			this.horzMajor = new GridlineProperties.LineProperties(this);
			this.horzMinor = new GridlineProperties.LineProperties(this);
			this.verticalMajor = new GridlineProperties.LineProperties(this);
			this.verticalMinor = new GridlineProperties.LineProperties(this);
		}

		public virtual void determineGridlines(Axis verticalAxis, Axis horzAxis)
		{
			// Major is handled before minor, so the minor-to-major copy below overwrites what the
			// major step set. horzAxis feeds only the horz fields and verticalAxis only the
			// vertical ones.
			bool hasHorzMajor = horzAxis.hasMajorGridlines();
			if (hasHorzMajor)
			{
				setGridlineFromAxis(horzAxis.getMajorGridlines(), this.horzMajor);
			}
			bool hasHorzMinor = horzAxis.hasMinorGridlines();
			if (hasHorzMinor)
			{
				ChartML.AxisGridlines minorGridlines = horzAxis.getMinorGridlines();
				setGridlineFromAxis(minorGridlines, this.horzMinor);
				bool minorFilled = !minorGridlines.isNoFill();
				if (minorFilled)
				{
					// True when the axis has no major gridlines or they are marked no-fill. The
					// major line then takes the minor line's width and fill; e.g. minor width 25
					// with no major gridlines makes horzMajor.width 25 rather than 15.
					bool majorUnfilled = !horzAxis.hasMajorGridlines() || horzAxis.getMajorGridlines().isNoFill();
					if (majorUnfilled)
					{
						this.horzMajor.width = this.horzMinor.width;
						this.horzMajor.fill = this.horzMinor.fill;
					}
				}
			}
			bool hasVertMajor = verticalAxis.hasMajorGridlines();
			if (hasVertMajor)
			{
				setGridlineFromAxis(verticalAxis.getMajorGridlines(), this.verticalMajor);
			}
			bool hasVertMinor = verticalAxis.hasMinorGridlines();
			if (hasVertMinor)
			{
				ChartML.AxisGridlines minorGridlines = verticalAxis.getMinorGridlines();
				setGridlineFromAxis(minorGridlines, this.verticalMinor);
				bool minorFilled = !minorGridlines.isNoFill();
				if (minorFilled)
				{
					// Same rule as for the horizontal pair, applied to the vertical axis.
					bool majorUnfilled = !verticalAxis.hasMajorGridlines() || verticalAxis.getMajorGridlines().isNoFill();
					if (majorUnfilled)
					{
						this.verticalMajor.width = this.verticalMinor.width;
						this.verticalMajor.fill = this.verticalMinor.fill;
					}
				}
			}
		}

		public virtual GridlineProperties.LineProperties getHorzMajor()
		{
			return horzMajor;
		}

		public virtual GridlineProperties.LineProperties getVertMajor()
		{
			return verticalMajor;
		}

		public virtual GridlineProperties.LineProperties getHorzMinor()
		{
			return horzMinor;
		}

		public virtual GridlineProperties.LineProperties getVertMinor()
		{
			return verticalMinor;
		}

		private void setGridlineFromAxis(ChartML.AxisGridlines axisGridlines, GridlineProperties.LineProperties gridlines)
		{
			this.applyGridlineColor(axisGridlines, gridlines);
			OutlineProps outline = axisGridlines.getOutline();
			// A missing outline or a zero width keeps the earlier width, which is the 15-twip
			// default unless something set it before.
			bool hasWidth = outline != null && outline.getWidthTwips() != 0;
			if (hasWidth)
			{
				gridlines.width = outline.getWidthTwips();
			}
		}

		private void applyGridlineColor(ChartML.AxisGridlines axisGridlines, GridlineProperties.LineProperties gridlines)
		{
			// Later steps override earlier ones: first a default colour chosen by major or minor,
			// then the gridline's own fill, then its outline fill. When the gridline is marked
			// no-fill and neither fill exists, the fill is left as it was, which is null for a
			// fresh line.
			bool isFilled = !axisGridlines.isNoFill();
			if (isFilled)
			{
				string hexcolor = GridlineProperties.DEFAULT_MINOR_HEX_COLOR;
				bool isMajor = axisGridlines.isMajor();
				if (isMajor)
				{
					hexcolor = GridlineProperties.DEFAULT_MAJOR_COLOR;
				}
				gridlines.fill = new SolidFill(hexcolor);
			}
			bool hasFill = axisGridlines.getFill() != null;
			if (hasFill)
			{
				gridlines.fill = axisGridlines.getFill();
			}
			bool hasOutline = axisGridlines.getOutline() != null && axisGridlines.getOutline().getFill() != null;
			if (hasOutline)
			{
				gridlines.fill = axisGridlines.getOutline().getFill();
			}
		}

		public class LineProperties : java.lang.Object
		{
			public int width;
			public BaseFill fill;
			internal GridlineProperties owner;
			public LineProperties(GridlineProperties owner)
			{
				this.owner = owner;
				this.width = GridlineProperties.DEFAULT_LINE_WIDTH_TWIPS;
			}
		}
	}
}
