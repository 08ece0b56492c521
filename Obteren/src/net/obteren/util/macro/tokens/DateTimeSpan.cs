/*
 * Holds a time span as six java.lang.Number components from years down to seconds, in public
 * mutable fields. The constructor fills the fields, and toString renders them in one braced,
 * comma-separated string.
 */
namespace net.obteren.util.macro.tokens 
{
   /// <summary>
   /// Simple storage class with years (java.lang.Number), months (java.lang.Number), etc.
   /// </summary>
   public class DateTimeSpan:java.lang.Object
   {
		/// <summary>
		/// years.
		/// </summary>
		public java.lang.Number years;

		/// <summary>
		/// months.
		/// </summary>
		public java.lang.Number months;

		/// <summary>
		/// days.
		/// </summary>
		public java.lang.Number days;

		/// <summary>
		/// hours.
		/// </summary>
		public java.lang.Number hours;

		/// <summary>
		/// minutes.
		/// </summary>
		public java.lang.Number minutes;

		/// <summary>
		/// seconds.
		/// </summary>
		public java.lang.Number seconds;


		/// <summary>
		/// Each argument is stored as given, with no range or null check and no normalization, so
		/// 90 minutes stays 90 minutes.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[IKVM.Attributes.LineNumberTable(new byte[] { 159, 148, 104, 103, 103, 103, 104, 104, 104 })]
		public DateTimeSpan(java.lang.Number years, java.lang.Number months, java.lang.Number days, java.lang.Number hours, java.lang.Number minutes, java.lang.Number seconds
		):base()
		{
            this.years = years;
            this.months = months;
            this.days = days;
            this.hours = hours;
            this.minutes = minutes;
            this.seconds = seconds;
		}


		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[IKVM.Attributes.LineNumberTable(16)]
		public override System.String toString()
		{
			// The fields appear in fixed order from years to seconds, for example
			// {DATETIMESPAN:1,2,3,4,5,6}.
			return "{DATETIMESPAN:" + years + "," + months + "," + days + "," + hours + "," + minutes + "," + seconds + "}";
		}
	}
}
