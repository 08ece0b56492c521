using System;
using System.Collections.Generic;
using System.Linq;
using net.obteren.chart.datasource;
using net.obteren.chart.chartdirector;
using net.obteren.chart.chartml;
using net.obteren.document;
using net.obteren.document.xml;

namespace net.obteren.chart
{
    public partial class ColorPalette : java.lang.Object
    {
	    private ChartML chart;
	    private DocHeader docHeader;
	    private net.obteren.chart.chartml.ColorStyle colorStyle;
	    private net.obteren.chart.chartdirector.CDFillBrushFactory brush;


		/// <summary>
		/// Constructor.
		/// </summary>
		/// <param name="chart">chart.</param>
		/// <param name="fillBrush">fill brush.</param>
		//
        public ColorPalette(ChartML chart, net.obteren.chart.chartdirector.CDFillBrushFactory fillBrush)
	    {
		    colorStyle = chart.getColorStyle();
		    docHeader = chart.getDocHeader();
		    this.chart = chart;
		    // The brush turns a drawingml fill into the integer color ChartDirector uses; getColor
		    // unboxes its result as an Integer.
		    brush = fillBrush;
	    }

	    /// <summary>
	    /// Returns the color to use for a specified usage.
	    /// </summary>
	    /// <param name="index">index.</param>
	    /// <param name="dataCount">data count.</param>
	    /// <returns>color.</returns>
	    //
		public virtual int getColor(int index, int dataCount)
		{
	        // Both paths must agree: getShapeFill makes the same check, so the default theme gives
	        // the built-in palette whether a caller asks for an int or a fill.
	        if (useHardcodedColors())
	            return getHardcodedColor(index, dataCount);

			net.obteren.format.drawingml.color.BaseFill fill = getShapeFill(index, dataCount);
		    return ((java.lang.Integer) brush.createFill(fill)).intValue();
		}

        /// <summary>
        /// Get the Fill to apply to an entity.
        /// </summary>
        /// <param name="index">index.</param>
        /// <param name="dataCount">data count.</param>
        /// <returns>pattern or solidFill.</returns>
        //
        public virtual net.obteren.format.drawingml.color.BaseFill getShapeFill(int index, int dataCount)
        {
            if (useHardcodedColors())
            {
                return net.obteren.format.drawingml.color.SolidFill.createFromRgbInt(getHardcodedColor(index, dataCount));
            }

            // pick right color style theme for the entity.

            java.util.List ccList = colorStyle.themeColors;
            // Theme colors repeat in a cycle: with 6 theme colors, index 7 uses theme color 1. The
            // variation for the index is looked up separately below, so repeated colors can still
            // differ.
            int ccIndex = (ccList.size() == -1) ? 0 : index % ccList.size();
            string theme = ((XmlValueProperty)ccList.get(ccIndex)).getValue();

            net.obteren.format.drawingml.color.ColorTransformation indexVariation = colorStyle.getVariationForIndex(index, dataCount);

            // get fill to use with entity.
            net.obteren.format.drawingml.color.BaseFill fill;
            if (!isDataPointStyleFillValid())
            {
                fill = new net.obteren.format.drawingml.color.SolidFill();
            }
            else
            {
                // The data point style's fill is used as a template; its placeholder color is
                // replaced with the theme color for this index.
                fill = this.chart.getChartStyle().dataPointStyle.shapeProps.getFill();
                // it's a shared object so don't clobber it.
                fill = (net.obteren.format.drawingml.color.BaseFill)fill.clone();
            }

            net.obteren.format.drawingml.color.BaseColor.SchemeColor color = new net.obteren.format.drawingml.color.BaseColor.SchemeColor();
            color.assign(indexVariation);
            color.themeName = theme;

            // alter the fill color to match place we are at in grouping.
            fill.replacePlaceholderColor(color);
            return fill;
        }

        //
        /// <summary>
        /// See if the color palette selected is one for which we have hardcoded colors.
        /// </summary>
        /// <returns></returns>
        //
        private bool useHardcodedColors()
        {
            // if there is no theme, use hard coded colors.
            if (docHeader.getTheme() == null || docHeader.getTheme().getFileContents() == null)
                return true;

            // if there is no color style, use hard coded colors.
            if (colorStyle == null)
                return true;

            string fill = docHeader.getTheme().getThemeColor("accent1").getValue();

            // The built-in palette applies only when the theme's color scheme name starts with
            // "Office", accent1 is 4F81BD and the color style id is -2; any other combination
            // follows the theme.
            bool hasDrawColors = (docHeader.getTheme().getFileContents().Contains("<a:clrScheme name=\"Office") && java.lang.String.instancehelper_equals(fill, "4F81BD")) ? true : false;
            bool isMappedColorScheme = colorStyle.id == -2;

            bool useHardCoded = (isMappedColorScheme && hasDrawColors);

            return useHardCoded;
        }

        /// <summary>
		/// Returns a specific hardcoded color.
		/// </summary>
        /// <param name="index">index.</param>
        /// <param name="dataCount">data count.</param>
        /// <returns>color.</returns>
        //
		private int getHardcodedColor(int index, int dataCount)
		{
            // The palette table has one entry per series count from 1 to 30, and counts above 30
            // reuse the 30-color entry. An index past the entry's length wraps on that length.
            int[] colors = (int[])CDUtils.OFFICE_PALETTE_DICT[29];
            if (dataCount <= 30)
            {
                // With a dataCount of 0 or less, dataCount - 1 is a negative key.
                colors = (int[])CDUtils.OFFICE_PALETTE_DICT[dataCount - 1];
            }
            // Index wraps on dataCount: with 5 data points, index 7 picks color 2 of the 5-color
            // palette.
            return colors[(dataCount == -1) ? 0 : index % dataCount % colors.Length];
		}


        /// <summary>
        /// Determines if the chart style fill is valid. 
        /// </summary>
        /// <returns></returns>
        //
        private bool isDataPointStyleFillValid()
        {
            // This is true when the style gives no usable fill or the fill is already set; the
            // method returns its negation, so a styled fill is cloned only when all parts exist
            // and the fill is not set.
            bool valid = this.chart.getChartStyle() == null
                || this.chart.getChartStyle().dataPointStyle == null || this.chart.getChartStyle().dataPointStyle.shapeProps == null || this.chart.getChartStyle().dataPointStyle.shapeProps.getFill() == null
                || this.chart.getChartStyle().dataPointStyle.shapeProps.isFillSet();

            return !valid;
        }
	}
}
