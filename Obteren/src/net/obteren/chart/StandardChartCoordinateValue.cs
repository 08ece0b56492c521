/*
 * Holds one chart coordinate as a caller-given type code plus a raw value, and converts that value
 * when asked. getNumber does the numeric conversion, and getDouble and getLong both go through it,
 * so Number values, numeric text and empty values are handled alike. getString and getDate work on
 * the raw value directly.
 */
using System.Runtime.CompilerServices;
using IKVM.Attributes;
using java.io;
using java.lang;
using java.util;
using net.obteren.util.datetime;

namespace net.obteren.chart
{
    public class StandardChartCoordinateValue : Object, ChartCoordinateValue
    {
        /// <summary>
        /// Stored and returned unchanged; this class never reads it itself.
        /// </summary>
        internal int type;

        internal object value;

        [MethodImpl(MethodImplOptions.NoInlining)]
        [LineNumberTable(new byte[] { 159, 175, 109, 108, 122, 109 })]
        [Throws(new string[] { "net.obteren.util.IllegalOperationException" })]
        public virtual Number getNumber()
        {
            // A stored Number is returned as it is, with no conversion.
            if (value is Number)
                return (Number)value;
            // A null or empty string counts as zero, so "" gives 0.0.
            if (value == null || String.instancehelper_isEmpty((string)value))
                return Double.valueOf(0.0);
            // Anything else is parsed as text by Double.valueOf, so "12.5" gives 12.5 and text
            // that is not a number throws NumberFormatException.
            return Double.valueOf((string)value);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        [LineNumberTable(new byte[] { 159, 157, 104, 103, 103 })]
        public StandardChartCoordinateValue(int type, object value)
        {
            this.type = type;
            this.value = value;
        }

        public virtual int getType()
        {
            return this.type;
        }

        public virtual object getObject()
        {
            return this.value;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        [LineNumberTable(29)]
        [Throws(new string[] { "net.obteren.util.IllegalOperationException" })]
        public virtual string getString()
        {
            // Gives the raw value's toString form, so a stored Integer 3 becomes "3" and a Double
            // 3.0 becomes "3.0".
            return Object.instancehelper_toString(this.value);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        [Throws(new string[] { "net.obteren.util.IllegalOperationException" })]
        [LineNumberTable(41)]
        public virtual double getDouble()
        {
            return this.getNumber().doubleValue();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        [LineNumberTable(45)]
        [Throws(new string[] { "net.obteren.util.IllegalOperationException" })]
        public virtual long getLong()
        {
            // longValue drops the fraction, so stored text "2.9" parses to 2.9 and returns 2.
            return this.getNumber().longValue();
        }

        [Throws(new string[] { "net.obteren.util.IllegalOperationException" })]
        [LineNumberTable(49)]
        public virtual IxriZa getDate()
        {
            // This is a direct cast, so it only works when the stored value is a IxriZa.
            return (IxriZa)this.value;
        }
    }
}
