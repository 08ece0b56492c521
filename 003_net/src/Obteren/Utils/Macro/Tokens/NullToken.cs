using System;
using Obteren.XmlReport;
using Obteren.DataSource;
using Obteren.Utils.Arrays;
using Obteren.Utils.Macro;

namespace Obteren.Utils.Macro.Tokens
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
        /// Not reported as a value even though evaluation yields null; the empty ToString keeps it
        /// out of rendered expressions.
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
			return "";
		}
	}
}
