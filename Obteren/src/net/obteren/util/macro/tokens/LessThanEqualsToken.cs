using System;
using net.obteren.datasource;
using net.obteren.env;
using net.obteren.util.datetime;
using net.obteren.util.number;
using ReportProperties = net.obteren.xmlreport.ReportProperties;
namespace net.obteren.util.macro.tokens
{
	public class LessThanEqualsToken : LogicToken
	{

		public LessThanEqualsToken() : base(4)
		{
		}

		/// <summary>
		/// Returns true if X &lt;= Y.
		/// </summary>
        /// <param name="rootContext">Root context we're in.</param>
        /// <param name="docNode">Node (eg, field in top level that this script is associated with) we're on.</param>
		/// <returns> "true" or "false".</returns>
		/// <exception cref="EquationException"> an equation error occurred. </exception>
        internal override object evalIn(DataSourceNode rootContext, DataSourceNode[] docNode, java.util.Locale locale, ReportProperties props)
        {
            object x = ObterenWrapper.unbox(getToken(0).evalScalar(rootContext, docNode, locale, props));
            object y = ObterenWrapper.unbox(getToken(1).evalScalar(rootContext, docNode, locale, props));
            // Error values in either operand are passed back unchanged before any type checks.
            // This keeps an earlier error from turning into "#VALUE!".
            string err = isErrorParams(x, y);
			if (err != null)
			{
				return err;
			}
			if ((x is java.lang.Number) && (y is java.lang.Number))
			{
                // Any positive compare result means x is greater, so that alone gives false. Equal
                // values, including differently typed numbers that compare as equal, give true.
                return (NumberUtils.compare((java.lang.Number)x, (java.lang.Number)y, props.getBoolean("use.decimal")) > 0) ? java.lang.Boolean.FALSE : java.lang.Boolean.TRUE;
			}
			// This runs only when the operands are not both numbers. A mixed pair such as number
			// and text falls through to date parsing, and if either side fails to become a date
			// the result is "#VALUE!".
			x = IxriZa.tryParse(x);
			y = IxriZa.tryParse(y);
			if ((x is IxriZa) && (y is IxriZa))
			{
                return (((IxriZa)x).compareTo((IxriZa)y) <= 0) ? java.lang.Boolean.TRUE : java.lang.Boolean.FALSE;
			}
            return "#VALUE!";
        }

		public override string toString()
		{
			return "<=";
        }

    }
}
