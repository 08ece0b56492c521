/*
 * Keeps a chart driver and an input stream passed in at construction and returns both unchanged.
 * The four axis getters look up the driver's axis set by index on each call and return that axis's
 * maximum, minimum, major unit or minor unit as a plain object, with nothing cached here.
 */
using java.io;

namespace net.obteren.chart.chartdirector
{
    public class RenderedChart
    {
        public RenderedChart(CDDriver cdd, InputStream @is)
        {
            this.driver = cdd;
            this.stream = @is;
        }

        public virtual CDDriver getDriver()
        {
            return this.driver;
        }

        public virtual InputStream getStream()
        {
            return this.stream;
        }

        public virtual object getAxisMaximum(int axisIndex)
        {
            return this.driver.getCRAxisSet().get(axisIndex).getMax();
        }

        public virtual object getAxisMinimum(int axisIndex)
        {
            return this.driver.getCRAxisSet().get(axisIndex).getMin();
        }

        public virtual object getAxisMajorUnits(int axisIndex)
        {
            return this.driver.getCRAxisSet().get(axisIndex).getMajorUnit();
        }

        public virtual object getAxisMinorUnits(int axisIndex)
        {
            return this.driver.getCRAxisSet().get(axisIndex).getMinorUnit();
        }

        private CDDriver driver;
        private InputStream stream;
    }
}
