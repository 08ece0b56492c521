/*
 * Holds one chart series: its plot points plus display settings such as title, colors, dash, line
 * and marker flags, and shape properties. The constructor checks that every plot point is a
 * StandardChartPlotPoint, trims the text settings and keeps the caller's list. sortPlotPoints
 * therefore sorts that same list in place through StandardChartPlotPoint.compareTo. getColType
 * scans the points for the first one that reports a type for a column, which StandardGraphDataSet
 * uses to describe its columns. Fill and border colors can be replaced later; the other settings
 * keep their constructor values.
 */
using System.Runtime.CompilerServices;
using IKVM.Attributes;
using IKVM.Runtime;
using ikvm.@internal;
using java.lang;
using java.util;
using net.obteren.env;
using net.obteren.format.drawingml.shape;
using Exception = System.Exception;

namespace net.obteren.chart
{
    public class StandardChartSeries : Object, ChartSeries
    {
        /// <summary>
        /// This is the same list object the caller passed in, so sorting it here reorders it for
        /// the caller too.
        /// </summary>
        private List plotPoints;

        private string axisSide;

        private string title;

        private string fillColor;

        private string borderColor;

        private string dash;

        private bool lineOn;

        private string lineWeight;

        private string smoothProp;

        private bool lineMarkerOn;

        private byte[] symbol;

        private string uid;

        private ShapeProps shapeProps;

        /// <summary>
        /// Position stored by setOrder; it is 0 until set.
        /// </summary>
        private int order;

        private static Logger log;

        [MethodImpl(MethodImplOptions.NoInlining)]
        [LineNumberTable(156)]
        public virtual ChartPlotPoint[] getPlotPoints()
        {
            // Each call copies the list, in its current order, into a new array.
            return (ChartPlotPoint[])(object[])this.plotPoints.toArray((object[])((ChartPlotPoint[])new ChartPlotPoint[
                this.plotPoints.size()]));
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        [LineNumberTable(new byte[]
        {
            159, 125, 102, 104, 112, 109, 103, 105,
            110, 168, 136, 103, 114, 114, 116, 116, 103, 116,
            116, 103, 104, 104, 104
        })]
        public StandardChartSeries(string axisSide, string title, string fillColor, string borderColor, string dash,
            bool isLineOn, string lineWeight, string smoothProp, bool isLineMarkerOn, byte[] symbol, string uid,
            List plotPoints, ShapeProps shapeProps)
        {
            int num = isLineOn ? 1 : 0;
            int num2 = isLineMarkerOn ? 1 : 0;
            Iterator iterator = plotPoints.iterator();
            while (iterator.hasNext())
            {
                // A null entry or any other point type fails this check; the error is logged as
                // fatal and thrown, and nothing is stored.
                if (!(iterator.next() is StandardChartPlotPoint))
                {
                    string text = "Only StandardChartPlotPoint can be added to StandardChartSeries.";
                    RuntimeException ex = new RuntimeException(text);
                    StandardChartSeries.log.fatal(text, (System.Exception)ex);
                    throw ex;
                }
            }

            this.plotPoints = plotPoints;
            this.axisSide = axisSide;
            // Text settings are trimmed and null stays null, so "  Sales " becomes "Sales";
            // axisSide and uid are stored untrimmed.
            this.title = title != null ? String.instancehelper_trim(title) : null;
            this.fillColor = fillColor != null ? String.instancehelper_trim(fillColor) : null;
            this.borderColor = borderColor != null ? String.instancehelper_trim(borderColor) : null;
            this.dash = dash != null ? String.instancehelper_trim(dash) : null;
            this.lineOn = num != 0;
            this.lineWeight = lineWeight != null ? String.instancehelper_trim(lineWeight) : null;
            this.smoothProp = smoothProp != null ? String.instancehelper_trim(smoothProp) : null;
            this.lineMarkerOn = num2 != 0;
            this.symbol = symbol;
            this.uid = uid;
            this.shapeProps = shapeProps;
        }

        public virtual string getAxisSide()
        {
            return this.axisSide;
        }

        public virtual string getTitle()
        {
            return this.title;
        }

        /// <summary>
        /// Unlike the constructor, this setter and setBorderColor store the value untrimmed.
        /// </summary>
        public virtual void setFillColor(string c)
        {
            this.fillColor = c;
        }

        public virtual string getFillColor()
        {
            return this.fillColor;
        }

        public virtual void setBorderColor(string c)
        {
            this.borderColor = c;
        }

        public virtual string getBorderColor()
        {
            return this.borderColor;
        }

        public virtual string getDash()
        {
            return this.dash;
        }

        public virtual bool isLineOn()
        {
            return this.lineOn;
        }

        public virtual string getLineWeight()
        {
            return this.lineWeight;
        }

        public virtual string getSmoothProp()
        {
            return this.smoothProp;
        }

        public virtual bool isLineMarkerOn()
        {
            return this.lineMarkerOn;
        }

        public virtual byte[] getSymbol()
        {
            return this.symbol;
        }

        public virtual string getUID()
        {
            return this.uid;
        }

        public virtual string getOHLCV()
        {
            return "";
        }

        public virtual void addPlotPoint(ChartPlotPoint[] plotPoints, bool shouldSumRows)
        {
        }

        [LineNumberTable(new byte[]
        {
            114, 109
        })]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual void sortPlotPoints()
        {
            // Points are ordered by y, then z, through StandardChartPlotPoint.compareTo;
            // Collections.sort is stable, so points that compare equal keep their relative order.
            Collections.sort(this.plotPoints);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        [LineNumberTable(new byte[]
        {
            118, 98, 98, 130, 114, 99, 104, 100,
            114
        })]
        public virtual int getColType(int col)
        {
            // -1 means no type has been found yet; it is also the result when no point supplies
            // one.
            int num = -1;
            int num2 = 0;
            ChartPlotPoint chartPlotPoint;
            do
            {
                // Needs at least one plot point, because get(0) runs before the size check. The
                // loop stops at the first point whose type is not -1, so points reporting -1 and
                // then 3 give 3.
                chartPlotPoint = (ChartPlotPoint)this.plotPoints.get(num2);
                if (chartPlotPoint != null)
                    num = chartPlotPoint.getType(col);
                num2++;
            } while (num == -1 && num2 < this.plotPoints.size());

            return num;
        }

        public virtual void setOrder(int o)
        {
            this.order = o;
        }

        public virtual int getOrder()
        {
            return this.order;
        }

        public virtual ShapeProps getShapeProps()
        {
            return this.shapeProps;
        }

        [LineNumberTable(66)]
        static StandardChartSeries()
        {
            StandardChartSeries.log = Logger.getLogger(ClassLiteral<StandardChartSeries>.Value);
        }
    }
}
