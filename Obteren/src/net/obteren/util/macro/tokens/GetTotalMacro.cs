/*
 * Implements GETTOTAL(key), which looks up a running total by name. The single argument is
 * evaluated and turned into a key string, and the value stored under that key in the event handler
 * of the attached macro state is returned. If there is no macro state, no handler, or no data for
 * the key, the result is Integer 0.
 */
using IKVM.Attributes;
using net.obteren.datasource;
using net.obteren.env;
using net.obteren.xmlreport;
using java.util;

namespace net.obteren.util.macro.tokens
{
	public class GetTotalMacro : FuncToken
	{
		public GetTotalMacro() : base(1)
		{
			functionName = "GETTOTAL";
			functionFullName = new java.lang.StringBuilder().append(functionName).append("(key)").toString();
			functionDescription = "Get number of running total.";
			argumentName = new string[]
			{
				"Key"
			};
			argumentDescription = new string[]
			{
				"the name of the running total you want to return"
			};
			argumentType = new string[]
			{
				"text"
			};
			numberOfArguments = java.lang.Integer.valueOf(argumentName.Length);
			category = "Statistical";
		}

		[Throws(new string[]
		{
			"net.obteren.env.EquationException"
		})]
		internal override object evalIn(DataSourceNode topNode, DataSourceNode[] nodeStack, Locale locale, ReportProperties properties)
		{
			int cnt = getTokenCount();
			// Exactly one argument is required; more or fewer raise the same error.
			if (cnt != numberOfArguments.intValue())
			{
				throw new EquationException(new java.lang.StringBuilder().append("Missing parameter for ").append(functionName).append("()").toString(), EquationException.WRONG_NUMBER_OF_PARAMETERS);
			}
			ArrayList values = new ArrayList();
			for (int i = 0; i < cnt; i++)
			{
				object val = getToken(i).evalScalar(topNode, nodeStack, locale, properties);
				// A null key gives #N/A, and an error value is passed through before the key is
				// read.
				if (val == null)
				{
					return "#N/A";
				}
				string error;
				if ((error = isErrorParams(val)) != null)
				{
					return error;
				}
				values.add(i, val);
			}
			string key = values.get(0).ToString();
			java.lang.Number value = java.lang.Integer.valueOf(0);
			if (macroState != null)
			{
				ObterenEventHandler eventHandler = macroState.getEventHandler();
				if (eventHandler != null)
				{
					object data = eventHandler.getData(key);
					if (data != null)
					{
						// Stored data is cast without a check, so a value under the key that is
						// not a Number fails here.
						value = (java.lang.Number)data;
					}
				}
			}
			return value;
		}
	}
}
