/*
 * Defines the NULL() macro function, which takes no arguments and evaluates to null, so that an
 * expression can compare a value such as DATA against null.
 */
using System;
using net.obteren.xmlreport;
using net.obteren.datasource;
using net.obteren.util.macro;

namespace net.obteren.util.macro.tokens
{
    /// <summary>
    /// Token for comparing elements/values that are null
    /// </summary>
	public class NullFunctionToken : FuncToken
	{
        /// <summary>
        /// constructor
        /// </summary>
        public NullFunctionToken()
            : base(1)
		{
			functionName = "NULL";
			functionFullName = functionName + "()";
            functionDescription = "Returns a null value.  Primarily used to compare against the value of DATA.";
			numberOfArguments = java.lang.Integer.valueOf(0);
			argumentName = new String[0];
			argumentDescription = new String[0];
			argumentType = new String[0];
			// Listed under the Database category, next to the data-related functions.
			category = "Database";
		}

        public override bool isUnary()
        {
            return false;
        }

        internal override object evalIn(DataSourceNode dataNode, DataSourceNode[] context, java.util.Locale locale, ReportProperties context2) 
		{
			// The data node, context, locale and properties are all ignored, and the result is
			// null in every case.
			return null;
		}

	}
}
