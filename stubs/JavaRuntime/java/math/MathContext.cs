// Replacement for the Java runtime (JDK): java.math.MathContext, a precision in digits and a rounding mode.

namespace java.math
{
	[global::System.Serializable]
	public sealed class MathContext : java.lang.Object, java.io.Serializable.__Interface
	{
		public static readonly MathContext DECIMAL64 = new MathContext(16, RoundingMode.HALF_EVEN);

		public static readonly MathContext DECIMAL128 = new MathContext(34, RoundingMode.HALF_EVEN);

		private readonly int precision;
		private readonly RoundingMode roundingMode;

		/// <summary>
		/// This constructor is internal and checks nothing, unlike Java's public constructor, which
		/// throws IllegalArgumentException for a negative precision.
		/// </summary>
		internal MathContext(int precision, RoundingMode roundingMode)
		{
			this.precision = precision;
			this.roundingMode = roundingMode;
		}

		internal int getPrecision()
		{
			return precision;
		}

		internal RoundingMode getRoundingMode()
		{
			return roundingMode;
		}

		public override string toString()
		{
			return "precision=" + precision + " roundingMode=" + roundingMode.name();
		}
	}
}
