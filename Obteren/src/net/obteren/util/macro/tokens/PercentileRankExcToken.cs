/*
 * Computes the exclusive percentile rank of a value within a numeric data set. evalIn gathers
 * numbers from every argument but the last and takes the last argument as x. It then sorts the
 * values and finds the nearest values below and above x. When x equals a data value, its rank
 * comes straight from getRank; otherwise the ranks of those two neighbours are interpolated, and x
 * outside the data gives #N/A.
 */
using System;

using java.util;
using net.obteren.datasource;
using net.obteren.env;
using net.obteren.xmlreport;

namespace net.obteren.util.macro.tokens
{
	public class PercentileRankExcToken : FuncToken
	{
		private int numTerms;

		/// <summary>
		/// Rank is (count below + 1) / (count below + count above + 2); values equal to x count on
		/// neither side. For {1,2,3} and x=2 this gives (1+1)/(1+1+2) = 0.5.
		/// </summary>
		public virtual double getRank(ArrayList valuesPrec, double x)
		{
			int numGreater = 0;
			int numLess = 0;
			for (int i = 0; i < valuesPrec.size(); i++)
			{
				if (((java.lang.Double)valuesPrec.get(i)).doubleValue() > x)
					numGreater++;
				else if (((java.lang.Double)valuesPrec.get(i)).doubleValue() < x)
					numLess++;
			}
			return ((numLess + 1) / (double)(numLess + numGreater + 2));
		}

		public override bool isUnary()
		{
			return true;
		}

		internal override object evalIn(DataSourceNode ctx, DataSourceNode[] locs, Locale locale, ReportProperties props)
		{
			// The last argument is always read as x, so at least one data argument must come
			// before it.
			if (tokens.size() < 2)
			{
				throw new EquationException("Missing parameter for PERCENTILE.EXC()", EquationException.WRONG_NUMBER_OF_PARAMETERS);
			}
			ArrayList valuesPrec = new ArrayList();
			int numTerms = 0;
			for (int i = 0; i < tokens.size() - 1; i++)
			{
				Token token = (Token)tokens.get(i);
				// *** Not in formal listing but works and lets you specify empty cells to skip.
				if (token is NullToken)
				{
					continue;
				}
				// One argument may expand to many values, such as a range. An error value in any
				// of them is returned at once, and non-numeric values are dropped.
				object[] tmpVs = token.evalArray(ctx, locs, locale, props);
				for (int j = 0; j < tmpVs.Length; j++)
				{
					object o = tmpVs[j];
					string err = isErrorParams(o);
					if (err != null)
					{
						return err;
					}
					if (o is java.lang.Number)
					{
						valuesPrec.add(new java.lang.Double(((java.lang.Number)o).doubleValue()));
						numTerms++;
					}
				}
			}
			// Unlike the data arguments, x is evaluated as a single scalar.
			object xo = getToken((tokens.size() - 1)).evalScalar(ctx, locs, locale, props);
			if (!(xo is java.lang.Number))
			{
				return new object[]
				{
					"#VALUE!"
				};
			}
			double x = (double)((java.lang.Number)xo).doubleValue();
			// Ascending order lets the first scan stop at the first value not below x, leaving
			// bottom as the largest value below it. The second scan likewise leaves top as the
			// smallest value above x.
			Collections.sort(valuesPrec);
			bool inBetween = false;
			double bottom = -1.0;
			int topFound = 1;
			double top = -1.0;
			int bottomFound = 1;
			for (int k = 0; k < valuesPrec.size(); k++)
			{
				if (((java.lang.Double)valuesPrec.get(k)).doubleValue() < x)
				{
					bottom = (double)((java.lang.Double)valuesPrec.get(k)).doubleValue();
					// Cleared once any value lies below x; if it stays 1, x is below every value.
					topFound = 0;
				}
				else
				{
					if (((java.lang.Double)valuesPrec.get(k)).doubleValue() == x)
					{
						inBetween = true;
					}
					break;
				}
			}
			for (int k2 = valuesPrec.size() - 1; k2 >= 0; k2--)
			{
				if (((java.lang.Double)valuesPrec.get(k2)).doubleValue() > x)
				{
					top = (double)((java.lang.Double)valuesPrec.get(k2)).doubleValue();
					// Cleared once any value lies above x; if it stays 1, x is above every value.
					bottomFound = 0;
				}
				else
				{
					if (((java.lang.Double)valuesPrec.get(k2)).doubleValue() == x)
					{
						inBetween = true;
					}
					break;
				}
			}
			// An exact match wins even at the ends: for {1,2,3} and x=1, topFound is still 1, but
			// the rank is (0+1)/(0+2+2) = 0.25.
			if (inBetween)
				return new java.lang.Double((double)getRank(valuesPrec, x));
			// Outside the data range there is no neighbour on one side to interpolate from, so for
			// {1,3} both x=0.5 and x=4 give #N/A.
			if (bottomFound != 0 || topFound != 0)
				return "#N/A";
			double bRank = (double)getRank(valuesPrec, bottom);
			double tRank = (double)getRank(valuesPrec, top);
			// Linear interpolation between the ranks of the nearest values below and above x. For
			// {1,3} and x=2: bRank 0.333, tRank 0.667, so rank is 0.333 + 0.333*(1/2) = 0.5.
			double rank = (double)(bRank + (tRank - bRank) * (x - bottom) / (top - bottom));
			return new java.lang.Double(rank);
		}

		public PercentileRankExcToken() : base(1)
		{
			numTerms = 0;
			functionName = "PERCENTILERANK.EXC";
			functionFullName = "PERCENTILERANK.EXC(number1,number2,...,x)";
			functionDescription = "Returns the rank of a value in a data set as a percentage (0..1, exclusive) of the data set.";
			numberOfArguments = new java.lang.Integer(-255);
			argumentName = new string[]
			{
				"Number",
				"Number"
			};
			argumentDescription = new string[]
			{
				"number1,number2,... are 1 to 255 numeric arguments.",
				"The value for which you want to know the rank."
			};
			argumentType = new string[]
			{
				"number",
				"number"
			};
			category = "Statistical";
		}
	}
}
