/*
 * Works out the width and fill of four chart gridline kinds (horizontal and vertical, each major
 * and minor) from two axes. The constructor gives each kind a LineProperties with the 15-twip
 * default width and no fill. determineGridlines then overwrites these values from whatever
 * gridline elements each axis has. It does this through setGridlineFromAxis, which calls
 * applyGridlineColor. Callers read the results through the four getters, so they should call
 * determineGridlines first or they get only the defaults.
 */
using System;
using System.Runtime.CompilerServices;
using IKVM.Attributes;
using IKVM.Runtime;
using javax.xml.bind;
using javax.xml.bind.annotation;
using net.obteren.@env.xml;
using net.obteren.format.drawingml.color;
using net.obteren.format.drawingml.shape;

namespace net.obteren.format.chartml
{
	public class GridlineProperties : java.lang.Object
	{
		/// <summary>
		/// Default colours and width; applyGridlineColor and the LineProperties constructor write
		/// the same values as literals.
		/// </summary>
		private const string DEFAULT_MAJOR_COLOR = "868686";

		private const string DEFAULT_MINOR_HEX_COLOR = "B7B7B7";

		private const int DEFAULT_LINE_WIDTH_TWIPS = 15;

		/// <summary>
		/// Each line object is created once in the constructor and then changed in place, so a
		/// getter hands out the live object.
		/// </summary>
		internal GridlineProperties.LineProperties horzMajor;

		internal GridlineProperties.LineProperties horzMinor;

		internal GridlineProperties.LineProperties verticalMajor;

		internal GridlineProperties.LineProperties verticalMinor;

		[LineNumberTable(new byte[]
		{
			159,
			153,
			232,
			69,
			108,
			108,
			108,
			236,
			160,
			70
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public GridlineProperties()
		{
			this.horzMajor = new GridlineProperties.LineProperties(this);
			this.horzMinor = new GridlineProperties.LineProperties(this);
			this.verticalMajor = new GridlineProperties.LineProperties(this);
			this.verticalMinor = new GridlineProperties.LineProperties(this);
		}

		[LineNumberTable(new byte[]
		{
			159,
			164,
			104,
			146,
			104,
			103,
			141,
			125,
			118,
			214,
			104,
			146,
			104,
			103,
			141,
			125,
			118,
			182
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void determineGridlines(Axis verticalAxis, Axis horzAxis)
		{
			// The horizontal pair comes from the second argument and the vertical pair from the
			// first, so swapping the arguments swaps the results.
			bool hasHorzMajor = horzAxis.hasMajorGridlines();
			if (hasHorzMajor)
			{
				this.setGridlineFromAxis(horzAxis.getMajorGridlines(), this.horzMajor);
			}
			bool hasHorzMinor = horzAxis.hasMinorGridlines();
			if (hasHorzMinor)
			{
				ChartML.AxisGridlines minorGridlines = horzAxis.getMinorGridlines();
				this.setGridlineFromAxis(minorGridlines, this.horzMinor);
				bool flag = !minorGridlines.isNoFill();
				if (flag)
				{
					// A filled minor line stands in for a missing or unfilled major line. For
					// example, a minor element with outline width 25 and no fill elements, and no
					// major element, gives horzMinor width 25 and fill SolidFill("B7B7B7");
					// horzMajor then takes that same width and fill object.
					bool noHorzMajor = !horzAxis.hasMajorGridlines() || horzAxis.getMajorGridlines().isNoFill();
					if (noHorzMajor)
					{
						this.horzMajor.width = this.horzMinor.width;
						this.horzMajor.fill = this.horzMinor.fill;
					}
				}
			}
			bool hasVerticalMajor = verticalAxis.hasMajorGridlines();
			if (hasVerticalMajor)
			{
				this.setGridlineFromAxis(verticalAxis.getMajorGridlines(), this.verticalMajor);
			}
			bool hasVerticalMinor = verticalAxis.hasMinorGridlines();
			if (hasVerticalMinor)
			{
				ChartML.AxisGridlines minorGridlines2 = verticalAxis.getMinorGridlines();
				this.setGridlineFromAxis(minorGridlines2, this.verticalMinor);
				bool flag2 = !minorGridlines2.isNoFill();
				if (flag2)
				{
					// The same fallback as for the horizontal pair; it runs after the major line
					// was set, so it replaces whatever a noFill major element left there.
					bool noVerticalMajor = !verticalAxis.hasMajorGridlines() || verticalAxis.getMajorGridlines().isNoFill();
					if (noVerticalMajor)
					{
						this.verticalMajor.width = this.verticalMinor.width;
						this.verticalMajor.fill = this.verticalMinor.fill;
					}
				}
			}
		}

		public virtual GridlineProperties.LineProperties getHorzMajor()
		{
			return this.horzMajor;
		}

		public virtual GridlineProperties.LineProperties getVertMajor()
		{
			return this.verticalMajor;
		}

		public virtual GridlineProperties.LineProperties getHorzMinor()
		{
			return this.horzMinor;
		}

		public virtual GridlineProperties.LineProperties getVertMinor()
		{
			return this.verticalMinor;
		}

		[LineNumberTable(new byte[]
		{
			0,
			136,
			103,
			107,
			108
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void setGridlineFromAxis(ChartML.AxisGridlines axisGridlines, GridlineProperties.LineProperties props)
		{
			this.applyGridlineColor(axisGridlines, props);
			OutlineProps outline = axisGridlines.getOutline();
			// A missing or zero outline width keeps the current width, which is 15 unless an
			// earlier call changed it.
			bool flag = outline != null && outline.getWidthTwips() != 0;
			if (flag)
			{
				props.width = outline.getWidthTwips();
			}
		}

		[LineNumberTable(new byte[]
		{
			8,
			104,
			102,
			104,
			134,
			204,
			104,
			108,
			104,
			113
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void applyGridlineColor(ChartML.AxisGridlines axisGridlines, GridlineProperties.LineProperties props)
		{
			// Three steps, each later one winning: a default colour when the line is not marked
			// noFill, then the element's own fill, then the outline's fill. A noFill line with
			// neither fill keeps its previous fill, which is null after construction.
			bool flag = !axisGridlines.isNoFill();
			if (flag)
			{
				string color = "B7B7B7";
				bool flag2 = axisGridlines.isMajor();
				if (flag2)
				{
					color = "868686";
				}
				props.fill = new SolidFill(color);
			}
			bool flag3 = axisGridlines.getFill() != null;
			if (flag3)
			{
				props.fill = axisGridlines.getFill();
			}
			bool flag4 = axisGridlines.getOutline() != null && axisGridlines.getOutline().getFill() != null;
			if (flag4)
			{
				// The outline's fill wins when it has one; an outline without a fill keeps the
				// colour chosen above.
				props.fill = axisGridlines.getOutline().getFill();
			}
		}

		/// <summary>
		/// Mutable holder for one line's width in twips and its fill; the public fields are read
		/// and written directly.
		/// </summary>
		public class LineProperties : java.lang.Object
		{
			public int width;

			public net.obteren.format.drawingml.color.BaseFill fill;

			[Modifiers(Modifiers.Final | Modifiers.Synthetic)]
			internal GridlineProperties outer;

			[LineNumberTable(new byte[]
			{
				39,
				111
			}), MethodImpl(MethodImplOptions.NoInlining)]
			public LineProperties(GridlineProperties outer)
			{
				this.outer = outer;
				this.width = 15;
			}
		}
	}
}
