using System;
using System.Runtime.CompilerServices;
using IKVM.Attributes;

namespace net.obteren.chart
{
    /**
     * Measure things on the chart.
     */
    public abstract class ChartElementMeasurer : java.lang.Object
    {
        /// <summary>
        /// This is the parsed chart that all measurements read their legend and axis settings from.
        /// It is set once by the constructor.
        /// </summary>
        protected internal net.obteren.chart.chartml.ChartML chartml;

        /// <summary>
        /// The implementation decides the units, but the result is added straight onto the pixel
        /// margins in getPlotAreaMargins.
        /// </summary>
        public abstract java.awt.Dimension measureLegend(net.obteren.chart.chartml.Legend l);

        public abstract java.awt.Dimension measureText(net.obteren.format.drawingml.text.TextProperties tp, string str);

        public abstract java.awt.Dimension measureText(net.obteren.format.drawingml.text.TextProperties tp, string str, int i);

        /**
     * Gets the margins of the plot area.
     *
     * @return the plot area margins.
     */
        [LineNumberTable(new byte[]
                     {
                         159,
                         179,
                         113,
                         113,
                         113,
                         145,
                         134,
                         114,
                         127,
                         6,
                         145,
                         109,
                         121,
                         109,
                         127,
                         17,
                         109,
                         118,
                         109,
                         244,
                         69
                     })]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual Margins getPlotAreaMargins()
        {
            chartml.getXYChartProps().getVertAxLeft();
            chartml.getXYChartProps().getVertAxRight();
            chartml.getXYChartProps().getHorzAxBot();
            chartml.getXYChartProps().getHorzAxTop();
            // Plot area is exactly as large as the axis's requires. Start at top-left of chart (0, 0) and make width and
            // height as large as the chart - axis width and height. Then add on margins for legend and title if they
            // are set to overlay chart.
            Margins margins = new Margins();
            // The legend is measured even when the chart has no legend, so measureLegend must
            // accept whatever getLegend returns in that case.
            java.awt.Dimension dimension = measureLegend(chartml.getLegend());
            // An overlay legend is drawn on top of the plot area and takes no room, so only a
            // non-overlay legend adds to a margin.
            if (chartml.hasLegend() && !chartml.getLegend().isLegendOverlay())
            {
                // Only "r", "l", "t" and "b" change a margin; any other or missing position leaves
                // all four margins at zero.
                string legendPos = chartml.getLegend().getLegendPos();
                if ("r".Equals(legendPos))
                {
                    // Only the legend width counts here, because a side legend takes horizontal
                    // room and leaves the plot height alone.
                    margins.right += dimension.getWidth();
                }
                else if ("l".Equals(legendPos))
                {
                    // A left legend also adds a fixed extra amount converted by CDUtils.inToPx and
                    // truncated to int. A right legend gets no such extra.
                    margins.left += dimension.getWidth() + (int) net.obteren.chart.chartdirector.CDUtils.inToPx(0.14583333333333334, 300);
                }
                else if ("t".Equals(legendPos))
                {
                    // A legend above or below takes vertical room, so only its height is added.
                    margins.top += dimension.getHeight();
                }
                else if ("b".Equals(legendPos))
                {
                    margins.bottom += dimension.getHeight();
                }
            }
            // With no legend, or an overlay legend, every side of the returned margins is 0.
            return margins;
        }

        [LineNumberTable(new byte[]
                     {
                         159,
                         168,
                         104,
                         103
                     })]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public ChartElementMeasurer(net.obteren.chart.chartml.ChartML chartml)
        {
            this.chartml = chartml;
        }

        /**
     * Gets the plot area of the chart. This is the rectangle (within the chart rectangle) of where the axes are plotted.
     *
     * @param chartSize the size of the chart. Only the width and height are used though.
     * @return the plot area rectangle.
     */
        [LineNumberTable(new byte[]
                     {
                         14,
                         127,
                         7,
                         103,
                         123,
                         155
                     })]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual java.awt.geom.Rectangle2D.Double getPlotAreaRect(java.awt.Dimension chartSize)
        {
            // The rectangle always starts at (0, 0). Only its size is reduced by the margins, not
            // its origin.
            java.awt.geom.Rectangle2D.Double rectangle2d = new java.awt.geom.Rectangle2D.Double(0.0, 0.0,
                (double) chartSize.getWidth(), (double) chartSize.getHeight() / 2.0);
            // The margins are worked out again on every call rather than cached, so they follow
            // the current legend state of the ChartML.
            Margins margins = getPlotAreaMargins();
            // Nothing clamps the result, so margins wider than the chart give a negative width.
            // For example, width 400 with left 120 and right 300 gives -20.
            rectangle2d.width = rectangle2d.width - margins.left - margins.right;
            // Like the width, the height can go negative if the top and bottom margins exceed it.
            rectangle2d.height = rectangle2d.height - margins.bottom - margins.top;
            return rectangle2d;
        }

        /**
     * Class to hold information about how much space is used by axes, the plot area, the chart area,
     * legends and titles.
     */
        public class Margins : java.lang.Object
        {
            /**
         * The left margin in px
         */
            public double left;

            /**
         * The right margin in px
         */
            public double right;

            /**
         * The top margin in px
         */
            public double top;

            /**
         * The bottom margin in px
         */
            public double bottom;

            [LineNumberTable(new byte[]
                         {
                             28,
                             104,
                             108,
                             108,
                             108,
                             108
                         })]
            [MethodImpl(MethodImplOptions.NoInlining)]
            public Margins()
            {
                this.left = 0.0;
                this.right = 0.0;
                this.top = 0.0;
                this.bottom = 0.0;
            }

            /// <summary>
            /// The parameter order is right, left, top, bottom, not the order of the fields.
            /// Swapping arguments silently mirrors the horizontal margins.
            /// </summary>
            [LineNumberTable(new byte[]
                         {
                             35,
                             104,
                             105,
                             105,
                             105,
                             106
                         })]
            [MethodImpl(MethodImplOptions.NoInlining)]
            public Margins(int right, int left, int top, int bottom)
            {
                this.right = right;
                this.left = left;
                this.top = top;
                this.bottom = bottom;
            }

            /**
         * Create a new Margins class that is a combination of this one and one passed as an argument.
         *
         * @return the new combined margins.
         */
            [LineNumberTable(new byte[]
                         {
                             43,
                             102,
                             116,
                             116,
                             116,
                             116
                         })]
            [MethodImpl(MethodImplOptions.NoInlining)]
            public virtual Margins combine(Margins margins)
            {
                // Both operands are left unchanged, and each side of the result is the sum of the
                // two. For example, left 10 combined with left 5 gives left 15.
                Margins margins1 = new Margins();
                // The argument must not be null, because its fields are read directly.
                margins1.left = this.left + margins.left;
                margins1.right = this.right + margins.right;
                margins1.top = this.top + margins.top;
                margins1.bottom = this.bottom + margins.bottom;
                return margins1;
            }
        }
    }
}
