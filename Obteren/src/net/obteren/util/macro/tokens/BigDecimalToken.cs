using System;
using System.Text;
using net.obteren.datasource;
using net.obteren.util.number;
using net.obteren.xmlreport;

using StringBuilder = System.Text.StringBuilder;

namespace net.obteren.util.macro.tokens
{
    /**
     * Number value token for really large numbers.
     */
    public class BigDecimalToken : ValueToken
    {
        public String stringVal;
        internal java.math.BigDecimal val;

        /**
         * Create new token from BigDecimal.
         *
         * @param val node val.
         */
        public BigDecimalToken(java.math.BigDecimal val)
        {
            this.val = val;
            // The value is rebuilt from its string form, so the token holds its own BigDecimal and
            // not the caller's.
            this.val = new java.math.BigDecimal(val.toString());
        }   // BigDecimalToken()

        /**
         * Create new token from String
         *
         * @param val string value.
         */
        public BigDecimalToken(String val)
        {
            // stringVal is set only by this constructor; the BigDecimal constructor throws on
            // unparsable text.
            this.stringVal = val;
            this.val = new java.math.BigDecimal(val);
        }   // BigDecimalToken()

        public override void setNegative()
        {
            // Negation replaces the stored value, so a unary minus is folded into the literal.
            val = val.negate();
            if (stringVal != null)
                stringVal = stringVal.StartsWith("-") ? stringVal.Substring(1) : "-" + stringVal;
        }

        public override bool isValue()
        {
            return true;
        }

        internal override Object evalIn(DataSourceNode n, DataSourceNode[] attrs, java.util.Locale locale, ReportProperties prop)
        {
            return val;
        }
        public override string toString()
        {
            return val.toString();
        }
    }   // class
}   // namespace net.obteren.util.macro.tokens
