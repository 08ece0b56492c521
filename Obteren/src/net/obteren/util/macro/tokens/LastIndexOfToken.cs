/*
 * Implements the LASTINDEXOF macro function, returning as a java.lang.Long the zero-based start of
 * the last ordinal match of the second argument within the first, or -1 when absent. The arguments
 * are converted with ToString as evaluated, without the string-value request INDEXOF makes, and a
 * null from either gives "#N/A".
 */
using System;
using java.util;
using net.obteren.datasource;
using net.obteren.env;
using net.obteren.xmlreport;

namespace net.obteren.util.macro.tokens
{
	/// <summary>
	/// Returns the last index of one text string within another text string.
	/// </summary>
	public class LastIndexOfToken : FuncToken
	{
		public LastIndexOfToken() 
			: base(1)
		{
			functionName = "LASTINDEXOF";

			functionFullName = "LASTINDEXOF(within_text,find_text)";

			functionDescription = "Returns the last index of one text string within another text string.";

			numberOfArguments = java.lang.Integer.valueOf(2);

			argumentName = (new string[]{"Within_text", "Find_text"});

			argumentDescription = (new string[]{"is the text containing the text you want to find.", "is the text you want to find the index of."});
			
			argumentType = (new string[]{"text", "text"});

			category = "Text";
		}
		
		public override bool isUnary()
		{
			return false;
		}

		internal override object evalIn(DataSourceNode n, DataSourceNode[] parms, Locale l, ReportProperties rep) // throws EquationException
		{
			if (tokens.size() == 0)
				throw new EquationException("Missing parameter for lastindexof()", EquationException.WRONG_NUMBER_OF_PARAMETERS);

			object o = getToken(0).evalScalar(n, parms, l, rep);
			if (o == null)
				return "#N/A";
			string searchIn = o.ToString();

			o = getToken(1).evalScalar(n, parms, l, rep);
			if (o == null)
				return "#N/A";
			string findString = o.ToString();
			
			// An empty find text is answered with the length of the searched text, so "abc" gives
			// 3; otherwise "abcabc" and "bc" give 4.
			return java.lang.Long.valueOf(findString.Length == 0 ? searchIn.Length : searchIn.LastIndexOf(findString, StringComparison.Ordinal));
		}
	}
}
