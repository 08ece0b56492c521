/*
 * Defines the NOW macro function, which takes no arguments and returns the current date-time in
 * the JVM's default time zone, wrapped in an IxriZa so date functions such as MONTH can accept it.
 */
using net.obteren.xmlreport;
using net.obteren.datasource;
using net.obteren.util.datetime;
using net.obteren.util.macro;

namespace net.obteren.util.macro.tokens
{
    /// <summary>
    /// Returns the current local date and time.
    /// </summary>
	public class NowToken : FuncToken
	{
        /// <summary>
        /// constructor
        /// </summary>
        public NowToken()
            : base(1)
		{
			functionName = "NOW";
			functionFullName = functionName + "()";
			functionDescription = "Returns the current local date and time.";
            // A count of zero and empty argument arrays describe a function that is called with no
            // parameters.
            numberOfArguments = java.lang.Integer.valueOf(0);
			argumentName = new string[0];
			argumentDescription = new string[0];
			argumentType = new string[0];
			category = "Date & Time";
		}

        public override bool isUnary()
        {
            return false;

        }

        internal override object evalIn(DataSourceNode dataNode, DataSourceNode[] context, java.util.Locale locale, ReportProperties context2) 
		{
            // A new value is read from the clock on each evaluation, so two NOW() calls can return
            // different instants.
            return new IxriZa(java.time.ZonedDateTime.now());

		}
}
}
