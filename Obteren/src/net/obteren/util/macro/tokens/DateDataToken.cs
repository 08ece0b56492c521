/*
 * Implements the DATEDATA macro function. The first argument is evaluated to query text, and that
 * query's data are fetched from the current data node. Each non-null element is then parsed into a
 * date value at the start of the day with a UTC offset. The second argument supplies the date
 * format. Parse errors and a query that is not text are wrapped into EquationException.
 */
using System;
using java.text;
using java.time.format;
using net.obteren.util.datetime;
using net.obteren.datasource;
using net.obteren.env;
using net.obteren.xmlreport;

namespace net.obteren.util.macro.tokens {
public class DateDataToken : FuncToken {

	/// <summary>
	/// Constructs a DATEDATA token.
	/// </summary>
	public DateDataToken() : base() {
        functionName = "DATEDATA";
        functionFullName = "DATEDATA(text, input)";
        functionDescription = "Returns a date type dataset using the text, using input as the date format.";
        numberOfArguments = java.lang.Integer.valueOf(2);
        argumentName = new string[2] { "Text", "Text"};
        argumentDescription = new string[2] { "is the data query for which you would like to retrieve data", "is the date format to use (DateTimeFormatter)"};
        argumentType = new string[2] { "text", "text" };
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
        if (this.tokens.size() < 2)
            throw new EquationException("Missing parameter for datedata()");

        object qobj = getToken(0).evalScalar(currentData, repeatData, locale, props);

        object[] queried;
        try {
            // A query that does not evaluate to text, including null, is rejected before any data
            // is fetched.
            if(!(qobj is string))
                throw new DataSourceException("Error getting data from: " +  qobj);
            string query = (string) qobj;

            //if the query is just a single variable, process it as if it was a repeat section.
            if (getToken(0) is VariableToken)
                queried = new object[] { query };
            else
                queried = currentData.getEquationData(query, repeatData, locale);
            // The format argument is passed through DateFormatter.convertExcelToJava and then used
            // as a DateTimeFormatter pattern with the given locale. An empty result leaves the
            // formatter null.
            String expr = getToken(1).evalScalar(currentData, repeatData, locale, props).ToString();
            expr = DateFormatter.convertExcelToJava(expr);
            DateTimeFormatter fmt = (string.IsNullOrEmpty(expr)) ? null :  DateTimeFormatter.ofPattern(expr, locale);
            string sTmp = null;
            // Elements are replaced in place in the queried array, and null elements stay null.
            for (int ix = 0; ix < queried.Length; ix++) {
                if (queried[ix] == null)
                    continue;
                // Values that IxriZa.tryParse already accepts keep only their local date, rebuilt
                // at the start of the day with a UTC offset, so any time part is dropped.
                Object obj = IxriZa.tryParse(queried[ix]);
                if (obj is IxriZa)
                    queried[ix] = new IxriZa(((IxriZa) obj).getLocalDate().atStartOfDay().atOffset(java.time.ZoneOffset.UTC));
                else {
                    try {
                        sTmp = queried[ix].ToString();
                        if (fmt != null)
                            queried[ix] = new IxriZa(java.time.LocalDate.parse(sTmp, fmt).atStartOfDay().atOffset(java.time.ZoneOffset.UTC));
                        else {
                            TRAP.trap();
                            queried[ix] = IxriZa.tryParse(queried[ix]);
                        }
                    }
                    catch (java.time.format.DateTimeParseException ex) {
                        // A parse failure reports the query, the element index, the raw text and
                        // the format, and the outer catch wraps it again into an
                        // EquationException.
                        throw new DataSourceException(java.lang.String.format("date data(%s[%d]) evaluated (%s,%s) error: %s", query, java.lang.Integer.valueOf(ix), sTmp, expr, ex.getMessage()));
                    }
                }
            }
            // A single-element result is returned as a scalar, and any other length, including
            // zero, returns the array.
            return queried.Length == 1 ? queried[0] : queried;
        }
        catch (DataSourceException ex) {
            throw new EquationException("Problem evaluating DATEDATA function for query: " + qobj, ex);
        }
    }

	}//class
}//namespace
