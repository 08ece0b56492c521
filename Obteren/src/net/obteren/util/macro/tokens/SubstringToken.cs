/*
 * Evaluates SUBSTRING: takes the first argument as text, then returns the characters from a
 * zero-based start position up to, but not including, an end position, or to the end of the text
 * when there is no third argument. A start or end past the text is clamped to its length, and any
 * other out-of-range position surfaces as an EquationException.
 */
using System;

using net.obteren.datasource;
using net.obteren.env;
using net.obteren.util.macro;
using net.obteren.xmlreport;

namespace net.obteren.util.macro.tokens
{
	public class SubstringToken : FuncToken
	{
		public SubstringToken() : base(1)
		{
			functionName = "SUBSTRING";
			functionFullName = "SUBSTRING(text,start_num,end_num)";
			functionDescription = "Returns the characters from the middle of a text string, given a starting position and an ending position.";
			numberOfArguments = java.lang.Integer.valueOf(3);
			argumentName = new System.String[]{"Text", "Start_num", "End_num"};
			argumentDescription = new System.String[]{"is the text string from which you want to extract characters.", "is the position of the first character you want to extract. The first character in Text is 0.", "is the position of the last character you want to extract."};
			argumentType = new System.String[]{"text", "number", "number"};
			category = "Text";
		}

		public override bool isUnary()
		{
			return false;
		}

		/// <exception cref="net.windward.env.EquationException"></exception>
		internal override System.Object evalIn(DataSourceNode curNode, DataSourceNode[] varCurNodes, java.util.Locale locale, ReportProperties rp)
		{
			// Only an empty argument list is rejected here; with exactly two tokens evaluation
			// reaches the open-ended branch below.
			if (this.tokens.size() == 0)
				throw new net.obteren.env.EquationException("Missing parameter for substring()", net.obteren.env.EquationException.WRONG_NUMBER_OF_PARAMETERS);

			///if this is a constant, use the string version (not the value)
			Token t = getToken(0);
			System.String str;
            if (t is LongToken)
                str = ((LongToken) t).stringVal;
            else if (t is DoubleToken)
                str = ((DoubleToken) t).stringVal;
            else if (t is BigDecimalToken)
                str = ((BigDecimalToken) t).stringVal;
            else
            {
                System.Object value = t.evalScalar(curNode, varCurNodes, locale, rp);
                // A null value yields the text "#N/A" instead of an exception.
                str = value == null ? null : value.ToString();
            }
            if(str == null)
                return "#N/A";
            if(!(str is System.String))
                str = convertObjectToString(str);

			System.Object oStart = getToken(1).evalScalar(curNode, varCurNodes, locale, rp);
			if (!(oStart is java.lang.Number))
				return new object[]{"#N/A"};
			java.lang.Number start = (java.lang.Number) oStart;
			// A start beyond the text is clamped to its length, which gives an empty string.
			int istart = System.Math.Min(start.intValue(), str.Length);
			if (this.tokens.size() == 3)
			{
				System.Object oEnd = getToken(2).evalScalar(curNode, varCurNodes, locale, rp);
				if (!(oEnd is java.lang.Number))
					return "#N/A";
				java.lang.Number end = (java.lang.Number) oEnd;
				// The end position is exclusive: "Hello" with start 1 and end 3 gives length 2,
				// "el"; an end of 10 is clamped to 5 and gives "ello".
				int iend = System.Math.Min(end.intValue(), str.Length);
				try
				{
					return str.Substring(istart, iend - istart);
				}
				catch (System.Exception e)
				{
					// A negative start, or an end before the start, makes Substring throw; that
					// exception is rewrapped with code UNKNOWN so callers only see
					// EquationException.
					throw new net.obteren.env.EquationException(e.Message, e, net.obteren.env.EquationException.UNKNOWN);
				}
			}
			try
			{
				// With two arguments everything from the start position onward is returned, so
				// "Hello" from 2 gives "llo".
				return str.Substring(istart);
			}
			catch (System.Exception e)
			{
				throw new net.obteren.env.EquationException(e.Message, e, net.obteren.env.EquationException.UNKNOWN);
			}
		}
	}
}
