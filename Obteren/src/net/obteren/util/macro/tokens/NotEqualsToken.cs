/*
 * Implements the != operator by running EqualsToken.areEqual on this token's operands and
 * inverting a Boolean result.
 */
using System;
using net.obteren.xmlreport;
using net.obteren.datasource;
using net.obteren.util.macro;

namespace net.obteren.util.macro.tokens
{
    /// <summary>
    /// Token for comparing elements/values for inequality.
    /// </summary>
	public class NotEqualsToken : LogicToken
	{
        /// <summary>
        /// constructor
        /// </summary>
		public NotEqualsToken () : base(4)
		{
		}

        internal override object evalIn(DataSourceNode dataNode, DataSourceNode[] context, java.util.Locale locale, ReportProperties context2)
        {
            object ret = EqualsToken.areEqual(this, dataNode, context, locale, context2);
            // Any result from areEqual that is not a Boolean is passed through unchanged instead
            // of being inverted.
            if (ret is java.lang.Boolean)
                return (((java.lang.Boolean)ret).booleanValue() ? java.lang.Boolean.FALSE : java.lang.Boolean.TRUE);
            return ret;
        }


        public override String ToString() 
		{
			return "!=";
		}
	}
}
