using System;

using net.obteren.datasource;
using net.obteren.env;
using net.obteren.util.macro;
using net.obteren.xmlreport;

namespace net.obteren.util.macro.tokens
{
	/// <summary>
	/// Calculates
	/// standard deviation of group of numbers based on the entire population.
	/// Syntax
	/// STDEVP(number1,number2,...)
	/// Number1, number2, ... are arguments corresponding to a population.
	/// Remarks
	/// Arguments can either be numbers or names, arrays, or references that contain numbers.
	/// Logical values and text representations of numbers that you type directly into the list
	/// of arguments are counted.
	/// If an array or reference argument contains text, logical values, or empty cells, those
	/// values are ignored; however, cells with the value zero are included.
	/// If your data represents the entire population, then compute the standard deviation using STDEVP.
	/// The standard deviation is calculated using the “biased” or “n” method.
	/// </summary>
	public class StdevpToken : FuncToken
	{
		public StdevpToken() : base(1)
		{
			functionName = "STDEVP";
			functionFullName = "STDEVP(number,...)";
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
			// Anything other than a list is an error value from getStdDevArray and is returned
			// unchanged.
			System.Object ret = getStdDevArray(curNode, varCurNodes, locale, rp);
			if (!(ret is java.util.List))
				return ret;
			java.util.List vals = (java.util.List) ret;
			double avg = 0;
			for (int i = 0; i < vals.size(); i++)
				avg += ((java.lang.Number) vals.get(i)).doubleValue();
			// The mean is needed before the deviations can be summed, so this runs as two separate
			// passes over the list.
			avg /= vals.size();
			double res = 0;
			for (int i = 0; i < vals.size(); i++)
				res += System.Math.Pow(((java.lang.Number) vals.get(i)).doubleValue() - avg, 2);
			// Population variance divides by n. For 1, 3 the squared deviations sum to 2, giving 2
			// / 2 = 1 and a result of 1.
			res /= vals.size();
			return java.lang.Double.valueOf(System.Math.Sqrt(res));
		}
	}
}
