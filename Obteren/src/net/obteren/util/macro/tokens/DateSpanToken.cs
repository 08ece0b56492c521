/*
 * Evaluates a three-argument formula call into a DateTimeSpan of years, months and days. The
 * constructor fills only the descriptive metadata inherited from FuncToken. evalIn checks the
 * argument count, evaluates the three child tokens in order, converts each through CalvaLio and
 * stops at the first one that yields no number. The Number values that get through are passed to
 * DateTimeSpan along with zero time fields.
 */
using System;
using net.obteren.datasource;
using net.obteren.env;
using net.obteren.util.parameters;
using net.obteren.xmlreport;

namespace net.obteren.util.macro.tokens
{

   /// <summary>
   /// Formula function DATESPAN(years,months,days), which builds a DateTimeSpan with zero hours,
   /// minutes and seconds.
   /// </summary>
   public class DateSpanToken:net.obteren.util.macro.tokens.FuncToken
   {

		/// <summary>
		/// Sets the name, signature, help text and category; argumentName, argumentDescription and
		/// argumentType each hold three entries, matching the count of 3.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[IKVM.Attributes.LineNumberTable(new byte[] { 159, 155, 105, 107, 107, 107, 108, 127, 5, 127, 5, 127, 5, 107 })]
		public DateSpanToken():base(1)
		{
			this.functionName = "DATESPAN";
			this.functionFullName = "DATESPAN(years,months,days)";
			this.functionDescription = "Can be added to a date to offset it.";
			this.numberOfArguments = java.lang.Integer.valueOf(3);
			this.argumentName = new System.String[]{"Years", "Months", "Days"};
			this.argumentDescription = new System.String[]{"is the number of years to offset.", "is the number of months to offset.", "is the number of days to offset."};
			this.argumentType = new System.String[]{"number", "number", "number"};
			this.category = "Date & Time";
		}


		public override bool  isUnary()
		{
			return false;
		}


		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[IKVM.Attributes.Throws(new System.String[]{"net.windward.env.EquationException"})]
		[IKVM.Attributes.LineNumberTable(new byte[] { 159, 171, 110, 255, 27, 70, 114, 103, 104, 137, 169, 114, 104, 105, 139, 170, 115, 105, 105, 139, 170, 158 })]
		internal override System.Object evalIn(net.obteren.datasource.DataSourceNode contextXml, net.obteren.datasource.DataSourceNode[] groupData, java.util.Locale locale, net.obteren.xmlreport.ReportProperties reportProperties)
		{
			// The count is checked before any argument is evaluated, so a call with two or four
			// arguments throws an EquationException without evaluating any child token.
			if (tokens.size() != 3)
				throw new net.obteren.env.EquationException("Invalid number of parameters for DATESPAN() (need 3; found " + tokens.size() + ")", net.obteren.env.EquationException.WRONG_NUMBER_OF_PARAMETERS);
			// Each argument is converted through CalvaLio. If it yields no number, its error object
			// is returned at once, so later arguments are never evaluated.
			System.Object v = getToken(0).evalScalar(contextXml, groupData, locale, reportProperties);
			net.obteren.util.parameters.CalvaLio num = net.obteren.util.parameters.CalvaLio.from(v);
			java.lang.Number year;
			if (num.getNumber() != null)
				year = num.getNumber();
			else
				return num.getError();

			// Month and day repeat the same evaluate, convert and early-return steps, each with
			// its own CalvaLio instance.
			java.lang.Number month;
			v = getToken(1).evalScalar(contextXml, groupData, locale, reportProperties);
			net.obteren.util.parameters.CalvaLio numMonth = net.obteren.util.parameters.CalvaLio.from(v);
			if (numMonth.getNumber() != null)
				month = numMonth.getNumber();
			else
				return numMonth.getError();

			java.lang.Number day;
			v = getToken(2).evalScalar(contextXml, groupData, locale, reportProperties);
			net.obteren.util.parameters.CalvaLio numDay = net.obteren.util.parameters.CalvaLio.from(v);
			if (numDay.getNumber() != null)
				day = numDay.getNumber();
			else
				return numDay.getError();
			
			// The time fields are fixed at 0 because DATESPAN only takes date parts.
			DateTimeSpan ret = new DateTimeSpan(year, month, day, java.lang.Integer.valueOf(0), java.lang.Integer.valueOf(0), java.lang.Integer.valueOf(0));
			// This method does no truncation or range check, so each Number reaches DateTimeSpan
			// exactly as getNumber() returned it. For example, DATESPAN(1, -2, 0.5) passes 1, -2
			// and 0.5, followed by three zeros for the time fields.
			return ret;
		}
	}
}
