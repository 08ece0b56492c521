/*
 * Holds one chart coordinate as a type code plus a raw value, and converts that value when asked.
 * getNumber is the single path for numeric reads: getDouble and getLong both go through it, while
 * getString and getDate read the raw value directly.
 */
using System;
using System.Runtime.CompilerServices;
using IKVM.Attributes;
using net.obteren.util.datetime;

namespace net.obteren.chart.datasource.literal
{
    public class StandardChartCoordinateValue : java.lang.Object, IChartCoordinateValue
    {
        /// <summary>
        /// Type code passed in by the creator. It is stored and returned by getType without being
        /// checked against the value.
        /// </summary>
        internal int type;

        /// <summary>
        /// Raw value. getNumber expects a Number, null or a string here.
        /// </summary>
        internal object value;

        [LineNumberTable(new byte[] { 159, 167, 104, 103, 103 })]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public StandardChartCoordinateValue(int type, object value)
        {
            this.type = type;
            this.value = value;
        }

        [LineNumberTable(new byte[] { 159, 185, 109, 108, 122, 109 })]
        [Throws(new string[] { "net.obteren.util.IllegalOperationException" })]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual java.lang.Number getNumber()
        {
            // A Number is returned as is, with no conversion.
            if (value is java.lang.Number) {
                return (java.lang.Number)value;
            }
            // Null and the empty string both read as 0.0, so a blank value plots as zero instead
            // of throwing.
            if (value == null || java.lang.String.instancehelper_isEmpty((string)value))
            {
                return java.lang.Double.valueOf((double)0f);
            }
            // Other text is parsed by Double.valueOf, so "2.5" gives 2.5, and text that is not a
            // number throws NumberFormatException.
            return java.lang.Double.valueOf((string)value);
        }

        public virtual int getType()
        {
            return type;
        }

        public virtual object getObject()
        {
            return value;
        }

        [LineNumberTable(39)]
        [Throws(new string[] { "net.obteren.util.IllegalOperationException" })]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual string getString()
        {
            return java.lang.Object.instancehelper_toString(value);
        }

        [LineNumberTable(51)]
        [Throws(new string[] { "net.obteren.util.IllegalOperationException" })]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual double getDouble()
        {
            return getNumber().doubleValue();
        }

        [LineNumberTable(55)]
        [Throws(new string[] { "net.obteren.util.IllegalOperationException" })]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual long getLong()
        {
            // longValue on a parsed Double drops the fraction, so a value of "3.7" gives 3 and an
            // empty string gives 0.
            return getNumber().longValue();
        }

        [LineNumberTable(59)]
        [Throws(new string[] { "net.obteren.util.IllegalOperationException" })]
        public virtual IxriZa getDate()
        {
            // The value must already be a IxriZa; no conversion from strings or numbers
            // is tried.
            return (IxriZa)value;
        }
    }
}
