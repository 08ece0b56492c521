/*
 * Nested helpers of ChartUtils that carry chart data and place scatter axes. DataGraph is built
 * from a GraphDataSet: it copies the type and axis-side settings, picks an AxisSet through
 * AxisSetFactory and sets that set's sides, and then receives DataSeries objects that are lists of
 * DataRow values. ScatterAxisSet keeps one id, side and reuse flag for its X and Y axes. fromChart
 * or fromAxisSet fill those slots from existing chart XML or from another set, and doAxes then
 * writes whatever axes are still missing and adds both axis ids to the view.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace net.obteren.format
{

using ArrayUtils = net.obteren.util.ArrayUtils;
using IxriZa = net.obteren.util.datetime.IxriZa;
using ObterenWrapper = net.obteren.env.ObterenWrapper;
using ChartColumnMetaData = net.obteren.chart.ChartColumnMetaData;
using GraphDataSet = net.obteren.chart.GraphDataSet;
using TinyElement = net.obteren.env.xml.TinyElement;
using TinyList = net.obteren.env.xml.TinyList;


/// <summary>
/// Litte chart helpers used by both docx and odt.
/// </summary>
public partial class ChartUtils : java.lang.Object
{
    /// <summary>
    /// Holds a series within a chart.
    /// </summary>
    public class DataSeries : java.lang.Object
    {
    

        /// <summary>
        /// Orders rows by the date in column 0, whose actual value must unbox to a IxriZa.
        /// A null row compares equal to anything, so it stays where the stable sort leaves it.
        /// </summary>
        internal class DateComparator : IComparer<DataRow>
        {
            /// <summary>
            /// Returns 0 when either row is null, so a null row never moves relative to its
            /// neighbours. Otherwise it casts the unboxed column-0 value of the first row to IxriZa
            /// and compares it with the other row's unboxed value; any other type makes the cast
            /// throw InvalidCastException.
            /// </summary>
            public int Compare(DataRow ra, DataRow rb)
            {
                if (ReferenceEquals(ra, null) || ReferenceEquals(rb, null))
                    return 0;

                return ((IxriZa)ObterenWrapper.unbox(ra.getColumnActualVal(0))).compareTo(ObterenWrapper.unbox(rb.getColumnActualVal(0)));
            }
        }

        /// <summary>
        /// Title and ohlvc are stored as passed to the constructor and are never changed here; rows
        /// keeps insertion order until sortDates or insertNullData reorders it.
        /// </summary>
        internal string title;
        internal string ohlvc;
        private List<DataRow> rows;
        /// <summary>
        /// Sorts the rows in the series - needed if OHLCV. </summary>
        public virtual void sortDates()
        {

            // OrderBy is a stable sort, so rows with equal dates keep their relative order; the
            // sorted result replaces the rows field with a new list.
            rows = rows.OrderBy(row => row, new DateComparator()).ToList();
        }


        internal DataSeries(string titleAdd, string ohlvcAdd)
        {
            this.title = titleAdd;
            this.ohlvc = ohlvcAdd;
            this.rows = new List<DataRow>();
        }

        /// <summary>
        /// Add a row to the series. </summary>
        /// <param name="row">  the row - which contains the data </param>
        public virtual void addRow(DataRow row)
        {
            rows.Add(row);
        }

        /// <summary>
        /// Returns index of row with the indicated label.
        /// </summary>
        /// <param name="label">  the target label </param>
        /// <returns> the index, -1 if not found. </returns>
        public virtual int indexOf(string label)
        {
            // Linear scan that returns the first row whose column-0 string equals the label. Rows
            // with a null label are skipped, and a null label argument never matches, so it yields
            // -1.
            for (int row = 0; row < rows.Count; row++)
            {

                string rowLabel = this.getRow(row).getColumnStringVal(0);
                if (rowLabel != null && rowLabel.Equals(label))
                    return row;
            }

            return -1;
        }

        /// <summary>
        /// Inserts empty (null) data in the series.
        /// </summary>
        /// <param name="indexInsert">  where to insert the data. </param>
        /// <param name="label">        the data label </param>
        /// <param name="actualVal">    the data value </param>
        public virtual void insertNullData(int indexInsert, string label, object actualVal)
        {
            // The column count is taken from row 0, so the series must already hold a row; on an
            // empty list getRow(0) throws, which is why the overload that takes numCols exists.
            // indexInsert may range from 0 to the current row count, and the count itself appends
            // the row.
            int numCols = getRow(0).getNumColumns();
            // Only column 0 carries the label and value; every other column gets null for both
            // string and actual value, and the error bars stay null.
            DataRow row = new DataRow(numCols);
            row.setColumnValue(0, label, actualVal);
            for (int i = 1; i < numCols; i++)
                row.setColumnValue(i, null, null);
            rows.Insert(indexInsert, row);
        }

        /// <summary>
        /// Add a row to the series.
        /// </summary>
        /// <param name="index">  the row index </param>
        /// <returns>  the value </returns>
        public virtual DataRow getRow(int index)
        {
            // Throws ArgumentOutOfRangeException for an index outside 0 to getNumRows()-1.
            return rows[index];
        }

        /// <summary>
        /// Inserts empty (null) data in the series that has no data (no categories) - i.e. a dummy row.
        /// </summary>
        /// <param name="indexInsert">  where to insert the data. </param>
        /// <param name="label">        the data label </param>
        /// <param name="actualVal">    the data value </param>
        public virtual void insertNullData(int indexInsert, string label, object actualVal, int numCols)
        {
            // Same row shape as the other overload, but the caller supplies the column count, so
            // this also works on a series with no rows.
            DataRow row = new DataRow(numCols);
            row.setColumnValue(0, label, actualVal);
            for (int i = 1; i < numCols; i++)
                row.setColumnValue(i, null, null);
            rows.Insert(indexInsert, row);
        }

        /// <summary>
        /// Return the number of rows in the series.
        /// </summary>
        /// <returns>  the value </returns>
        public virtual int getNumRows()
        {
            return rows.Count;
        }

        /// <summary>
        /// Check if the series contains any error bar data.
        /// </summary>
        /// <returns> if any error bar data </returns>
        public virtual bool hasErrorBars()
        {
            // Only row 0 is checked, so the answer assumes all rows either have error bars or lack
            // them; an empty series reports false.
            return rows.Count > 0 && getRow(0).getErrUp() != null;
        }

        /// <summary>
        /// Get the large (top) error bars for the series (same order as <code>getRowIndexs()</code>).
        /// </summary>
        /// <returns>  the value </returns>
        public virtual double[] getErrUps()
        {
            // Each row must have errUp set, since doubleValue is called on it without a null
            // check; the result has one entry per row in row order.
            double[] ret = new double[rows.Count];
            for (int i = 0; i < rows.Count; i++)
                ret[i] = (double)getRow(i).getErrUp().doubleValue();
            return ret;
        }

        /// <summary>
        /// Get the small (bottom) error bars for the series (same order as <code>getRowIndexs()</code>).
        /// </summary>
        /// <returns>  the value </returns>
        public virtual double[] getErrDowns()
        {
            // As with getErrUps, every row needs a non-null errDown.
            double[] ret = new double[rows.Count];
            for (int i = 0; i < rows.Count; i++)
                ret[i] = (double)getRow(i).getErrDown().doubleValue();
            return ret;
        }

        /// <summary>
        /// Return the number of rows in the series (since no category all rows have data).
        /// </summary>
        /// <returns>  the value </returns>
        public virtual int getNumAllRows()
        {
            // Returns the same count as getNumRows.
            return rows.Count;
        }
    }

    /// <summary>
    /// Holds a data row (composed of a label and a list of columns).
    /// </summary>
    public class DataRow : java.lang.Object
    {
        /// <summary>
        /// Both arrays get the same length, which getNumColumns reports; errUp and errDown stay
        /// null until setErrorBars is called.
        /// </summary>
        internal DataRow(int numCols)
        {
            this.columnStringVals = new string[numCols];
            this.columnActualVals = new object[numCols];
        }

        public virtual void setErrorBars(java.lang.Double errUp, java.lang.Double errDown)
        {
            this.errUp = errUp;
            this.errDown = errDown;
        }

        /// <summary>
        /// The index must be below the column count given to the constructor; the string and actual
        /// value are stored side by side at that index.
        /// </summary>
        public virtual void setColumnValue(int index, string stringVal, object actualVal)
        {
            columnStringVals[index] = stringVal;
            columnActualVals[index] = actualVal;
        }

        public virtual string getColumnStringVal(int index)
        {
            return columnStringVals[index];
        }

        public virtual object getColumnActualVal(int index)
        {
            return columnActualVals[index];
        }

        public virtual int getNumColumns()
        {
            return columnStringVals.Length;
        }
        internal string[] columnStringVals;
        private object[] columnActualVals;
        private java.lang.Double errUp;
        private java.lang.Double errDown;

        public virtual java.lang.Double getErrUp()
        {
            return errUp;
        }

        public virtual java.lang.Double getErrDown()
        {
            return errDown;
        }
    }

    /// <summary>
    /// Holds a chart.
    /// </summary>
    public class DataGraph : java.lang.Object
    {
        internal int numColumns;
        private string graphBaseType;
        private string graphSubtype;
        private string graphYAxSide;
        private string graphXAxSide;
        private string dateRange;
        internal ChartColumnMetaData[] meta;
        internal AxisSet axisSet;
        internal List<DataSeries> series;

        public virtual int getNumSeries()
        {
            return series.Count;
        }

        public virtual DataSeries getSeries(int index)
        {
            return (DataSeries)series[index];
        }

        internal DataGraph(GraphDataSet dataGraph)
        {
            // One fewer than the data set's column count, for example 4 gives 3; meta is sized to
            // this number and handed to the axis set below.
            numColumns = dataGraph.getNumColumns() - 1;
            graphBaseType = dataGraph.getGraphBaseType();
            graphSubtype = dataGraph.getGraphSubtype();
            graphYAxSide = dataGraph.getGraphYAxSide();
            graphXAxSide = dataGraph.getGraphXAxSide();
            dateRange = dataGraph.getDateRange();
            meta = new ChartColumnMetaData[numColumns];
            // The factory may return null, and in that case no axis set is configured; only
            // XYCatAxisSet and ScatterAxisSet get sides here.
            axisSet = AxisSetFactory.create(ChartUtils.chartmlType(graphBaseType));
            if (axisSet != null)
                axisSet.setInDataGraph(true);
            string axisSide;
            if (axisSet is XYCatAxisSet)
            {
                string majorAxisSide;
                // For non-bar charts the Y side is "l" only when graphYAxSide is exactly "left",
                // otherwise "r", and the X side is "b" only for "bottom", otherwise "t". Bar
                // charts swap the letter pairs: Y "left" and X "bottom" give axisSide "b" and
                // majorAxisSide "l".
                if (!"bar".Equals(graphBaseType))
                {
                    axisSide = !"left".Equals(graphYAxSide) ? "r" : "l";
                    majorAxisSide = !"bottom".Equals(graphXAxSide) ? "t" : "b";
                    ((XYCatAxisSet)axisSet).ctor(meta, majorAxisSide, axisSide);
                }
                else
                {
                    axisSide = !"left".Equals(graphYAxSide) ? "t" : "b";
                    majorAxisSide = !"bottom".Equals(graphXAxSide) ? "r" : "l";
                    ((XYCatAxisSet)axisSet).ctor(meta, majorAxisSide, axisSide);
                }
            }
            else if (axisSet is ScatterAxisSet)
            {
                // Scatter charts always put the first axis at "b"; only the second axis side
                // follows graphYAxSide.
                axisSide = !"left".Equals(graphYAxSide) ? "r" : "l";
                ((ScatterAxisSet)axisSet).ctor(meta, "b", axisSide);
            }

            series = new List<DataSeries>();
        }

        public virtual string getGraphYAxSide()
        {
            return graphYAxSide;
        }

        public virtual string getDateRange()
        {
            return dateRange;
        }

        public virtual string getGraphXAxSide()
        {
            return graphXAxSide;
        }

        public virtual string getGraphBaseType()
        {
            return graphBaseType;
        }

        public virtual string getGraphSubtype()
        {
            return graphSubtype;
        }

        public virtual string getGraphFullType()
        {
            // For example, a base type of "bar" and a subtype of "stacked" give "bar:stacked"; a
            // null part is appended as empty.
            return new StringBuilder().Append(graphBaseType).Append(":").Append(graphSubtype).ToString();
        }

        /// <summary>
        /// Add a series to a graph. </summary>
        /// <param name="seriesAdd">  the series - which contains the data </param>
        public virtual void addSeries(DataSeries seriesAdd)
        {
            series.Add(seriesAdd);
        }
    }



    internal class ScatterAxisSet : AxisSet
    {
        /// <summary>
        /// Every per-axis array is sized NUM_AX and indexed with X_AX (0) or Y_AX (1); a null id
        /// means that axis has not been assigned yet.
        /// </summary>
        private const int NUM_AX = 2;
        protected internal const int X_AX = 0;
        protected internal const int Y_AX = 1;
        protected internal string[] axIDs;
        protected internal ChartColumnMetaData[] colMetadata;
        protected internal string[] axisSides;
        protected internal bool[] axisReuse;
        /// <summary>
        /// Stores the metadata array by reference and the two requested sides; the per-axis arrays
        /// must already exist, which both constructors ensure before this runs.
        /// </summary>
        public virtual void ctor(ChartColumnMetaData[] chartColumnMetaDataArray, string majorAxisSides, string minorAxisSides)
        {
            colMetadata = chartColumnMetaDataArray;
            axisSides[X_AX] = majorAxisSides;
            axisSides[Y_AX] = minorAxisSides;
        }
        /// <summary>
        /// Returns true only when the element's local name equals CHARTML_AX_VAL and the requested
        /// axis does not conflict on side. A conflict needs a known side and a known c:axPos that
        /// differ: a wanted X side "b" against axPos "t" is rejected, while a null side or a
        /// missing axPos still matches.
        /// </summary>
        protected internal static bool isCompatible(int axisNum, TinyElement element, ChartColumnMetaData chartColumnMetaData, string[] axisSides)
        {
            element.getLocalName();
            string axPos = null;
            TinyElement axPosElement = (TinyElement)element.selectSingleNode("c", ChartUtils.CHART_NAMESPACE, "c:axPos");
            if (axPosElement != null)
                axPos = axPosElement.getAttribute("val");
            int matchesX = axisSides[X_AX] != null && axPos != null && !axisSides[X_AX].Equals(axPos) ? 0 : 1;
            int matchesY = axisSides[Y_AX] != null && axPos != null && !axisSides[Y_AX].Equals(axPos) ? 0 : 1;
            int compatible = !CHARTML_AX_VAL.Equals(element.getLocalName()) || (axisNum != X_AX || matchesX == 0) && (axisNum != Y_AX || matchesY == 0) ? 0 : 1;
            return compatible != 0;
        }
        /// <summary>
        /// Copies the other set's id into each slot that is still null, provided the sides do not
        /// conflict. The axis counts as reused only when the other set is not marked as in a data
        /// graph, and only a reused id is taken off axesToRemove.
        /// </summary>
        protected internal virtual void fromAxisSet(ScatterAxisSet scatterAxisSet, java.util.List axesToRemove, int numAx)
        {
            for (int axisNum = 0; axisNum < numAx; ++axisNum)
            {
                if (axIDs[axisNum] == null && this.isCompatible(axisNum, scatterAxisSet))
                {
                    axIDs[axisNum] = scatterAxisSet.axIDs[axisNum];
                    axisReuse[axisNum] = !scatterAxisSet.inDataGraph();
                    if (axisReuse[axisNum] && axesToRemove.contains(axIDs[axisNum]))
                        axesToRemove.remove(axIDs[axisNum]);
                }
            }
        }
        /// <summary>
        /// Two sides conflict only when both are known and differ, so a null side on either set is
        /// compatible with anything.
        /// </summary>
        protected internal virtual bool isCompatible(int axisNum, ChartUtils.ScatterAxisSet scatterAxisSet)
        {
            int result = axisSides[axisNum] != null && scatterAxisSet.axisSides[axisNum] != null && !axisSides[axisNum].Equals(scatterAxisSet.axisSides[axisNum]) ? 0 : 1;
            return result != 0;
        }
        public ScatterAxisSet()
            : base()
        {
            // Allocates the per-axis arrays with null ids, null sides and reuse set to false; a
            // set built this way keeps null sides until ctor or fromChart fills them.
            this.axIDs = new string[NUM_AX];
            this.axisSides = new string[NUM_AX];
            this.axisReuse = new bool[NUM_AX];
        }
        public ScatterAxisSet(ChartColumnMetaData[] chartColumnMetaDataArray, string majorAxisSides, string minorAxisSides)
            : base()
        {
            this.axIDs = new string[NUM_AX];
            this.axisSides = new string[NUM_AX];
            this.axisReuse = new bool[NUM_AX];
            this.ctor(chartColumnMetaDataArray, majorAxisSides, minorAxisSides);
        }
        /// <summary>
        /// The view must contain at least two c:axId children, because iterator.next is called
        /// twice without a check. The first id is matched to the X axis and the second to the Y
        /// axis, and each is looked up as a chart child that has that axId and a c:axPos.
        /// </summary>
        public override void fromChart(TinyElement chart, TinyElement view, java.util.List axesToRemove)
        {
            TinyList axIdNodes = view.selectNodes("c", ChartUtils.CHART_NAMESPACE, "./c:axId");
            java.util.Iterator iterator = axIdNodes.iterator();
            TinyElement axIdEl = (TinyElement)iterator.next();
            string axId = axIdEl.getAttribute("val");
            TinyElement el = (TinyElement)chart.selectSingleNode("c", ChartUtils.CHART_NAMESPACE, "./*[c:axId/@val='" + axId + "' and c:axPos]");
            // When the axis is compatible, its id is kept and marked as reused. A side that was
            // not yet set is taken from the element's axPos, and the id is removed from
            // axesToRemove when that list is given and contains it.
            if (isCompatible(X_AX, el, !ArrayUtils.isNullOrShort(colMetadata, 1) ? colMetadata[X_AX] : null, axisSides))
            {
                this.axIDs[X_AX] = axId;
                this.axisReuse[X_AX] = true;
                if (this.axisSides[X_AX] == null)
                {
                    TinyElement axPosEl = (TinyElement)el.selectSingleNode("c", ChartUtils.CHART_NAMESPACE, "c:axPos");
                    string axPos = axPosEl.getAttribute("val");
                    this.axisSides[X_AX] = axPos;
                }
                if (axesToRemove != null && axesToRemove.contains(this.axIDs[X_AX]))
                    axesToRemove.remove(this.axIDs[X_AX]);
            }
            // Repeats the X-axis steps for the second axId, filling the Y slot.
            axIdEl = (TinyElement)iterator.next();
            axId = axIdEl.getAttribute("val");
            el = (TinyElement)chart.selectSingleNode("c", ChartUtils.CHART_NAMESPACE, "./*[c:axId/@val='" + axId + "' and c:axPos]");
            if (isCompatible(Y_AX, el, !ArrayUtils.isNullOrShort(colMetadata, NUM_AX) ? colMetadata[Y_AX] : null, axisSides))
            {
                this.axIDs[Y_AX] = axId;
                this.axisReuse[Y_AX] = true;
                if (this.axisSides[Y_AX] == null)
                {
                    TinyElement axPosEl = (TinyElement)el.selectSingleNode("c", ChartUtils.CHART_NAMESPACE, "c:axPos");
                    string axPos = axPosEl.getAttribute("val");
                    this.axisSides[Y_AX] = axPos;
                }
                if (axesToRemove != null && axesToRemove.contains(this.axIDs[Y_AX]))
                    axesToRemove.remove(this.axIDs[Y_AX]);
            }
        }
        public override void fromAxisSet(AxisSet axisSet, java.util.List axesToRemove)
        {
            // Other kinds of axis set are ignored, so nothing is copied from them.
            if (!(axisSet is ScatterAxisSet))
                return;
            ScatterAxisSet scatterAxisSet = (ScatterAxisSet)axisSet;

            fromAxisSet(scatterAxisSet, axesToRemove, NUM_AX);

        }

        /// <summary>
        /// Axes that are not reused get fresh ids from getNewAxisId, and missing sides fall back to
        /// "b" and "l". Only reused axes keep their stored id, and no XML is written for them.
        /// </summary>
        public override void doAxes(TinyElement chart, TinyElement view)
        {
            int majorIsUsed = axIDs[X_AX] == null ? 0 : 1;
            int minorIsUsed = axIDs[Y_AX] == null ? 0 : 1;
            int isUsed = majorIsUsed == 0 && minorIsUsed == 0 ? 0 : 1;
            string majorAxId = !axisReuse[X_AX] ? ChartUtils.getNewAxisId() : axIDs[X_AX];
            string minorAxId = !axisReuse[Y_AX] ? ChartUtils.getNewAxisId() : axIDs[Y_AX];
            string majorAxisSide = axisSides[X_AX] != null ? axisSides[X_AX] : "b";
            string minorAxisSide = axisSides[Y_AX] != null ? axisSides[Y_AX] : "l";
            // A top X side or a right Y side becomes true in the last argument passed to doAxis.
            int majorAxisSide2 = majorAxisSide.Equals("t") ? 1 : 0;
            int minorAxisSide2 = minorAxisSide.Equals("r") ? 1 : 0;
            // If either slot already held an id, the Y axis is written before the X axis, and each
            // passes whether its own slot held an id. Otherwise the X axis comes first and both
            // pass false. Each doAxis call receives its own id followed by the other axis's id.
            if (isUsed != 0)
            {
                if (!axisReuse[Y_AX])
                {
                    ChartUtils.doAxis(chart, CHARTML_AX_VAL, minorAxId, majorAxId, minorAxisSide, minorIsUsed != 0, minorAxisSide2 != 0);
                    this.axIDs[Y_AX] = minorAxId;
                }
                if (!axisReuse[X_AX])
                {
                    ChartUtils.doAxis(chart, CHARTML_AX_VAL, majorAxId, minorAxId, majorAxisSide, majorIsUsed != 0, majorAxisSide2 != 0);
                    this.axIDs[X_AX] = majorAxId;
                }
            }
            else
            {
                if (!axisReuse[X_AX])
                {
                    ChartUtils.doAxis(chart, CHARTML_AX_VAL, majorAxId, minorAxId, majorAxisSide, false, majorAxisSide2 != 0);
                    this.axIDs[X_AX] = majorAxId;
                }
                if (!axisReuse[Y_AX])
                {
                    ChartUtils.doAxis(chart, CHARTML_AX_VAL, minorAxId, majorAxId, minorAxisSide, false, minorAxisSide2 != 0);
                    this.axIDs[Y_AX] = minorAxId;
                }
            }
            // The view always gets both ids, X first and Y second, which is the order fromChart
            // reads them back in.
            view.addElement(ChartUtils.CHART_NAMESPACE, "c:axId").addAttribute("val", majorAxId);
            view.addElement(ChartUtils.CHART_NAMESPACE, "c:axId").addAttribute("val", minorAxId);
        }
    }
    internal partial class ScatterAxisSetFactory : AxisSetFactory
    {
    }
    /// <summary>
    /// Holds the four values given to the constructor, by reference and without checks.
    /// </summary>
    internal class ChartType : java.lang.Object
    {
        internal string[] prevDataElements;
        internal string series;
        internal string[] axisData;
        internal string[] postDataElements;

        internal ChartType(string[] prevDataElements, string series, string[] axisData, string[] postDataElements)
        {
            {
                this.prevDataElements = prevDataElements;
                this.series = series;
                this.axisData = axisData;
                this.postDataElements = postDataElements;
            }
        }
    }
}
}
