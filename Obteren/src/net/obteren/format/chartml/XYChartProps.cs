/*
 * Wraps an XYAxisSet, asking it for its four side axes on every call, reporting whether the top
 * and right axes exist, and merging the explicit bounds of the bottom and top horizontal axes into
 * one range.
 */
namespace net.obteren.format.chartml
{
	public class XYChartProps : object
	{
		private XYAxisSet axes;

		public XYChartProps(XYAxisSet axes)
		{
			this.axes = axes;
		}

		public virtual Axis getHorzAxBot()
		{
			return axes.getHorzAxBot();
		}

		public virtual bool hasHorzAxTop()
		{
			return axes.getHorzAxTop() != null;
		}

		public virtual Axis getHorzAxTop()
		{
			return axes.getHorzAxTop();
		}

		public virtual Axis getVertAxLeft()
		{
			return axes.getVertAxLeft();
		}

		public virtual bool hasVertAxRight()
		{
			return axes.getVertAxRight() != null;
		}

		public virtual Axis getVertAxRight()
		{
			return axes.getVertAxRight();
		}

		public virtual double getMinHorzAxis()
		{
			// 2147483647 marks a side with no axis or no minimum. If both sides stay marked, the
			// result is -2147483648; otherwise the smaller value wins. For example, a bottom
			// minimum of 5 with no top axis gives min(5, 2147483647) = 5.
			double min = 2147483647;
			double minTop = 2147483647;
			if (getHorzAxBot() != null)
			{
				java.lang.Double minDubl = getHorzAxBot().getMinValue();
				if (minDubl != null)
				{
					min = minDubl.doubleValue();
				}
			}

			if (getHorzAxTop() != null)
			{
				java.lang.Double minDubl = getHorzAxTop().getMinValue();
				if (minDubl != null)
				{
					minTop = minDubl.doubleValue();
				}
			}
			if (min == 2147483647 && min == minTop)
			{
				return -2147483648;
			}
			return java.lang.Math.min(min, minTop);
		}

		public virtual double getMaxHorzAxis()
		{
			// Mirrors getMinHorzAxis. -2147483648 marks a missing maximum, and if neither side has
			// one the result is 2147483647.
			double max = -2147483648;
			double maxTop = -2147483648;
			if (getHorzAxBot() != null)
			{
				java.lang.Double maxDubl = getHorzAxBot().getMaxValue();
				if (maxDubl != null)
				{
					max = maxDubl.doubleValue();
				}
			}

			if (getHorzAxTop() != null)
			{
				java.lang.Double maxDubl = getHorzAxTop().getMaxValue();
				if (maxDubl != null)
				{
					maxTop = maxDubl.doubleValue();
				}
			}
			if (max == -2147483648 && max == maxTop)
			{
				return 2147483647;
			}
			return java.lang.Math.max(max, maxTop);
		}
	}

}
