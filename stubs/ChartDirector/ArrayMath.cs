// Stand-in (stubs/) for the ChartDirector chart renderer: ArrayMath, element-wise arithmetic on data arrays, only
// the members the engine calls.
namespace ChartDirector
{
	public class ArrayMath
	{
		private double[] values;

		public ArrayMath(double[] a)
		{
			values = (double[])a.Clone();
		}

		public ArrayMath add(double[] b)
		{
			for (int i = 0; i < values.Length && i < b.Length; i++)
				values[i] = values[i] == Chart.NoValue || b[i] == Chart.NoValue ? Chart.NoValue : values[i] + b[i];
			return this;
		}

		public ArrayMath sub(double[] b)
		{
			for (int i = 0; i < values.Length && i < b.Length; i++)
				values[i] = values[i] == Chart.NoValue || b[i] == Chart.NoValue ? Chart.NoValue : values[i] - b[i];
			return this;
		}

		public double[] result()
		{
			return values;
		}
	}
}
