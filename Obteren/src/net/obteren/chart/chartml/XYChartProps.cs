using Thread = java.lang.Thread;
namespace net.obteren.chart.chartml
{
	
	public class XYChartProps
	{

        /// <summary>
        /// The Axis set that is associated with this chart.
        /// </summary>
        private XYAxisSet axes = null;
		
		/// <summary> Gets the Axis Bot object that is associated with this chart.
		/// 
		/// </summary>
		/// <returns> the Axis Bot for this chart.
		/// </returns>

		public virtual Axis getHorzAxBot()
		{
			return axes.getHorzAxBot();
		}
		
		/// <summary> Gets the Axis Left object that is associated with this chart.
		/// 
		/// </summary>
		/// <returns> the Axis Left for this chart.
		/// </returns>

		public virtual Axis getVertAxLeft()
		{
			return axes.getVertAxLeft();
		}
		
		/// <summary> Gets the Axis Right object that is associated with this chart.
		/// 
		/// </summary>
		/// <returns> the Axis Right for this chart.
		/// </returns>

		public virtual Axis getVertAxRight()
		{
			return axes.getVertAxRight();
		}

        public virtual Axis getHorzAxTop()
        {
            return axes.getHorzAxTop();
        }

        /// <summary>Gets the minimum of all the values that are on the horizontal axis
        /// </summary>
        /// <returns>min that is not null. if no min is not null, returns a low value so ranges work</returns>
        public virtual double getMinHorzAxis()
        {
            // Int32.MaxValue marks "no minimum found" so any real minimum wins the Min below.
            double bot = System.Int32.MaxValue;
            double top = System.Int32.MaxValue;
            if (getHorzAxBot() != null)
            {
                java.lang.Double bt = getHorzAxBot().getMinValue();
                if (bt != null)
                    bot = bt.doubleValue();
            }
            if (getHorzAxTop() != null)
            {
                java.lang.Double tt = getHorzAxTop().getMinValue();
                if (tt != null)
                    top = tt.doubleValue();
            }
            // With no minimum on either axis, Int32.MinValue is returned so a range starting here
            // covers everything. Example: bot 2, top unset gives Min(2, 2147483647) = 2.
            if ((bot == System.Int32.MaxValue) && (bot == top))
                return System.Int32.MinValue;
            return System.Math.Min(bot, top);
        }

        /// <summary>Gets the maximum of all the values that are on the horizontal axis
        /// 
        /// </summary>
        /// <returns>max that is not null. if no max is not null, returns a high value so ranges work</returns>
        public virtual double getMaxHorzAxis()
        {
            // Int32.MinValue marks "no maximum found"; if neither axis has one, Int32.MaxValue is
            // returned instead.
            double bot = System.Int32.MinValue;
            double top = System.Int32.MinValue;
            if (getHorzAxBot() != null)
            {
                java.lang.Double bt = getHorzAxBot().getMaxValue();
                if (bt != null)
                    bot = bt.doubleValue();
            }
            if (getHorzAxTop() != null)
            {
                java.lang.Double tt = getHorzAxTop().getMaxValue();
                if (tt != null)
                    top = tt.doubleValue();
            }
            // Example: bot unset, top 50 gives Max(-2147483648, 50) = 50.
            if ((bot == System.Int32.MinValue) && (bot == top))
                return System.Int32.MaxValue;
            return System.Math.Max(bot, top);
        }

		/// <summary>
		/// Initializes a new instance of the XYChartProps class
		/// </summary>
		/// <param name="axes">the class for all of the Axis.</param>
        public XYChartProps(XYAxisSet axes)
		{
			// axes is not checked; every getter dereferences it, so a null set fails on first use.
			this.axes = axes;
		}
		
		/// <summary> Return whether contains the Axis Top object that is associated with this chart.
		/// 
		/// </summary>
		/// <returns> whether an Axis Top exists for this chart.
		/// </returns>
		public virtual bool hasHorzAxTop()
		{
			return (axes.getHorzAxTop() != null);
		}
		
		/// <summary> Return whether contains the Axis Right object that is associated with this chart.
		/// 
		/// </summary>
		/// <returns> whether an Axis Right exists for this chart.
		/// </returns>
		public virtual bool hasVertAxRight()
		{
			return (axes.getVertAxRight() != null);
		}
	}
}
