/*
 * One plot point as a row of values read by int column index. getLength gives the count, getType
 * and isNull describe a column, and the typed getters read it.
 */
using System;
using IKVM.Attributes;

namespace net.obteren.chart.datasource {
    public interface IChartPlotPoint {
        /// <summary>
        /// getColor, getErrUp and getErrDown return boxed Java Integer and Double, so unlike a
        /// primitive they can return null.
        /// </summary>
        java.lang.Integer getColor();

        [Throws(new string[] {"net.obteren.util.IllegalOperationException"})]
        string getString(int i);

        object getObject(int i);

        [Throws(new string[] {"net.obteren.util.IllegalOperationException"})]
        double getDouble(int i);

        java.lang.Double getErrUp();

        java.lang.Double getErrDown();

        int getLength();

        [Throws(new string[] {"net.obteren.util.IllegalOperationException"})]
        net.obteren.util.datetime.IxriZa getDate(int i);

        [Throws(new string[] {"net.obteren.util.IllegalOperationException"})]
        java.lang.Number getNumber(int i);

        int getType(int i);

        [Throws(new string[] {"net.obteren.util.IllegalOperationException"})]
        long getLong(int i);

        bool isNull(int i);
    }
}
