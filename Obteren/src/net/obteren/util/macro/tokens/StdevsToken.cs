using System;

using net.obteren.datasource;
using net.obteren.env;
using net.obteren.util.macro;
using net.obteren.xmlreport;

namespace net.obteren.util.macro.tokens
{
	/// <summary>
	/// Calculates
	/// standard deviation based on a sample, including text and logical values.
	/// Syntax
	/// STDEVS(number1,number2,...)
	/// Number1, number2, ... are arguments corresponding to a sample of a population.
	/// Remarks
	/// Arguments can either be numbers or names, arrays, or references that contain numbers.
	/// Logical values and text representations of numbers that you type directly into the list
	/// of arguments are counted.
	/// If an array or reference argument contains text, logical values, or empty cells, those
	/// values are ignored; however, cells with the value zero are included.
	/// If your data represents a sample of the entire population, then compute the standard
	/// deviation using STDEVS.
	/// The standard deviation is calculated using the “unbiased” or “n-1” method.
	/// </summary>
	public class StdevsToken : FuncToken
	{
		public StdevsToken() : base(1)
		{
			functionName = "STDEVS";
			functionFullName = "STDEVS(number,...)";
			functionDescription = "Calculates standard deviation of group of numbers based on the entire population.";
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
			// Only a list of numbers goes on to the calculation; any other result is an error
			// value and is returned as is.
			System.Object ret = getStdDevArray(curNode, varCurNodes, locale, rp);
			if (!(ret is java.util.List))
				return ret;
			java.util.List vals = (java.util.List) ret;
			double avg = 0;
			for (int i = 0; i < vals.size(); i++)
				avg += ((java.lang.Number) vals.get(i)).doubleValue();
			// This is the mean of the sample values, which the second pass needs.
			avg /= vals.size();
			double res = 0;
			for (int i = 0; i < vals.size(); i++)
				res += System.Math.Pow(((java.lang.Number) vals.get(i)).doubleValue() - avg, 2);
			// Sample variance divides by n - 1. For 2, 4, 6 it is 8 / 2 = 4, so the result is 2.
			// With a single value the divisor is 0, and 0 / 0 gives NaN.
			res /= (vals.size() - 1);
			return java.lang.Double.valueOf(System.Math.Sqrt(res));
		}
	}
}
