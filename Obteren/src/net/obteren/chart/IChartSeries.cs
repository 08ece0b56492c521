/*
 * Describes one chart series: its plot points, title, order, fill and border colors, dash, line
 * weight, smoothing, OHLCV and axis side, with setters for order and colors. sortPlotPoints takes
 * no arguments, so it can only act on the series' own points.
 */
using IKVM.Attributes;

namespace net.obteren.chart {
    public interface IChartSeries {
        net.obteren.chart.datasource.IChartPlotPoint[] getPlotPoints();

        string getTitle();

        int getOrder();

        string getFillColor();

        string getBorderColor();

        string getDash();

        string getLineWeight();

        bool isLineOn();

        string getSmoothProp();

        void setOrder(int i);

        string getOHLCV();

        string getAxisSide();

        void setFillColor(string str);

        void setBorderColor(string str);

        string getUID();

        void addPlotPoint(net.obteren.chart.datasource.IChartPlotPoint[] icpparr, bool b);

        void sortPlotPoints();

        int getColType(int i);
    }
}
