using System.Linq;
using ikvm.extensions;
using net.obteren.datasource;
using net.obteren.env;
using net.obteren.util.datetime;
using ReportProperties = net.obteren.xmlreport.ReportProperties;
namespace net.obteren.util.macro.tokens
{
	public class MinuteToken : FuncToken
	{
		public MinuteToken() : base(1)
		{
			functionName = "MINUTE";
			functionFullName = "MINUTE(date)";
			functionDescription = "Returns the minutes value of the given date/time object.";
			numberOfArguments = java.lang.Integer.valueOf(1);
			argumentName = new string[] {"Date"};
			argumentDescription = new string[] {"is the date to extract the minute from."};
			argumentType = new string[] {"date/time object"};
			category = "Date & Time";
		}

		public override bool isUnary()
		{
			return false;
		}

		/// <summary>
		/// Returns the value of this expression on the given data set.
		/// </summary>
        /// <param name="rootContext">Root context we're in.</param>
        /// <param name="docNode">Node (eg, field in top level that this script is associated with) we're on.</param>
		/// <returns> the target node value as an Integer.</returns>
		/// <exception cref="EquationException"> an equation error occurred. </exception>
		internal override object evalIn(DataSourceNode rootContext, DataSourceNode[] docNode, java.util.Locale locale, ReportProperties props)
        {
			// Exactly one argument is required. Any other count throws rather than returning an
			// error value.
			if (tokens.size() != 1)
			{
				string err = "Invalid number of parameters for MINUTE() (need 1; found " + tokens.size() + ")";
				throw new EquationException(err, EquationException.WRONG_NUMBER_OF_PARAMETERS);
			}
			object parameter = getToken(0).evalScalar(rootContext, docNode, locale, props);
			// Only an already-typed date-time is accepted. Unlike the comparisons, text is not run
			// through date parsing, so a date string throws.
			if (!(parameter is IxriZa)) //is this is a full date (ie, date+time)
			{
			  string err = "The passed in parameter needs to be a Date. Passed in value is a " + (parameter == null ? "null" : parameter.getClass().getName());
              throw new EquationException(err, 1);
            }
			IxriZa dt = (IxriZa) parameter;
            // The minute is read from the offset date-time, so it reflects that value's own offset
            // rather than the report locale.
            return java.lang.Integer.valueOf(dt.getOffsetDateTime().getMinute());
        }
    }
}
