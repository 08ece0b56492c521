/*
 * Declares the contract of a chart renderer. Data comes in through setData, and axis maximum,
 * minimum, major and minor units are read for an int axis index. renderChart returns the drawn
 * chart as a java.io.InputStream. The two renderChart overloads differ only by one trailing int,
 * and close ends use.
 */
using IKVM.Attributes;

namespace net.obteren.chart {
    public interface IChartResults {

        [Throws(new string[] {"java.io.IOException", "net.obteren.env.DataSourceException"})]
        void setData(net.obteren.chart.datasource.IChartDataSet icds);

        object getAxisMaximum(int i);

        object getAxisMinimum(int i);

        object getAxisMajorUnits(int i);

        object getAxisMinorUnits(int i);

        /// <summary>
        /// Both renderChart overloads also declare TemplateParseException, which setData does not
        /// declare.
        /// </summary>
        [Throws(new string[] {"java.io.IOException", "net.obteren.env.DataSourceException", "net.obteren.format.TemplateParseException"})]
        java.io.InputStream renderChart(net.obteren.chart.chartml.IChartMLCarrier icmlc, int i1, int i2, java.util.Locale l, net.obteren.document.Theme t, int i3, int i4);

        [Throws(new string[] {"java.io.IOException", "net.obteren.env.DataSourceException", "net.obteren.format.TemplateParseException"})]
        java.io.InputStream renderChart(net.obteren.chart.chartml.IChartMLCarrier icmlc, int i1, int i2, java.util.Locale l, net.obteren.document.Theme t, int i3);

        void close();
    }
}
