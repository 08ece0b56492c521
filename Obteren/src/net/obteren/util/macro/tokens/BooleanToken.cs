/*
 * Holds a fixed boolean as a value token. Evaluation ignores the node, attributes, locale and
 * properties and returns the matching java.lang.Boolean constant, and toString gives lowercase
 * text.
 */
using System;
using System.Text;
using net.obteren.datasource;
using net.obteren.xmlreport;

using StringBuilder = System.Text.StringBuilder;

namespace net.obteren.util.macro.tokens
{
    /**
     * Boolean value token.
     */
    public class BooleanToken : ValueToken
    {
        internal bool val;
        /**
         * Create new token.
         *
         * @param val node val.
         */
        public BooleanToken(bool val)
        {
            this.val = val ? true : false;
        }   // BooleanToken()

        public override bool isValue()
        {
            return true;
        }
        internal override Object evalIn(DataSourceNode n, DataSourceNode[] attrs, java.util.Locale locale, ReportProperties prop)
        {
            // Returns the shared Boolean.TRUE or Boolean.FALSE instances, so no new object is
            // allocated per evaluation.
            return val ? java.lang.Boolean.TRUE : java.lang.Boolean.FALSE;
        }
        public override string toString()
        {
            if (val == true)
                return "true";
            return "false";
        }

    }   // class BooleanToken
}   // namespace net.obteren.util.macro.tokens
