/*
 * Holds an axis's minimum, maximum, major unit and minor unit as untyped values, which the
 * constructor sets once and the getters only read.
 */
namespace net.obteren.chart.chartdirector
{
    using global::System;

    public class CRAxis : java.lang.Object
    {
        private object min;
        private object max;
        private object majorUnit;
        private object minorUnit;
        /// <summary>
        /// The arguments come in the order min, max, major, minor, and none is checked, so a null
        /// is stored as given.
        /// </summary>
        public CRAxis(object min, object max, object major, object minor)
        {
            this.min = min;
            this.max = max;
            majorUnit = major;
            minorUnit = minor;
        }

        public virtual object getMin()
        {
            return min;
        }

        public virtual object getMax()
        {
            return max;
        }

        public virtual object getMajorUnit()
        {
            return majorUnit;
        }

        public virtual object getMinorUnit()
        {
            return minorUnit;
        }
    }
}
