/*
 * Represents one chart point as an ordered list of two or three coordinate values: x first, then
 * y, and z if given. Each indexed accessor fetches the coordinate at that position and passes the
 * call on to its ChartCoordinateValue, so index 0 is x, 1 is y and 2 is z, and an index at or past
 * getLength() fails in the list lookup. compareTo orders points by their raw values starting at y,
 * which is the order that sorting a series relies on. Color and error bars are not carried, and
 * their getters return null.
 */
using System.Runtime.CompilerServices;
using IKVM.Attributes;
using IKVM.Runtime;
using ikvm.@internal;
using java.lang;
using java.util;
using net.obteren.env;
using net.obteren.util.datetime;
using Exception = System.Exception;

namespace net.obteren.chart
{
    [Implements(new string[]
    {
        "net.obteren.chart.ChartPlotPoint",
        "java.lang.Comparable"
    })]
    public class StandardChartPlotPoint : Object, ChartPlotPoint, Comparable
    {
        private static Logger log;

        // Holds the coordinates in constructor order; its size, 2 or 3, is the point's length.
        internal ArrayList values;

        [MethodImpl(MethodImplOptions.NoInlining)]
        [LineNumberTable(new byte[]
        {
            159, 191, 102, 103, 108
        })]
        private void throwTypeException()
        {
            // Shared by both constructors so that the type error is logged as fatal and thrown the
            // same way in each.
            string text = "Only StandardChartCoordinateValue can be added to StandardChartPlotPoint.";
            RuntimeException ex = new RuntimeException(text);
            StandardChartPlotPoint.log.fatal(text, (System.Exception)ex);
            throw ex;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        [LineNumberTable(64)]
        public virtual object getObject(int ind)
        {
            // Returns the raw stored value, not a converted one; isNull and compareTo test this
            // value.
            return ((ChartCoordinateValue)this.values.get(ind)).getObject();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        [LineNumberTable(new byte[]
        {
            159, 167, 104, 112, 102, 107, 109, 109
        })]
        public StandardChartPlotPoint(ChartCoordinateValue x, ChartCoordinateValue y)
        {
            // The parameters are already typed, so this test fails only for null arguments:
            // passing a null coordinate throws instead of storing it.
            if (!(x is ChartCoordinateValue) || !(y is ChartCoordinateValue))
                throwTypeException();
            this.values = new ArrayList();
            this.values.add((object)x);
            this.values.add((object)y);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        [LineNumberTable(new byte[]
        {
            159, 181, 104, 120, 102, 107, 109, 109,
            109
        })]
        public StandardChartPlotPoint(ChartCoordinateValue x, ChartCoordinateValue y, ChartCoordinateValue z)
        {
            if (!(x is ChartCoordinateValue) || !(y is ChartCoordinateValue) || !(z is ChartCoordinateValue))
                throwTypeException();
            this.values = new ArrayList();
            this.values.add((object)x);
            this.values.add((object)y);
            this.values.add((object)z);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        [LineNumberTable(60)]
        public virtual int getType(int ind)
        {
            return ((ChartCoordinateValue)this.values.get(ind)).getType();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        [Throws(new string[] { "net.obteren.util.IllegalOperationException" })]
        [LineNumberTable(68)]
        public virtual string getString(int ind)
        {
            return ((ChartCoordinateValue)this.values.get(ind)).getString();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        [Throws(new string[] { "net.obteren.util.IllegalOperationException" })]
        [LineNumberTable(72)]
        public virtual Number getNumber(int ind)
        {
            return ((ChartCoordinateValue)this.values.get(ind)).getNumber();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        [LineNumberTable(76)]
        [Throws(new string[] { "net.obteren.util.IllegalOperationException" })]
        public virtual double getDouble(int ind)
        {
            return ((ChartCoordinateValue)this.values.get(ind)).getDouble();
        }

        [LineNumberTable(80)]
        [MethodImpl(MethodImplOptions.NoInlining)]
        [Throws(new string[] { "net.obteren.util.IllegalOperationException" })]
        public virtual long getLong(int ind)
        {
            return ((ChartCoordinateValue)this.values.get(ind)).getLong();
        }

        [Throws(new string[] { "net.obteren.util.IllegalOperationException" })]
        [MethodImpl(MethodImplOptions.NoInlining)]
        [LineNumberTable(84)]
        public virtual IxriZa getDate(int ind)
        {
            return ((ChartCoordinateValue)this.values.get(ind)).getDate();
        }

        [LineNumberTable(88)]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual bool isNull(int ind)
        {
            // True only when the coordinate's raw value is null; empty text still counts as
            // present.
            return (getObject(ind) != null ? 0 : 1) != 0;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        [LineNumberTable(92)]
        public virtual int getLength()
        {
            return this.values.size();
        }

        public virtual Integer getColor()
        {
            return null;
        }

        public virtual Double getErrUp()
        {
            return null;
        }

        public virtual Double getErrDown()
        {
            return null;
        }

        [LineNumberTable(new byte[]
        {
            64, 107, 106, 107, 105, 127, 6, 97
        })]
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static Number stringToNumber(string s)
        {
            try
            {
                if (s == null || String.instancehelper_length(s) == 0)
                    return (Number)Long.valueOf(0L);
                if (String.instancehelper_indexOf(s, 46) == -1)
                    return (Number)Long.decode(s);
                Double d = Double.valueOf(s);
                return (Number)d;
            }
            catch (java.lang.Exception ex)
            {
                string text = new StringBuilder().append("Could not convert ").append(s).append(" to a number")
                    .toString();
                throw new IllegalArgumentException(text, (System.Exception)ex);
            }
        }

        [LineNumberTable(new byte[]
        {
            82, 104, 98, 103, 124, 137, 127, 7,
            101, 130, 127, 16, 104, 98, 104, 226, 54, 233,
            76
        })]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual int compareTo(object o)
        {
            // An argument that is not a StandardChartPlotPoint compares as equal instead of
            // throwing.
            if (!(o is StandardChartPlotPoint))
                return 0;
            StandardChartPlotPoint standardChartPlotPoint = (StandardChartPlotPoint)o;
            // Only the positions that both points have are compared, so a 2D point against a 3D
            // point compares y alone.
            int num = Math.min(this.values.size(), standardChartPlotPoint.values.size());
            // The loop starts at 1, so x never affects the order: y decides first, and z only
            // breaks ties.
            for (int i = 1; i < num; i++)
            {
                // If either raw value is not a Number, for example text, the comparison stops here
                // and reports the points as equal.
                if (!(this.getObject(i) is Number) || !(standardChartPlotPoint.getObject(i) is Number))
                {
                    TRAP.trap();
                    return 0;
                }

                // Example: this point's y of 3.0 against the other's 5.0 gives -2.0, so this point
                // sorts first with -1.
                double num2 = (double)((Number)this.getObject(i)).doubleValue() -
                              ((Number)standardChartPlotPoint.getObject(i)).doubleValue();
                if (num2 < 0.0)
                    return -1;
                if (num2 > 0.0)
                    return 1;
            }

            return 0;
        }

        [LineNumberTable(16)]
        static StandardChartPlotPoint()
        {
            StandardChartPlotPoint.log = Logger.getLogger(ClassLiteral<StandardChartPlotPoint>.Value);
        }

        // Lets .NET sorting and comparison use the same ordering as compareTo.
        int System.IComparable.CompareTo(object obj)
        {
            return this.compareTo(obj);
        }
    }
}
