/*
 * An indexed sequence of plain objects: size gives the count, get reads one.
 */
using IKVM.Attributes;

namespace net.obteren.chart.chartml.plotdata {
    public interface PlotData {
        int size();

        object get(int i);
    }
}
