// Replacement for the Java runtime (JDK): java.math.RoundingMode, the Java enum of rounding modes.

namespace java.math
{
	[global::System.Serializable]
	public sealed class RoundingMode : java.lang.Enum
	{
		public static readonly RoundingMode UP = new RoundingMode("UP", 0);
		public static readonly RoundingMode DOWN = new RoundingMode("DOWN", 1);
		public static readonly RoundingMode CEILING = new RoundingMode("CEILING", 2);
		public static readonly RoundingMode FLOOR = new RoundingMode("FLOOR", 3);
		public static readonly RoundingMode HALF_UP = new RoundingMode("HALF_UP", 4);
		public static readonly RoundingMode HALF_DOWN = new RoundingMode("HALF_DOWN", 5);
		public static readonly RoundingMode HALF_EVEN = new RoundingMode("HALF_EVEN", 6);
		public static readonly RoundingMode UNNECESSARY = new RoundingMode("UNNECESSARY", 7);

		private static readonly RoundingMode[] modes = { UP, DOWN, CEILING, FLOOR, HALF_UP, HALF_DOWN, HALF_EVEN, UNNECESSARY };

		private RoundingMode(string name, int ordinal)
			: base(name, ordinal)
		{
		}

		// The mode of an old BigDecimal.ROUND_* number (the same order).
		internal static RoundingMode of(int roundingMode)
		{
			// Java offers this lookup as the public RoundingMode.valueOf(int), with the same range
			// check and message; here it is internal and named of.
			if (roundingMode < 0 || roundingMode >= modes.Length)
			{
				throw new java.lang.IllegalArgumentException("argument out of range");
			}
			return modes[roundingMode];
		}
	}
}
