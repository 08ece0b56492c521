/*
 * Implements the CONCATENATE macro function, which evaluates each argument in order and appends
 * its text to one result string. Numeric literal tokens are turned into text directly by a private
 * helper. Every other argument is evaluated as an array, and all of that array's elements are
 * appended.
 */
using net.obteren.datasource;
using net.obteren.env;
using net.obteren.xmlreport;

namespace net.obteren.util.macro.tokens {
public class ConcatenateToken : FuncToken {


	/// <summary>
	/// Constructs a CONCATENATE token.
	/// </summary>
	public ConcatenateToken() : base() {
        functionName = "CONCATENATE";
        functionFullName = "CONCATENATE(text,text)";
        functionDescription = "Joins two or more text strings into one string.";
        numberOfArguments = java.lang.Integer.valueOf(2);
        argumentName = new string[2] { "Text", "Text"};
        argumentDescription = new string[2] {"is the first text string", "is the second text string."};
        argumentType = new string[2] { "text", "text" };
        category = "Text";
	}

    /// <summary>
    /// Returns the stored text of a long, double or big-decimal literal token. For any other token
    /// it returns null, so the caller falls back to evaluating that token.
    /// </summary>
    private static string convert(Token token) {
        if (token is LongToken)
            return ((LongToken)token).stringVal;
        if (token is DoubleToken)
            return ((DoubleToken) token).stringVal;
        if (token is BigDecimalToken)
            return ((BigDecimalToken)token).stringVal;
        return null;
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
	internal override object evalIn(DataSourceNode currentData, DataSourceNode[] repeatData, java.util.Locale locale, ReportProperties props){
		string str = "";
		for (int ix = 0; ix < tokens.size(); ix++) {
            Token token = getToken(ix);
            string tokenStr = convert(token);
            if (tokenStr != null)
                str += tokenStr;
            else {
                object[] tmp= getToken(ix).evalArray(currentData, repeatData, locale, props);
                // An empty array, or one whose first element is null, stops the whole join and
                // returns "#N/A", even if earlier arguments were already appended.
                if (tmp == null || tmp.Length == 0 || tmp[0] == null)
                    return "#N/A";
                object[] objArray = tmp;
                int objArrayIx = tmp.Length;
                // Later null elements add nothing, so an argument that evaluates to {"a", null,
                // "b"} appends "ab".
                for (int objArrayNdx = 0;  objArrayNdx < objArrayIx; ++objArrayNdx) {
                    object value = objArray[objArrayNdx];
                    str = str + (value == null ? "" : value.ToString());
                }
            }
        }
		return str;
	}

}//class
}//namespace
