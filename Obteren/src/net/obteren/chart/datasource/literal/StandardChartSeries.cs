/*
 * Stores one chart series: its points plus display settings such as axis side, title, colours,
 * dash, line and marker flags, symbol, unique id, shape properties and order. The constructor
 * first checks that every point is a StandardChartPlotPoint, then trims the text settings and
 * keeps the rest as given. Later calls read the points as an array, sort them with the points' own
 * compareTo, or look up a column's type from the first point that reports one. After construction,
 * only the fill colour, border colour and order can change.
 */
using ikvm.@internal;
using IKVM.Attributes;
using net.obteren.env;
using net.obteren.format.drawingml.shape;

using System;
using System.Runtime.CompilerServices;

namespace net.obteren.chart.datasource.literal
{
    public class StandardChartSeries : java.lang.Object, IChartSeries
    {
        /// <summary>
        /// This is the list object given to the constructor, not a copy. sortPlotPoints reorders it
        /// in place, and getPlotPoints copies from it.
        /// </summary>
        private java.util.List plotPoints;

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

        private int order;

        private static Logger log;

        [LineNumberTable(new byte[] {
            159, 122, 134, 104, 112, 109, 103, 105, 110, 168,
            136, 103, 114, 114, 116, 116, 103, 116, 116, 103,
            104, 104, 104, 104
        })]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public StandardChartSeries(string axisSide, string title, string fillColor, string borderColor, string dash,
            bool isLineOn, string lineWeight, string smoothProp, bool isLineMarkerOn, byte[] symbol, string uid,
            java.util.List plotPoints, ShapeProps shapeProps, int order)
        {
            // Points are checked before any field is set, so a list with any other kind of element
            // throws and nothing is stored. An empty list passes.
            java.util.Iterator it = plotPoints.iterator();
            while (it.hasNext())
            {
                if (it.next() is StandardChartPlotPoint) {
                    continue;
                }
                string msg = "Only StandardChartPlotPoint can be added to StandardChartSeries.";
                java.lang.RuntimeException ex = new java.lang.RuntimeException(msg);
                log.fatal(msg, ex);
                throw ex;
            }
            this.plotPoints = plotPoints;
            this.axisSide = axisSide;
            // Text settings are trimmed once here and null stays null, so " red " is stored as
            // "red". axisSide and uid are kept untrimmed.
            this.title = title != null ? java.lang.String.instancehelper_trim(title) : null;
            this.fillColor = fillColor != null ? java.lang.String.instancehelper_trim(fillColor) : null;
            this.borderColor = borderColor != null ? java.lang.String.instancehelper_trim(borderColor) : null;
            this.dash = dash != null ? java.lang.String.instancehelper_trim(dash) : null;
            lineOn = isLineOn;
            this.lineWeight = lineWeight != null ? java.lang.String.instancehelper_trim(lineWeight) : null;
            this.smoothProp = smoothProp != null ? java.lang.String.instancehelper_trim(smoothProp) : null;
            lineMarkerOn = isLineMarkerOn;
            this.symbol = symbol;
            this.uid = uid;
            this.shapeProps = shapeProps;
            this.order = order;
        }

        [LineNumberTable(170)]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual IChartPlotPoint[] getPlotPoints()
        {
            // Builds a new array on each call, so callers can change the array without touching
            // the stored list.
            return (IChartPlotPoint[])plotPoints.toArray(new IChartPlotPoint[plotPoints.size()]);
        }

        public virtual string getAxisSide()
        {
            return axisSide;
        }

        public virtual string getTitle()
        {
            return title;
        }

        public virtual void setFillColor(string c)
        {
            // Stores the value as given, without the trimming the constructor applies.
            // setBorderColor behaves the same way.
            fillColor = c;
        }

        public virtual string getFillColor()
        {
            return fillColor;
        }

        public virtual void setBorderColor(string c)
        {
            borderColor = c;
        }

        public virtual string getBorderColor()
        {
            return borderColor;
        }

        public virtual string getDash()
        {
            return dash;
        }

        public virtual bool isLineOn()
        {
            return lineOn;
        }

        public virtual string getLineWeight()
        {
            return lineWeight;
        }

        public virtual string getSmoothProp()
        {
            return smoothProp;
        }

        public virtual bool isLineMarkerOn()
        {
            return lineMarkerOn;
        }

        public virtual byte[] getSymbol()
        {
            return symbol;
        }

        public virtual string getUID()
        {
            return uid;
        }

        public virtual string getOHLCV()
        {
            // No OHLCV data is kept, so this is always the empty string.
            return "";
        }

        /// <summary>
        /// The body is empty, so the given points are not added. The series keeps only the points
        /// it was built with.
        /// </summary>
        public virtual void addPlotPoint(IChartPlotPoint[] plotPoints, bool shouldSumRows)
        {
        }

        /// <summary>
        /// Sorting relies on StandardChartPlotPoint.compareTo. The order therefore follows the
        /// points' numeric coordinates from index 1 onward, and points with non-numeric values
        /// there compare as equal.
        /// </summary>
        [LineNumberTable(new byte[] { 160, 64, 109 })]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual void sortPlotPoints()
        {
            // Sorts the stored list of points in place.
            java.util.Collections.sort(plotPoints);
        }

        [LineNumberTable(new byte[] { 160, 68, 98, 98, 130, 114, 99, 104, 100, 114 })]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual int getColType(int col)
        {
            // Starts as uninitialised and is replaced by the first type a non-null point reports
            // for this column.
            int colType = ChartColumnMetaData.DATA_TYPE_UNINITIALIZED;
            int index = 0;
            do
            {
                // Index 0 is read before the size is checked, so the series must hold at least one
                // point.
                IChartPlotPoint point = (IChartPlotPoint)plotPoints.get(index);
                if (point != null) {
                    colType = point.getType(col);
                }
                // The loop continues only while no type is known. If the first point reports
                // uninitialised and the second reports string, it stops after the second and
                // returns string. If every point is null or uninitialised, the result stays
                // uninitialised.
                index++;
            } while (colType == ChartColumnMetaData.DATA_TYPE_UNINITIALIZED && index < plotPoints.size());
            return colType;
        }

        public virtual void setOrder(int o)
        {
            order = o;
        }

        public virtual int getOrder()
        {
            return order;
        }

        public virtual ShapeProps getShapeProps()
        {
            return shapeProps;
        }

        [LineNumberTable(79)]
        static StandardChartSeries()
        {
            // Logger shared by all instances, set once when the class is initialized.
            log = Logger.getLogger(ClassLiteral<StandardChartSeries>.Value);
        }
    }
}
