/*
 * Implements the LEN macro function, returning as a java.lang.Integer the character count of the
 * first argument's ToString form, or "#N/A" when the argument evaluates to null.
 */
using java.util;
using net.obteren.datasource;
using net.obteren.env;
using net.obteren.xmlreport;

namespace net.obteren.util.macro.tokens
{
	/// <summary>
	/// Returns the number of characters in a text string.
	/// </summary>
	public class LenToken : FuncToken
	{
		public LenToken() 
			: base(1)
		{
			functionName = "LEN";

			functionFullName = "LEN(text)";

			functionDescription = "Returns the number of characters in a text string.";

			numberOfArguments = java.lang.Integer.valueOf(1);

			argumentName = (new string[]{"Text"});

			argumentDescription = (new string[]{"is the text whose length you want to find."});

			argumentType = (new string[]{"text"});

			category = "Text";
		}
		
		public override bool isUnary()
		{
			return false;
		}

		internal override object evalIn(DataSourceNode n, DataSourceNode[] parms, Locale l, ReportProperties rep) // throws EquationException
		{
			if (tokens.size() == 0)
				throw new EquationException("Missing parameter for LEN()", EquationException.WRONG_NUMBER_OF_PARAMETERS);

			object o = getToken(0).evalScalar(n, parms, l, rep);
			if (o == null)
				return "#N/A";
			string text = o.ToString();

			// The length counts the UTF-16 code units of the string, so "abc" gives 3, and a
			// ToString that returns null counts as 0.
			return java.lang.Integer.valueOf(text != null ? text.Length : 0);
		}
	}
}
