/*
 * Shared base for comparison tokens such as < and <=, which pass priority 4 through this
 * constructor to Token.
 */
using System;
using net.obteren.datasource;
using net.obteren.util.datetime;
using net.obteren.util.number;
using ReportProperties = net.obteren.xmlreport.ReportProperties;
namespace net.obteren.util.macro.tokens
{
    public abstract class LogicToken : Token
    {
        public LogicToken(int priority) : base(priority)
        {
        }
        /// <summary>
        /// Null becomes Boolean FALSE; any other value, boolean or not, is returned unchanged.
        /// </summary>
        protected internal static object convert(object var)
        {
            if (var == null)
            {
                return java.lang.Boolean.FALSE;
            }
            return var;
        }
    }
}
