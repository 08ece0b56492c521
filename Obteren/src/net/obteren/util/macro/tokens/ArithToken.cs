/*
 * Base for two-operand arithmetic tokens. getParameters evaluates both child tokens as arrays,
 * returns the first error marker it meets, and turns null, NullToken and empty StringToken values
 * into 0. It then checks shape and allowed kinds, given by the NUMBER_OK, STRING_OK and DATE_OK
 * flags, and returns per-side value lists or just an error.
 */
using System;
using System.Collections;
using System.Text;

using ikvm.extensions;
using net.obteren.datasource;
using net.obteren.env;
using net.obteren.xmlreport;


namespace net.obteren.util.macro.tokens
{
	public abstract class ArithToken: Token
	{
		/// <summary>
		/// Bit flags that are combined with |; for example, AddToken passes all three.
		/// </summary>
		protected internal const int NUMBER_OK = 0x1;
		protected internal const int STRING_OK = 0x2;
		protected internal const int DATE_OK = 0x4;

		public ArithToken(int priority) : base(priority)
		{
		}

		protected internal static object convertNull(object token)
		{
			if (token == null || (token is NullToken) || (token is StringToken && ((StringToken) token).val.Length == 0))
				return java.lang.Integer.valueOf(0);
			return token;
		}

		protected internal virtual Parameters getParameters(DataSourceNode topNode, DataSourceNode[] nodeStack, java.util.Locale locale, int whatsOk, ReportProperties properties)
		{
			// Both left and right are vectors. Which option of the 4 (number, string, date, error) do
			// we follow? vectors of same type of the shorter vector?.
			// if different number of elements in left and right...

			if (this.tokens.size() != 2)
			{
				// Any operand count other than two throws with code 2.
				throw new EquationException("You must pass exactly 2 arguments. You passed " + this.tokens.size(), 2);
			}

			Parameters par = new Parameters(this);
			StringBuilder bad = new StringBuilder();

			for (int i = 0; i <= 1; i++)
			{
				Token tok = getToken(i);
				object[] vals = tok.evalArray(topNode, nodeStack, locale, properties);
				if (vals == null || vals.Length == 0)
				{
					// An operand with no values still adds one null, which convertNull turns into
					// 0.
					vals = new object[] { null };
				}
				for (int j = 0; j < vals.Length; j++)
				{
					object val = vals[j];
					object err = isErrorParams(val);
					if (err != null)
						return new Parameters(this, err);
					val = convertNull(val);
					par.@params[i].add(val);
				}
			}

			// check if all similar type.
			for (int side = 0; side <= 1; side++)
			{
				if (par.@params[side].size() <= 1)
					continue;	// only 1 → we don't care
				// Classes are compared exactly, so an Integer and a Double on the same side count
				// as mixed. The mismatch is noted in bad rather than thrown at once.
				java.lang.Class cls = par.@params[side].get(0).getClass();
				for (int i = 1; i < par.@params[side].size(); i++)
				{
					if (par.@params[side].get(i).getClass() != cls)
					{
						bad.Append("Arguments in [" + side + "] have types of both " + cls.getSimpleName() + " and " + par.@params[side].get(i).getClass().getSimpleName() + ";");
						break;
					}
				}
			}

			if (par.@params[0].size() == 0)
				bad.Append("Left argument has 0 values;");
			if (par.@params[1].size() == 0)
				bad.Append("Right argument has 0 values;");
			// Side lengths must match unless one side has a single value: [3] against [2] is
			// refused, while [3] against [1] is allowed.
			if (par.@params[0].size() > 1 && par.@params[1].size() > 1 && par.@params[0].size() != par.@params[1].size())
				bad.Append("Passing ([" + par.@params[0].size() + "], [" + par.@params[1].size() + "]). Number of arguments must match or be [1];");

			// finally, make sure they are all of the correct type
			object left = par.@params[0].get(0);
			object right = par.@params[1].get(0);

			// Only the first value of each side is checked, in the order string, number, date.
			// This type check runs before bad is looked at, so a type mismatch returns "#VALUE!"
			// even when shape errors were found.
			if ((whatsOk & ArithToken.STRING_OK) != 0 && ((left is string) || (right is string)))
			{
				par.@params[0].set(0, left.ToString());
				par.@params[1].set(0, right.ToString());
			}
			else if ((whatsOk & ArithToken.NUMBER_OK) != 0 && (left is java.lang.Number) && (right is java.lang.Number))
			{
				// ok
			}
			else if ((whatsOk & ArithToken.DATE_OK) != 0 && (left is java.util.Date || left is net.obteren.util.datetime.IxriZa) && (right is java.lang.Number || right is DateTimeSpan))
			{
				// ok
			}
			else
				return new Parameters(this, "#VALUE!");
			if (bad.Length > 0)
			{
				string str = bad.ToString();
				int line = 2;
				throw (new EquationException(str, line));
			}
			return par;
		}

		public class Parameters: java.lang.Object
		{
			private ArithToken outerInstance;

			internal java.util.List[] @params;
			internal object errors;

			public Parameters(ArithToken outer)
			{
				outerInstance = outer;
				this.@params = new java.util.List[2];
				this.@params[0] = new java.util.ArrayList();
				this.@params[1] = new java.util.ArrayList();
			}

			public Parameters(ArithToken outer, object error)
			{
				errors = error;
				this.outerInstance = outer;
			}
		}
	}
}
