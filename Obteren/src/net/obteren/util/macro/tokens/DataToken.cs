using System;
using System.Linq;
using net.obteren.datasource;
using net.obteren.env;
using net.obteren.xmlreport;

namespace net.obteren.util.macro.tokens {
/// <summary>
/// Formula function returning the data selected by a query text, or by a variable's values
/// directly.
/// </summary>
public class DataToken : FuncToken {


	/// <summary>
	/// Constructs a DATA token.
	/// </summary>
	public DataToken() : base() {
        functionName = "DATA";
        functionFullName = "DATA(text)";
        functionDescription = "Returns a dataset using the text.";
        numberOfArguments = java.lang.Integer.valueOf(1);
        argumentName = new string[1] { "Text" };
        argumentDescription = new string[1] { "is the data query for which you would like to retrieve data" };
        argumentType = new string[1] { "text" };
        category = "Database";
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
        if (this.tokens.size() < 1)
			throw new EquationException("Missing parameter for data()");

        object query = null;
		try {
			object[] queried;
            //if the query is just a single variable, process it as if it was a repeat section.
			if (getToken(0) is VariableToken)
				queried = getToken(0).evalArray(currentData, repeatData, locale, props);
			else {
				query = getToken(0).evalScalar(currentData, repeatData, locale, props);
				if(query == null)
					return null;
				// A non-string query is raised as a DataSourceException and rethrown below as a
				// type error that names the query value.
				if(!(query is string))
					throw new DataSourceException("Error getting data from: " +  query);

				queried = currentData.getEquationData((string) query, repeatData, locale);
			}

            //if we got a single value back that is a string or number, that indicates something that it would be better to reference as a bookmark,
            // so try evaluating it. Ex: DATA("Data1") - "Data1" will be returned as data if it exists, but it should be the data this references.
            Object[] queryAry = queried;
            // A single string or Integer result is treated as a reference and evaluated as a
            // formula, so DATA("Data1") returns what Data1 points to.
            if (queryAry != null && queryAry.Length == 1 && (queryAry[0] is String || queryAry[0] is java.lang.Integer)) {
                Token t = MacroEvaluator.createToken(queryAry[0].ToString(), true, false, props);
                Object newQry = t.evalScalar(currentData, repeatData, locale, props);
                queryAry[0] = newQry;
            }

			if (queried == null)
				return null;
			if (queried is Object[]) {
                Object[] queryArray = queried;
                // A single value is returned unwrapped; an empty array is returned as an array.
                if (queryArray.Length == 1)
					return queryArray[0]; //only one function (usually) so just return it.
                if(queryArray.Length == 0)
                    return queryArray; //if its an array, return it, even if it has no data in it.

                for (int ix = 0; ix < queryArray.Length; ix++)
                    queryArray[ix] = ObterenWrapper.unbox(queryArray[ix]);
                //its possible this is "DATA(B1)" where it should be "DATA("Data1") - see above. Unlikely, but possible.
                for (int ix = 0; ix < queryArray.Length && (queryArray[ix] is String || queryArray[ix] is java.lang.Integer); ix++) {
                    Token t = MacroEvaluator.createToken(queryArray[ix].ToString(), true, false, props);
                    Object newQry = t.evalScalar(currentData, repeatData, locale, props);
                    queryArray[ix] = newQry;
                }
            }
			else
				return queried;
			return queried;
		}
		catch (DataSourceException ex) {
			throw new EquationException("DataToken.eval: getToken(0).eval requires a string, returned " + query + " class:" + (query == null ? "null" : ikvm.runtime.Util.getClassFromObject(query).getName()), ex);
		}
		catch(Exception ex) {
			// Any other failure, including from re-evaluating references, is wrapped with the
			// query value for context.
			throw new EquationException("DataToken.eval() getToken(0).eval returned " + query + " class:" + (query == null ? "null" : ikvm.runtime.Util.getClassFromObject(query).getName()), ex);
		}
	}

}//class
}//namespace
