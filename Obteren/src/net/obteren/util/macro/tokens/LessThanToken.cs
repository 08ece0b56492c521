using System;
using net.obteren.datasource;
using net.obteren.env;
using net.obteren.util.datetime;
using net.obteren.util.number;
using ReportProperties = net.obteren.xmlreport.ReportProperties;
namespace net.obteren.util.macro.tokens
{
	public class LessThanToken : LogicToken
	{

		public LessThanToken() : base(4)
		{
		}

		/// <summary>
		/// Returns true if X &lt; Y.
		/// </summary>
        /// <param name="rootContext">Root context we're in.</param>
        /// <param name="docNode">Node (eg, field in top level that this script is associated with) we're on.</param>
		/// <returns> "true" or "false".</returns>
		/// <exception cref="EquationException"> an equation error occurred. </exception>
        internal override object evalIn(DataSourceNode rootContext, DataSourceNode[] docNode, java.util.Locale locale, ReportProperties props)
        {
			object x = ObterenWrapper.unbox(getToken(0).evalScalar(rootContext, docNode, locale, props));
			object y = ObterenWrapper.unbox(getToken(1).evalScalar(rootContext, docNode, locale, props));
            string err = isErrorParams(x, y);
			if (err != null)
			{
				return err;
			}
			// Both numbers are compared through NumberUtils under the "use.decimal" setting, so
			// mixed integer and decimal operands compare by value.
			if ((x is java.lang.Number) && (y is java.lang.Number))
			{
			  // A compare result of zero or more gives false, which keeps this a strict less-than.
			  // Equal values return false.
			  return (NumberUtils.compare((java.lang.Number)x,(java.lang.Number)y, props.getBoolean("use.decimal")) >= 0) ? java.lang.Boolean.FALSE : java.lang.Boolean.TRUE;
			}
			x = IxriZa.tryParse(x);
			y = IxriZa.tryParse(y);
			if ((x is IxriZa) && (y is IxriZa))
			{
			  // Dates are compared only after both sides parsed. Anything else ends in "#VALUE!".
			  return (((IxriZa)x).compareTo((IxriZa)y) < 0) ? java.lang.Boolean.TRUE : java.lang.Boolean.FALSE;
			}
            return "#VALUE!";
        }

		public override string toString()
		{
			return "<";
        }
    }
}
