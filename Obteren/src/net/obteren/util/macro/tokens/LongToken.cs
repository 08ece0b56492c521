using net.obteren.datasource;
using ReportProperties = net.obteren.xmlreport.ReportProperties;
namespace net.obteren.util.macro.tokens
{
    public class LongToken : ValueToken
    {
        public string stringVal;
		internal long val;

        public LongToken(java.lang.Long val) 
		{
		  this.val = val.longValue();
		}

        /// <summary>
        /// The original text is kept in stringVal, while val holds the parsed number. parseLong
        /// throws on text that is not an integer or that overflows a long.
        /// </summary>
        public LongToken(string val)
        {
            stringVal = val;
            this.val = java.lang.Long.parseLong(val);
        }

        /// <summary>
        /// val and stringVal are both negated. Negating long.MinValue wraps
        /// back to itself.
        /// </summary>
        public override void setNegative()
        {
            val = -val;
            if (stringVal != null)
                stringVal = stringVal.StartsWith("-", System.StringComparison.Ordinal) ? stringVal.Substring(1) : "-" + stringVal;
        }

        public override bool isValue()
        {
            return true;
        }


        /// <summary>
        /// Returns the value of this expression on the given data set.
        /// </summary>
        /// <param name="rootContext">Root context we're in.</param>
        /// <param name="docNode">Node (eg, field in top level that this script is associated with) we're on.</param>
        /// <returns> the target node value as a Long.</returns>
        /// <exception cref="EquationException"> an equation error occurred. </exception>
        internal override object evalIn(DataSourceNode rootContext, DataSourceNode[] docNode, java.util.Locale locale, ReportProperties props)
        {
            return java.lang.Long.valueOf(val);
        }

        public override string toString()
        {
            return java.lang.Long.toString(val);
        }
    }
}
