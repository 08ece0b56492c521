/*
 * Works out a linear axis scale from a data maximum and minimum. autoScale classifies the range,
 * getInc picks a tick step of 2, 5, 10 or 20 times a power of ten, and getScaleLims pads the range
 * and snaps both ends outward to multiples of that step. The instance members only store values,
 * and the instance autoScale returns null.
 */
#pragma warning disable 1634, 1691
using System;
using net.obteren.chart.chartdirector;
using net.obteren.env;
using net.obteren.util.datetime;
namespace net.obteren.chart.chartdirector
{
	public class AxisScaler:System.Object
	{
		
		
		private double minVal;
		
		
		private double maxVal;
		
		
		private java.lang.Double minOverride;
		
		
		/// <summary>
		/// Scales a into 0.1 to 1 by powers of ten, counted in e and f. It then picks 0.02, 0.05,
		/// 0.1 or 0.2 against b, c and d divided by 999999, and undoes the scaling. E.g. 350
		/// becomes 0.35, which is under 0.476190, so 0.05 times 1000 gives 50.
		/// </summary>
		private static double getInc(double a, double b, double c, double d)
		{
			int e = 0;
			int f = 0;
			if (a < 0.1)
			{
				while (true)
				{
					if (!(a < 0.1))
						break;
					a = a * 10;
					e++;
				}
			}
			if (a > 1)
			{
				while (true)
				{
					if (!(a > 1))
						break;
					a = a / 10;
					f++;
				}
			}
			double g;
			if (a <= b / 999999)
				g = 0.02;
			else if (a <= c / 999999)
				g = 0.05;
			else if (a <= d / 999999)
				g = 0.1;
			else
				g = 0.2;
			int h = 0;
			while (true)
			{
				if (h >= e)
					break;
				g = g / 10;
				h++;
			}
			h = 0;
			while (true)
			{
				if (h >= f)
					break;
				g = g * 10;
				h++;
			}
			return g;
		}
		
		/// <summary>
		/// a is the maximum, b the minimum and c the step, and the result is {min, max}. A range
		/// crossing zero is padded by 5% at both ends. A same-signed range pads its far end by 5%,
		/// keeps a zero near end at zero, and otherwise extends the near end by half the range. The
		/// top is then rounded up and the bottom rounded down to multiples of c.
		/// </summary>
		private static double[] getScaleLims(double a, double b, double c)
		{
			double d = a - b;
			double e, f;
			if (a * b < 0)
			{
				e = a + 0.05 * d;
				f = b - 0.05 * d;
			}
			else if (b >= 0)
			{
				e = a + 0.05 * d;
				f = b != 0?b - d / 2:0;
			}
			else
			{
				e = a != 0?a + d / 2:0;
				f = b - 0.05 * d;
			}
			double g = 0;
			double h = 0;
			if (e > 0)
			{
				while (true)
				{
					if (!(g < e))
						break;
					g = g + c;
				}
			}
			else if (e < 0)
			{
				while (true)
				{
					if (!(g >= e))
						break;
					g = g - c;
				}
				g = g + c;
			}
			if (f < 0)
			{
				while (true)
				{
					if (!(h > f))
						break;
					h = h - c;
				}
			}
			else if (f > 0)
			{
				while (true)
				{
					if (!(h <= f))
						break;
					h = h + c;
				}
				h = h - c;
			}
			return new double[]{h, g};
		}
		
		
		/// <summary>
		/// d1 is the maximum and d2 the minimum, and the result is {step, min, max}. E.g. (350, 10)
		/// is zero-based with step 50; the padded top of 367.5 rounds up to 400, giving {50, 0,
		/// 400}.
		/// </summary>
		public static double[] autoScale(double d1, double d2)
		{
			if (d1 < d2)
			{
				System.String a = "Internal error: max and min reversed.";
				java.lang.Throwable temp_0 = new java.lang.Throwable();
				temp_0.printStackTrace();
				throw new java.lang.RuntimeException(a);
			}
			double a1 = d1 - d2;
			System.String b;
			if (d1 * d2 < 0)
				b = "pos-neg";
			else if (d2 * d1 == 0 || a1 == 0 || a1 / System.Math.Abs(d1) > 0.2)
				b = "zero-based";
			else
				b = "non-zero-based";
			double c;
			double[] d;
			if (b.Equals("zero-based"))
			{
				if (a1 == 0 && d2 == 0)
				{
					c = 0.1;
					d = new double[]{0, 1};
				}
				else
				{
					double e = System.Math.Abs(d1);
					double f = System.Math.Abs(d2);
					c = getInc(System.Math.Max(e, f), 190476, 476190, 952380);
					double g = d1, h = d2;
					if (a1 == 0 && d2 > 0 || e > f)
						h = 0;
					else
						g = 0;
					d = getScaleLims(g, h, c);
				}
			}
			else if (b.Equals("non-zero-based"))
			{
				c = getInc(a1, 126984, 317460, 634920);
				d = getScaleLims(d1, d2, c);
			}
			else
			{
				c = getInc(a1, 181818, 454545, 909090);
				d = getScaleLims(d1, d2, c);
			}
			return (new double[]{c, d[0], d[1]});
		}
		
		
		public AxisScaler(double d1, double d2)
		{
			minVal = d1;
			maxVal = d2;
		}
		
		
		public virtual void  setMinOverride(double d)
		{
			minOverride = java.lang.Double.valueOf(d);
		}
		
		
		public virtual double[] autoScale()
		{
			return (null);
		}
	}
}
