using System;

using net.obteren.datasource;
using net.obteren.env;
using net.obteren.util.macro;
using net.obteren.xmlreport;

namespace net.obteren.util.macro.tokens
{
	/// <summary>
	/// Calculates
	/// standard deviation of group of numbers based on the entire population, including logical
	/// values and text. Text and the logical value FALSE have the value 0; the logical
	/// value TRUE has the value 1.
	/// Syntax
	/// STDEVPA(number1,number2,...)
	/// Number1, number2, ... are arguments corresponding to a sample of a
	/// population.
	/// Remarks
	/// Arguments that are error values or text that cannot be translated into numbers cause
	/// errors.
	/// If your data represents the entire population, then compute the standard deviation using
	/// STDEVPA.
	/// The standard deviation is calculated using the “biased” or “n” method.
	/// </summary>
	public class StdevpaToken : FuncToken
	{
		public StdevpaToken() : base(1)
		{
			functionName = "STDEVPA";
			functionFullName = "STDEVPA(number,...)";
			functionDescription = "Calculates standard deviation of group of numbers based on the entire population.";
			// A negative count seems to mark a variable argument list of up to 255 numbers.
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
			// getStdDevArray either returns the list of numbers or an error value that is passed
			// straight back; only a list is averaged.
			System.Object ret = getStdDevArray(curNode, varCurNodes, locale, rp);
			if (!(ret is java.util.List))
				return ret;
			java.util.List vals = (java.util.List) ret;
			double avg = 0;
			for (int i = 0; i < vals.size(); i++)
				avg += ((java.lang.Number) vals.get(i)).doubleValue();
			// This is the population mean. For the values 2, 4, 6 the mean is 12 / 3 = 4.
			avg /= vals.size();
			double res = 0;
			for (int i = 0; i < vals.size(); i++)
				res += System.Math.Pow(((java.lang.Number) vals.get(i)).doubleValue() - avg, 2);
			// Dividing by n gives the population (biased) variance. For 2, 4, 6 the squared
			// deviations sum to 8, so 8 / 3 ≈ 2.667 and the result is ≈ 1.633.
			res /= vals.size();
			return java.lang.Double.valueOf(System.Math.Sqrt(res));
		}
	}
}
