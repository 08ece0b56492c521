/*
 * Implements the one-argument YEAR macro function, which returns the calendar year of a date
 * argument as an Integer. The argument must evaluate to an IxriZa value, and any other value, null
 * included, throws EquationException with the value's class name. The year is read from the
 * value's own offset date-time, not from a UTC conversion.
 */
namespace net.obteren.util.macro.tokens
{
	
	using IxriZa = net.obteren.util.datetime.IxriZa;
	using DataSourceNode = net.obteren.datasource.DataSourceNode;
	using EquationException = net.obteren.env.EquationException;
	using ReportProperties = net.obteren.xmlreport.ReportProperties;
	using StringBuilder = java.lang.StringBuilder;
	using LocalTime = java.time.LocalTime;
	using ZonedDateTime = java.time.ZonedDateTime;
	using Locale = java.util.Locale;
	using NotSupportedException = java.lang.UnsupportedOperationException;
	using ChronoField = java.time.temporal.ChronoField;
	using IKVM.Attributes;
	using IKVM.Runtime;

	public class YearToken : FuncToken
	{
		public YearToken() : base(1)
		{
			functionName = "YEAR";
			functionFullName = "YEAR(date)";
			functionDescription = "Returns the year of the given date.";
			numberOfArguments = java.lang.Integer.valueOf(1);
			argumentName = new string[]{"Date"};
			argumentDescription = new string[]{"is the date to extract the year from."};
			argumentType = new string[]{"date/time object"};
			category = "Date & Time";
		}
		
		public override bool isUnary()
		{
			return false;
		}
		
		/// <param name="locale">the locale of the values (en-US, fr-CA, etc)
		/// <param name="properties">the report properties
		/// </param>
		/// <summary> The value of this equation.
		/// </summary>
		/// <exception cref="EquationException">If there is a problem evaluating the equation.
		/// </exception>
		internal override System.Object evalIn(DataSourceNode evalNode, DataSourceNode[] fixedNodes, Locale locale, ReportProperties properties)
		{
			// Any count other than exactly one argument throws, and the message reports the number
			// found.
			if (this.tokens.size() != 1)
			{
				System.String mess = (new StringBuilder()).append("Invalid number of parameters for Year() (need 1; found ").append(this.tokens.size()).append(")").toString();
				int errorId = 1;
				throw new EquationException(mess, errorId);
			}
			
			System.Object startVal = getToken(0).evalScalar(evalNode, fixedNodes, locale, properties);
			if (!(startVal is IxriZa))
			{
				System.String mess = (new StringBuilder()).append("The passed in parameter needs to be a Date. Passed in value is a ").append(startVal == null ? "null" : java.lang.Object.instancehelper_getClass(startVal).getName()).toString();
				int errorId = 1;
				throw new EquationException(mess, errorId);
			}
			IxriZa dateT = (IxriZa) startVal;
			// YearFracToken converts to UTC before reading the year, but this reads it in the
			// value's stored offset. So for an instant just after midnight on 1 January at a
			// positive offset, the two functions can report different years.
			return java.lang.Integer.valueOf(dateT.getOffsetDateTime().getYear());
		}
	}
}
