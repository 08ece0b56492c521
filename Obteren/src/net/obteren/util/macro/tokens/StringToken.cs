using System;

using net.obteren.datasource;
using net.obteren.util.datetime;
using net.obteren.xmlreport;

namespace net.obteren.util.macro.tokens
{
	/// <summary>
	/// Contains text.
	/// </summary>
	public class StringToken : ValueToken
	{
		/// <summary>
		/// This is the actual string we hold.
		/// </summary>
		public System.String val;

		/// <summary>
		/// Create the token; initalize the string value to <var>val</var>.
		/// </summary>
		/// <param name="val">initialize the string value to this</param>
		public StringToken(System.String val)
		{
			// The value is stored exactly as given and evalIn returns it unchanged, whatever the
			// node or locale.
			this.val = val;
		}

		public override bool isValue()
		{
			return true;
		}

		/// <summary>
		/// Return the string in this token.
		/// </summary>
		/// <returns> the string in this token
		/// </returns>
		internal override System.Object evalIn(DataSourceNode curNode, DataSourceNode[] varCurNodes, java.util.Locale locale, ReportProperties rp)
		{
			// The result does not depend on the data source, the locale or the report properties.
			return val;
		}

		public override System.String ToString()
		{
			return val;
		}
	}
}
