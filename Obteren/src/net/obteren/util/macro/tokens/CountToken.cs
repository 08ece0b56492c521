/*
 * Implements the COUNT macro function, which evaluates every argument as an array and counts the
 * non-null elements across all arguments, returning the total as a Java Long.
 */
using net.obteren.datasource;
using net.obteren.env;
using net.obteren.xmlreport;

namespace net.obteren.util.macro.tokens {
public class CountToken : FuncToken {


	/// <summary>
	/// Constructs a COUNT token.
	/// </summary>
	public CountToken() : base() {
        functionName = "COUNT";
        functionFullName = "COUNT(value1,value2,...)";
        functionDescription = "Counts the number of values in a range that contains numbers.";
        numberOfArguments = java.lang.Integer.valueOf(-255);
        argumentName = new string[1] { "Value"};
        argumentDescription = new string[1] { "value1,value2,... are 1 to 255 arguements that can contain or refer to a variety of different types of data."};
        argumentType = new string[1] { "number" };
        category = "Statistical";
	}

	/// <summary>
	/// Inidicates whether this function has only 1 argument.
	/// </summary>
	public override bool isUnary() {
		return true;
	}

	/// <summary>
	/// Evaluates this token.
	/// </summary>
	internal override object evalIn(DataSourceNode currentData, DataSourceNode[] repeatData, java.util.Locale locale, ReportProperties props) {
        long ret = 0;
        for (int ix = 0; ix < tokens.size(); ix++) {
            Token token = (Token)tokens.get(ix);
            // Arguments that are NullToken instances are skipped without being evaluated, so they
            // add nothing to the count.
            if (token is NullToken)
                continue;

            object[] tmp = token.evalArray(currentData, repeatData, locale, props);
            // A null array adds zero, and otherwise each non-null element adds one whatever its
            // type, so arguments yielding {1, null, 3} and {"x"} give 3.
            if (tmp != null) {
                for (int x = 0; x < tmp.Length; x++) {
                    if (tmp[x] != null)
                        ret++;
                }
            }
        }
		return java.lang.Long.valueOf(ret);
	}

}//class
}//namespace
