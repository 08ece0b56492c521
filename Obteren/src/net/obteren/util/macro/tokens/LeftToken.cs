/*
 * Implements the LEFT macro function by taking the text form of the first argument and returning
 * its first num_chars characters. The count defaults to 1, is truncated to an int and is clamped
 * to the text length; a negative or non-numeric count gives "#N/A".
 */
using java.util;
using net.obteren.datasource;
using net.obteren.env;
using net.obteren.xmlreport;

namespace net.obteren.util.macro.tokens
{
	/// <summary>
	/// Returns the given number of characters from the start of a text string.
	/// </summary>
	public class LeftToken : FuncToken
	{
		public LeftToken() 
			: base(1)
		{
			functionName = "LEFT";

			functionFullName = "LEFT(text,num_chars)";

			functionDescription = "Returns the characters from the left of a text string, given a length.";

			numberOfArguments = java.lang.Integer.valueOf(2);

			argumentName = (new string[]{"Text", "Num_chars"});

			argumentDescription = (new string[]{"is the text string from which you want to extract characters.", "specifies how many characters to return from the left of Text."});
			
			argumentType = (new string[]{"text", "number"});

			category = "Text";
		}
		
		public override bool isUnary()
		{
			return false;
		}

		internal override object evalIn(DataSourceNode n, DataSourceNode[] parms, Locale l, ReportProperties rep) // throws EquationException
		{
			if (tokens.size() == 0)
				throw new EquationException("Missing parameter for LEFT()", EquationException.WRONG_NUMBER_OF_PARAMETERS);

			Token t = getToken(0);
			t.setUseStringVal(true);
			object o = t.evalScalar(n, parms, l, rep);

			if (o == null)
				return "#N/A";
			string text = o.ToString();

			int numberOfChars = 1;
			// The count is read only when exactly two arguments are given; otherwise the default
			// of 1 stands.
			if (tokens.size() == 2)
			{
				t = getToken(1);
				t.setUseStringVal(true);
				o = t.evalScalar(n, parms, l, rep);
				// Even with the string-value request above, the result must still be a
				// java.lang.Number, or the function gives "#N/A".
				if (!(o is java.lang.Number))
					return "#N/A";

				java.lang.Number num = (java.lang.Number)o;
				numberOfChars = num.intValue();
			}

			// For example, "Report" with 3 gives "Rep", "ab" with 5 is clamped to 2 and gives
			// "ab", and a count of 2.9 truncates to 2.
			if (numberOfChars > text.Length)
				numberOfChars = text.Length;
			else
				if (numberOfChars < 0)
					return "#N/A";

			return text.Substring(0, numberOfChars);
		}
	}
}
