/*
 * Implements OFFSETTOTALMINUTES. It requires exactly one argument and resolves it with
 * getDateParam. It returns the UTC offset of the resulting OffsetDateTime as whole minutes in an
 * Integer. Whatever getDateParam returns that is not an IxriZa, such as an error value, is
 * returned unchanged.
 */
using IKVM.Runtime;
using java.lang;
using java.time;
using java.util;
using net.obteren.datasource;
using net.obteren.env;
using net.obteren.util.datetime;
using net.obteren.util.number;
using net.obteren.util.macro;
using net.obteren.xmlreport;
#pragma warning disable 1591

namespace net.obteren.util.macro.tokens
{
    public class OffsetTotalMinutesToken : FuncToken
    {
        public OffsetTotalMinutesToken() : base(1)
        {
            this.functionName = "OFFSETTOTALMINUTES";
            this.functionFullName = "OffsetTotalMinutes(datetime)";
            this.functionDescription = "Returns the offset of a datetime in minutes.";
            this.argumentName = new string[]
        {
            "date"
        };
            this.argumentDescription = new string[]
        {
            "A datetime"
        };
            this.argumentType = new string[]
        {
            "date"
        };
            this.numberOfArguments = Integer.valueOf(this.argumentName.Length);
            this.category = "Date & Time";
        }

        public override bool isUnary()
        {
            return false;
        }

        internal override object evalIn(DataSourceNode node, DataSourceNode[] aux, Locale local, ReportProperties rprops)
        {
            // Both a missing argument and an extra argument throw, rather than returning an error
            // value.
            if (this.tokens.size() != 1)
            {
                throw new EquationException(new StringBuilder().append("Invalid number of parameters for OffsetTotalMinutes() (need 1; found ").append(this.tokens.size()).append(")").toString(), EquationException.WRONG_NUMBER_OF_PARAMETERS);
            }
            object dateParam = this.getDateParam(node, aux, local, 0, rprops);
            if (!(dateParam is IxriZa))
            {
                return dateParam;
            }
            OffsetDateTime odt = ((IxriZa)dateParam).getOffsetDateTime();
            // Integer division truncates toward zero: an offset of +05:30 is 19800 seconds and
            // gives 330, while -03:30 gives -210.
            return Integer.valueOf(odt.getOffset().getTotalSeconds() / 60);
        }
    }
}
