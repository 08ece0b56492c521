/*
 * Evaluates a three-argument formula call into midnight UTC of the given calendar day. evalIn
 * rejects any count other than three before evaluating anything. It then converts year, month and
 * day through CalvaLio in that order and returns the first error object it meets. The three
 * numbers become an OffsetDateTime at 00:00:00 with a UTC offset, wrapped in an IxriZa.
 */
using net.obteren.env;
using net.obteren.datasource;
using net.obteren.util.datetime;
using net.obteren.util.parameters;
using net.obteren.xmlreport;

namespace net.obteren.util.macro.tokens
{
   /// <summary>
   /// Returns the date of the given year, month, and day.
   /// </summary>
   public class DateToken:net.obteren.util.macro.tokens.FuncToken
   {

		/// <summary>
		/// Creates new Date<para>
		/// </para>
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[IKVM.Attributes.LineNumberTable(new byte[] { 159, 157, 105, 107, 107, 107, 108, 127, 5, 127, 5, 127, 5, 107 })]
		public DateToken():base(1)
		{
			// Formula function DATE(year,month,day), returning midnight UTC of that day.
			this.functionName = "DATE";
			// These strings and the three-entry arrays only describe the function; evalIn does not
			// read them.
			this.functionFullName = "DATE(year,month,day)";
			this.functionDescription = "Returns the date of the given year, month, and day.";
			this.numberOfArguments = java.lang.Integer.valueOf(3);
			this.argumentName = new System.String[]{"Year", "Month", "Day"};
			this.argumentDescription = new System.String[]{"is the number for the year.", "is the number for the month.", "is the number for the day."};
			this.argumentType = new System.String[]{"number", "number", "number"};
			this.category = "Date & Time";
		}


		public override bool  isUnary()
		{
			return false;
		}


		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[IKVM.Attributes.Throws(new System.String[]{"net.windward.env.EquationException"})]
		[IKVM.Attributes.LineNumberTable(new byte[] { 159, 173, 110, 255, 27, 70, 114, 103, 104, 137, 169, 114, 104, 105, 139, 170, 115, 105, 105, 139, 170, 127, 5 })]
		internal override System.Object evalIn(net.obteren.datasource.DataSourceNode contextXml, net.obteren.datasource.DataSourceNode[] groupData, java.util.Locale locale, net.obteren.xmlreport.ReportProperties reportProperties)
		{
			// With the wrong count an EquationException is thrown and no child token is evaluated.
			if (tokens.size() != 3)
				throw new net.obteren.env.EquationException("Invalid number of parameters for Date() (need 3; found " + tokens.size() + ")", net.obteren.env.EquationException.WRONG_NUMBER_OF_PARAMETERS);
			// Each argument goes through CalvaLio, and the first one that is not numeric returns
			// its error object unchanged.
			System.Object v = getToken(0).evalScalar(contextXml, groupData, locale, reportProperties);
			net.obteren.util.parameters.CalvaLio num = net.obteren.util.parameters.CalvaLio.from(v);
			java.lang.Number year;
			if (num.getNumber() != null)
				year = num.getNumber();
			else
				return num.getError();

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

			// Fractions are truncated by intValue(). Invalid dates such as Feb 30 throw from
			// OffsetDateTime.of and do not roll over.
			java.time.OffsetDateTime dt = java.time.OffsetDateTime.of(year.intValue(), month.intValue(), day.intValue(), 0, 0, 0, 0, java.time.ZoneOffset.UTC);
			// Example: DATE(2023.9, 12, 25) truncates the year to 2023 and gives
			// 2023-12-25T00:00Z. Year 0 and negative years are within OffsetDateTime's range, so
			// DATE(0, 1, 1) succeeds instead of failing.
			return new net.obteren.util.datetime.IxriZa(dt);
		}
	}
}
