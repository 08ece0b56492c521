// Replacement for the Java runtime (IKVM + JDK): java.lang.Math, handing on to System.Math with Java rounding and NaN rules.

namespace java.lang
{
	public static class Math
	{
		public const double PI = global::System.Math.PI;

		private static readonly global::System.Random generator = new global::System.Random();

		public static int abs(int a)
		{
			return a < 0 ? unchecked(-a) : a;
		}

		public static long abs(long a)
		{
			return a < 0 ? unchecked(-a) : a;
		}

		public static float abs(float a)
		{
			return global::System.Math.Abs(a);
		}

		public static double abs(double a)
		{
			return global::System.Math.Abs(a);
		}

		public static int max(int a, int b)
		{
			return a >= b ? a : b;
		}

		// NaN if either is NaN; 0.0 is greater than -0.0.
		public static float max(float a, float b)
		{
			if (float.IsNaN(a) || float.IsNaN(b))
			{
				return float.NaN;
			}
			if (a == 0 && b == 0)
			{
				return Float.floatToRawIntBits(a) < 0 ? b : a;
			}
			return a >= b ? a : b;
		}

		public static double max(double a, double b)
		{
			if (double.IsNaN(a) || double.IsNaN(b))
			{
				return double.NaN;
			}
			if (a == 0 && b == 0)
			{
				return Double.doubleToRawLongBits(a) < 0 ? b : a;
			}
			return a >= b ? a : b;
		}

		public static int min(int a, int b)
		{
			return a <= b ? a : b;
		}

		public static double min(double a, double b)
		{
			if (double.IsNaN(a) || double.IsNaN(b))
			{
				return double.NaN;
			}
			if (a == 0 && b == 0)
			{
				return Double.doubleToRawLongBits(b) < 0 ? b : a;
			}
			return a <= b ? a : b;
		}

		public static double sin(double a)
		{
			return global::System.Math.Sin(a);
		}

		public static double cos(double a)
		{
			return global::System.Math.Cos(a);
		}

		public static double atan(double a)
		{
			return global::System.Math.Atan(a);
		}

		public static double atan2(double y, double x)
		{
			return global::System.Math.Atan2(y, x);
		}

		public static double sqrt(double a)
		{
			return global::System.Math.Sqrt(a);
		}

		public static double pow(double a, double b)
		{
			// Java: anything to the power 0 is 1, and 1 to the power NaN is NaN.
			if (b == 0)
			{
				return 1.0;
			}
			if (double.IsNaN(b))
			{
				return double.NaN;
			}
			return global::System.Math.Pow(a, b);
		}

		public static double log(double a)
		{
			return global::System.Math.Log(a);
		}

		public static double ceil(double a)
		{
			return global::System.Math.Ceiling(a);
		}

		public static double floor(double a)
		{
			return global::System.Math.Floor(a);
		}

		// The nearest integer value, ties to even.
		public static double rint(double a)
		{
			return global::System.Math.Round(a, global::System.MidpointRounding.ToEven);
		}

		// floor(a + 1/2) as a long: ties towards positive infinity, NaN gives 0, out of range gives the bound.
		public static long round(double a)
		{
			if (double.IsNaN(a))
			{
				return 0;
			}
			double floor = global::System.Math.Floor(a);
			double rounded = a - floor >= 0.5 ? floor + 1 : floor;
			return IKVM.Runtime.ByteCodeHelper.d2l(rounded);
		}

		public static int round(float a)
		{
			if (float.IsNaN(a))
			{
				return 0;
			}
			double floor = global::System.Math.Floor((double)a);
			double rounded = a - floor >= 0.5 ? floor + 1 : floor;
			return IKVM.Runtime.ByteCodeHelper.d2i(rounded);
		}

		public static double random()
		{
			lock (generator)
			{
				return generator.NextDouble();
			}
		}

		public static double toDegrees(double angrad)
		{
			return angrad * 180.0 / PI;
		}

		public static double toRadians(double angdeg)
		{
			return angdeg / 180.0 * PI;
		}
	}
}
