/*
 * Holds a single chart point as an ordered list of two or three coordinate values: index 0 is x, 1
 * is y and 2 is z, as set by the constructors. Each indexed getter forwards to the coordinate
 * stored at that index, so that coordinate's conversion rules apply unchanged. compareTo orders
 * points by their numeric coordinates, and Collections.sort uses it when a series sorts its
 * points. Colour and error bounds are null for every point of this kind.
 */
using ikvm.@internal;
using IKVM.Attributes;
using net.obteren.env;
using net.obteren.util.datetime;

using System;
using System.Runtime.CompilerServices;

namespace net.obteren.chart.datasource.literal
{
    [Implements(new[]
    {
        "net.obteren.chart.datasource.IChartPlotPoint",
        "java.lang.Comparable"
    })]
    public class StandardChartPlotPoint : java.lang.Object, IChartPlotPoint, java.lang.Comparable
    {
        // Logger shared by all instances. It records the fatal error before the exception is
        // thrown.
        private static Logger log;

        // Coordinates in constructor order. The size (two or three) is what getLength reports, and
        // it bounds every index passed to the getters.
        [Signature("Ljava/util/ArrayList<Lnet/obteren/chart/datasource/IChartCoordinateValue;>;")]
        internal java.util.ArrayList values;

        [LineNumberTable(new byte[] { 159, 179, 104, 112, 102, 107, 109, 109 })]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public StandardChartPlotPoint(IChartCoordinateValue x, IChartCoordinateValue y)
        {
            // Both parameters already have the interface type, so this check fails only when an
            // argument is null. A null argument then throws instead of storing a null coordinate.
            if (!(x is IChartCoordinateValue) || !(y is IChartCoordinateValue)) {
                throwTypeException();
            }
            values = new java.util.ArrayList();
            values.add(x);
            values.add(y);
        }

        [LineNumberTable(new byte[] { 1, 104, 120, 102, 107, 109, 109, 109 })]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public StandardChartPlotPoint(IChartCoordinateValue x, IChartCoordinateValue y, IChartCoordinateValue z)
        {
            // Same null check as the two-value constructor, extended to z.
            if (!(x is IChartCoordinateValue) || !(y is IChartCoordinateValue) || !(z is IChartCoordinateValue)) {
                throwTypeException();
            }
            values = new java.util.ArrayList();
            values.add(x);
            values.add(y);
            values.add(z);
        }

        // Logs the failure as fatal and then throws it. It never returns normally, so the
        // constructors reach their list setup only when the check passed.
        [LineNumberTable(new byte[] { 11, 102, 103, 108 })]
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void throwTypeException()
        {
            string msg = "Only StandardChartCoordinateValue can be added to StandardChartPlotPoint.";
            java.lang.RuntimeException ex = new java.lang.RuntimeException(msg);
            log.fatal(msg, ex);
            throw ex;
        }

        [LineNumberTable(76)]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual object getObject(int ind)
        {
            // An index outside 0 to getLength() - 1 makes the list lookup throw. Every other
            // indexed getter follows the same rule.
            return ((IChartCoordinateValue)values.get(ind)).getObject();
        }

        [LineNumberTable(72)]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual int getType(int ind)
        {
            return ((IChartCoordinateValue)values.get(ind)).getType();
        }

        [LineNumberTable(80)]
        [Throws(new string[] { "net.obteren.util.IllegalOperationException" })]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual string getString(int ind)
        {
            return ((IChartCoordinateValue)values.get(ind)).getString();
        }

        [LineNumberTable(84)]
        [Throws(new string[] { "net.obteren.util.IllegalOperationException" })]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual java.lang.Number getNumber(int ind)
        {
            return ((IChartCoordinateValue)values.get(ind)).getNumber();
        }

        [LineNumberTable(88)]
        [Throws(new string[] { "net.obteren.util.IllegalOperationException" })]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual double getDouble(int ind)
        {
            return ((IChartCoordinateValue)values.get(ind)).getDouble();
        }

        [LineNumberTable(92)]
        [Throws(new string[] { "net.obteren.util.IllegalOperationException" })]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual long getLong(int ind)
        {
            return ((IChartCoordinateValue)values.get(ind)).getLong();
        }

        [LineNumberTable(96)]
        [Throws(new string[] { "net.obteren.util.IllegalOperationException" })]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual IxriZa getDate(int ind)
        {
            return ((IChartCoordinateValue)values.get(ind)).getDate();
        }

        [LineNumberTable(100)]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual bool isNull(int ind)
        {
            // True when the raw stored value is null. The coordinate object itself is always
            // present, because the constructors refuse null coordinates.
            return getObject(ind) == null;
        }

        [LineNumberTable(104)]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual int getLength()
        {
            // Two for an x/y point, three for an x/y/z point.
            return values.size();
        }

        public virtual java.lang.Integer getColor()
        {
            // No per-point colour is kept, so this is null for every instance.
            return null;
        }

        public virtual java.lang.Double getErrUp()
        {
            // No error bounds are kept; both this and getErrDown return null.
            return null;
        }

        public virtual java.lang.Double getErrDown()
        {
            return null;
        }

        [LineNumberTable(new byte[]
        {
            94, 104, 98, 103, 124, 137, 127, 7, 101, 130,
            127, 16, 104, 98, 104, 226, 54, 233, 76
        })]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual int compareTo(object o)
        {
            // Any other kind of object counts as equal instead of causing an exception.
            if (!(o is StandardChartPlotPoint)) {
                return 0;
            }
            StandardChartPlotPoint other = (StandardChartPlotPoint)o;
            // Only the coordinates both points have are compared, so a two-value point and a
            // three-value point are compared on their shared part.
            int count = java.lang.Math.min(values.size(), other.values.size());
            // The loop starts at index 1, so index 0 is never compared. With two-value points,
            // only the second coordinate decides the order.
            for (int index = 1; index < count; index++)
            {
                // A coordinate whose value is not a Number makes the comparison return 0.
                if (!(getObject(index) is java.lang.Number) || !(other.getObject(index) is java.lang.Number))
                {
                    TRAP.trap();
                    return 0;
                }
                // Values are compared as doubles, and the first unequal coordinate decides. For
                // second coordinates 2 and 5, the difference is -3 and the result is -1.
                double diff = ((java.lang.Number)getObject(index)).doubleValue() - ((java.lang.Number)other.getObject(index)).doubleValue();
                if (diff < 0f) {
                    return -1;
                }
                if (diff > 0f) {
                    return 1;
                }
            }
            // Reached when every compared coordinate is equal, or when either point has fewer than
            // two values so nothing is compared.
            return 0;
        }

        [LineNumberTable(28)]
        static StandardChartPlotPoint()
        {
            log = Logger.getLogger(ClassLiteral<StandardChartPlotPoint>.Value);
        }

        // Lets .NET sorting and comparison use the same ordering as compareTo.
        int global::System.IComparable.CompareTo(object obj)
        {
            return compareTo(obj);
        }
    }
}
