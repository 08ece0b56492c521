/*
 * Ordered list of CRAxis values; add appends one, and get returns the one at an index, cast back
 * to CRAxis.
 */
namespace net.obteren.chart.chartdirector
{
    using global::System;
    using global::System.Collections.Generic;
    using global::System.Linq;

    public class CRAxisSet : java.lang.Object
    {
        private java.util.ArrayList axes;
        public virtual void add(CRAxis cra)
        {
            axes.add(cra);
        }

        public CRAxisSet()
        {
            axes = new java.util.ArrayList();
        }

        public virtual CRAxis get(int i)
        {
            return (CRAxis)axes.get(i);
        }
    }
}
