/*
 * Implements ADDTOTAL(number, key), which keeps named running totals in the event handler reached
 * through macroState. Each evaluation reads the value stored under the key, adds the number, and
 * stores the sum back. The new total is returned only when resultVisible is set; otherwise the
 * result is an empty string.
 */
using System.Collections;

using net.obteren.datasource;
using net.obteren.env;
using net.obteren.util.number;
using net.obteren.xmlreport;


namespace net.obteren.util.macro.tokens
{
	/// <summary>
	/// ADDTOTAL(number, key).
	/// </summary>
	public class AddTotalToken: FuncToken
	{
		/// <summary>
		/// When false, the running total is still updated, but evalIn returns "".
		/// </summary>
		protected internal bool resultVisible = false;

		public AddTotalToken() : base(1)
		{
			functionName = "ADDTOTAL";
			functionFullName = functionName + "(number, key)";
			functionDescription = "Adds number to running total.";
            argumentName = new string[]{ "Number", "Key" };
            argumentDescription = new string[]{"the number you want to add to the running total", "the name of the running total to use"};
            argumentType = new string[]{"number", "text"};
            numberOfArguments = java.lang.Integer.valueOf(argumentName.Length);
			category = "Statistical";
		}

		override internal object evalIn(DataSourceNode topNode, DataSourceNode[] nodeStack, java.util.Locale locale, ReportProperties reportProperties)
		{
			int size = getTokenCount();
			// Exactly two arguments are required, since numberOfArguments comes from the two
			// argument names; any other count throws.
			if (size != numberOfArguments.intValue())
			{
				throw new EquationException("Missing parameter for " + functionName + "()", EquationException.WRONG_NUMBER_OF_PARAMETERS);
			}

			java.util.ArrayList vals= new java.util.ArrayList();
			for (int parmNum = 0; parmNum < size; parmNum++)
			{
				object val = getToken(parmNum).evalScalar(topNode, nodeStack, locale, reportProperties);
				// A null argument counts as 0, so a null number adds nothing and a null key
				// becomes the key "0".
				if (val == null)
					vals.add(parmNum, java.lang.Integer.valueOf(0));
				else
				{
					string err = isErrorParams(val);
					if (err != null)
						return err;
					vals.add(parmNum, val);
				}
			}

			// The number is parsed again from its ToString form in the mode set by "use.decimal".
			java.lang.Number incrBy = NumberUtils.valueOf(vals.get(0).ToString(), reportProperties.getBoolean("use.decimal"));
			string key = vals.get(1).ToString();

			java.lang.Number ret = NumberUtils.valueOf(java.lang.Integer.valueOf(0), reportProperties.getBoolean("use.decimal"));

			// With no macroState or no handler, nothing is stored and the result is 0.
			if (macroState != null)
			{
				ObterenEventHandler handler = macroState.getEventHandler();
				if (handler != null)
				{
					object current = handler.getData(key);
					// A stored value that is not a Number, including no value yet, starts the
					// total from 0. For example, a stored 5 plus number 3 stores and returns 8.
					if (current is java.lang.Number)
						ret = (java.lang.Number) current;

					ret = NumberUtils.add(ret, incrBy, reportProperties.getBoolean("use.decimal"));
					handler.setData(key, ret);
				}
			}

			if (resultVisible)
				return ret;
			else
				return "";
		}
	}
}
