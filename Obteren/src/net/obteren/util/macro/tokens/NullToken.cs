/*
 * A token with no operands that evaluates to null, reports false from isValue and prints as an
 * empty string.
 */
using System;
using net.obteren.xmlreport;
using net.obteren.datasource;
using net.obteren.util.macro;

namespace net.obteren.util.macro.tokens
{
    /// <summary>
    /// This token is used for evaluation
    /// </summary>
	public class NullToken : Token
	{
        /// <summary>
        /// constructor
        /// </summary>
        public NullToken () : base (0)
		{
		}

        /// <summary>
        /// isValue is false even though evaluation produces a result, namely null.
        /// </summary>
        public override bool isValue()
        {
            return false;
        }

        internal override object evalIn(DataSourceNode dataNode, DataSourceNode[] context, java.util.Locale locale, ReportProperties context2)
        {
            return null;
        }

        public override String ToString() 
		{
			// An empty string means the token contributes no text when the expression is printed.
			return "";
		}
	}
}
