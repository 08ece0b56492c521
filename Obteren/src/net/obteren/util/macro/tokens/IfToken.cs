/*
 * Implements the IF macro function by evaluating the first argument as the condition and then
 * evaluating only the branch it selects. The condition must come back as a java.lang.Boolean;
 * anything else, and a null branch result, produces "#N/A".
 */
using System;
using java.util;
using net.obteren.datasource;
using net.obteren.env;
using net.obteren.xmlreport;

namespace net.obteren.util.macro.tokens
{
	/// <summary>
	/// Returns one value if a condition is TRUE and another value if it is FALSE.
	/// </summary>
	public class IfToken : FuncToken
	{
		public IfToken() 
			: base(1)
		{
			functionName = "IF";

			functionFullName = "IF(logical_test,value_if_true,value_if_false)";

			functionDescription = "Checks whether a condition is met, and returns one value if TRUE, and another value if FALSE.";

			numberOfArguments = java.lang.Integer.valueOf(3);

			argumentName = (new string[]{"Logical_test", "Value_if_true", "Value_if_false"});

			argumentDescription = (new string[]{"is any value or expression that can be evaluated to TRUE or FALSE.", "is the value that is returned if Logical_test is TRUE.", "is the value that is returned if Logical_test is FALSE."});

			argumentType = (new string[]{"logical", "any", "any"});

			category = "Logical";
		}
		
		public override bool isUnary()
		{
			return false;
		}

		internal override object evalIn(DataSourceNode n, DataSourceNode[] parms, Locale l, ReportProperties rep) // throws EquationException
		{
			// Branch arguments are counted only when their branch is taken, so IF(TRUE, x) with
			// two arguments succeeds while IF(FALSE, x) throws.
			if (tokens.size() == 0)
				throw new EquationException("Missing parameter for if()", EquationException.WRONG_NUMBER_OF_PARAMETERS);

			object o = getToken(0).evalScalar(n, parms, l, rep);
			// No conversion is attempted, so a number such as 1 or the text "TRUE" yields "#N/A"
			// rather than being treated as true.
			if (!(o is java.lang.Boolean))
				return "#N/A";
			java.lang.Boolean b = (java.lang.Boolean)o;
			if (b.booleanValue())
			{
				if (tokens.size() < 2)
					throw new EquationException("Missing parameter for if()", EquationException.WRONG_NUMBER_OF_PARAMETERS);
				o = getToken(1).evalScalar(n, parms, l, rep);
				if (o == null)
					return "#N/A";
			}
			else
			{
				if (tokens.size() < 3)
					throw new EquationException("Missing parameter for if()", EquationException.WRONG_NUMBER_OF_PARAMETERS);
				o = getToken(2).evalScalar(n, parms, l, rep);
				if (o == null)
					return "#N/A";
			}
			return o;
		}
	}
}
