/*
 * Implements the CONTAINS macro function, which evaluates two arguments as scalars, turns both
 * into text and reports whether the first includes the second as a Java Boolean.
 */
using System;
using net.obteren.datasource;
using net.obteren.env;
using net.obteren.xmlreport;

namespace net.obteren.util.macro.tokens {
public class ContainsToken : FuncToken {


	/// <summary>
	/// Constructs a Contains token.
	/// </summary>
	public ContainsToken() : base() {
        functionName = "CONTAINS";
        functionFullName = "CONTAINS(within_text,find_text)";
        functionDescription = "Returns whether one text string contains another text string.";
        numberOfArguments = java.lang.Integer.valueOf(2);
        argumentName = new string[2] { "Within_text", "Find_text"};
        argumentDescription = new string[2] { "is the text containing the text you want to find.", "is the text you want to find."};
        argumentType = new string[2] { "text", "text" };
        category = "Text";
	}

	/// <summary>
	/// Inidicates whether this function has only 1 argument.
	/// </summary>
	public override bool isUnary() {
		return false;
	}

	/// <summary>
	/// Evaluates this token.
	/// </summary>
	internal override object evalIn(DataSourceNode currentData, DataSourceNode[] repeatData, java.util.Locale locale, ReportProperties props) {
        // Only an empty argument list is rejected here, and arguments after the second are never
        // evaluated.
        if (this.tokens.size() == 0)
            throw new EquationException("Missing parameter for contains()");

        object origObj = getToken(0).evalScalar(currentData, repeatData, locale, props);
        // A null from either argument returns the "#N/A" text instead of a Boolean, so callers can
        // get back either a string or a Boolean.
        if (origObj == null)
            return "#N/A";
        string origStr = origObj.ToString();

        object findObj = getToken(1).evalScalar(currentData, repeatData, locale, props);
        if (findObj == null)
            return "#N/A";
        string findStr = findObj.ToString();

		// String.Contains is case-sensitive and ordinal, so CONTAINS("Report", "rep") is false,
		// and an empty find text always gives true.
		return origStr.Contains(findStr) ? java.lang.Boolean.TRUE : java.lang.Boolean.FALSE;
	}

}//class
}//namespace
