using System;

using net.obteren.datasource;
using net.obteren.env;
using net.obteren.util.macro;
using net.obteren.xmlreport;

namespace net.obteren.util.macro.tokens
{
	/// <summary>
	/// Calculates
	/// standard deviation based on a sample. The standard deviation is a measure of how
	/// widely values are dispersed from the average value (the mean).
	/// Syntax
	/// STDEV(number1,number2,...)
	/// Number1, number2, ... are number arguments corresponding to a sample of a
	/// population.
	/// Remarks
	/// Arguments can either be numbers or names, arrays, or references that contain numbers.
	/// Logical values and text representations of numbers that you type directly into the list
	/// of arguments are counted.
	/// If an array or reference argument contains text, logical values, or empty cells, those
	/// values are ignored; however, cells with the value zero are included.
	/// STDEV assumes that its arguments are a sample of the population. If your data
	/// represents the entire population, then compute the standard deviation using STDEVP.
	/// The standard deviation is calculated using the “unbiased” or “n-1” method.
	/// </summary>
	public class StdevToken : FuncToken
	{
		public StdevToken() : base(1)
		{
			functionName = "STDEV";
			functionFullName = "STDEV(number,...)";
			functionDescription = "Returns the standard deviation of group of numbers.";
			// A negative count seems to mean a variable argument list of up to 255 numbers.
			numberOfArguments = java.lang.Integer.valueOf(-255);
			argumentName = new System.String[]{"Number"};
			argumentDescription = new System.String[]{"is number, any real number."};
			argumentType = new System.String[]{"number"};
			category = "Math & Trig";
		}

		public override bool isUnary()
		{
			return true;
		}

		/// <exception cref="net.windward.env.EquationException"></exception>
		internal override System.Object evalIn(DataSourceNode curNode, DataSourceNode[] varCurNodes, java.util.Locale locale, ReportProperties rp)
		{
			// A non-list result is an error value from getStdDevArray and is returned without
			// computing anything.
			System.Object ret = getStdDevArray(curNode, varCurNodes, locale, rp);
			if (!(ret is java.util.List))
				return ret;
			java.util.List vals = (java.util.List) ret;
			double avg = 0;
			for (int i = 0; i < vals.size(); i++)
				avg += ((java.lang.Number) vals.get(i)).doubleValue();
			// This is the sample mean used for the deviations below.
			avg /= vals.size();
			double res = 0;
			for (int i = 0; i < vals.size(); i++)
				res += System.Math.Pow(((java.lang.Number) vals.get(i)).doubleValue() - avg, 2);
			// The unbiased n - 1 divisor is used here. For 1, 3 it gives 2 / 1 = 2, so the result
			// is √2 ≈ 1.414. A single value gives 0 / 0, which is NaN.
			res /= (vals.size() - 1);
			return java.lang.Double.valueOf(System.Math.Sqrt(res));
		}
	}
}
