/*
 * Implements the * operator as multiplication of two numeric operands, each of which may be a
 * single value or a list. getParameters supplies the operands, and any errors it reports are
 * returned as the result. Results are computed element by element, with the shorter list's last
 * element reused, and the use.decimal report setting is handed to NumberUtils.multiply.
 */
using System;
using net.obteren.xmlreport;
using net.obteren.datasource;
using net.obteren.util.macro;
using net.obteren.util.number;

namespace net.obteren.util.macro.tokens
{
    /// <summary>
    /// This token is used for evaluation
    /// </summary>
	public class MultToken : ArithToken
	{
        /// <summary>
        /// constructor
        /// </summary>
        public MultToken () : base (2)
		{
		}

		internal override object evalIn(DataSourceNode dataNode, DataSourceNode[] context, java.util.Locale locale, ReportProperties context2) 
		{
            Parameters p = getParameters(dataNode, context, locale, NUMBER_OK, context2);
            if (p.errors != null)
                return p.errors;

            object left = p.@params[0].get(0);
            object right = p.@params[1].get(0);

            int leftLen = p.@params[0].size();
            int rLen = p.@params[1].size();

            // The result has as many elements as the longer operand; for example, lengths 2 and 3
            // give three products, and the third pairs the last left element with the third right
            // element.
            java.lang.Number[] ret = new java.lang.Number[Math.Max(leftLen, rLen)];
            for (int i = 0; i < ret.Length; i++)
            {
                ret[i] = NumberUtils.multiply( (java.lang.Number) p.@params[0].get(Math.Min(i, leftLen - 1)), (java.lang.Number)p.@params[1].get(Math.Min(i, rLen - 1)), context2.getBoolean("use.decimal"));
            }
            // A one-element result is returned as a plain Number rather than an array.
            if (ret.Length == 1)
                return ret[0];
            return ret;
		}

        public override String ToString()
        {
            return "*";
        }
    }
}
