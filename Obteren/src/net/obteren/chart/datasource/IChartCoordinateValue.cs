/*
 * One chart coordinate value, exposed as an int type code, a raw object, or typed reads as string,
 * Number, double, long or date.
 */
using IKVM.Attributes;

namespace net.obteren.chart.datasource {
    public interface IChartCoordinateValue {
        int getType();

        object getObject();

        /// <summary>
        /// Each typed getter declares IllegalOperationException, while getType and getObject
        /// declare none.
        /// </summary>
        [Throws(new string[] {"net.obteren.util.IllegalOperationException"})]
        string getString();

        [Throws(new string[] {"net.obteren.util.IllegalOperationException"})]
        java.lang.Number getNumber();

        [Throws(new string[] {"net.obteren.util.IllegalOperationException"})]
        double getDouble();

        [Throws(new string[] {"net.obteren.util.IllegalOperationException"})]
        long getLong();

        [Throws(new string[] {"net.obteren.util.IllegalOperationException"})]
        net.obteren.util.datetime.IxriZa getDate();
    }
}
