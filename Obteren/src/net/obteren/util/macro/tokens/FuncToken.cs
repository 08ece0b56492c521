/*
 * Base class for formula function tokens. It holds the descriptive metadata each function sets in
 * its constructor (name, signature, description, argument names, descriptions and types, category)
 * and exposes it through getters. It also supplies helpers that subclasses call during evaluation:
 * checking the argument count, collecting scalar argument values, reading a date argument and
 * flattening arguments into a numeric list.
 */
using System;
using IKVM.Attributes;
using net.obteren.datasource;
using net.obteren.env;
using net.obteren.util.datetime;
using net.obteren.util.number;
using net.obteren.xmlreport;
using java.util;

namespace net.obteren.util.macro.tokens
{
	public abstract class FuncToken : Token
	{
		/// <summary>
		/// Empty static hook: calling it runs the static initializer (the function tokens call it).
		/// </summary>
		public static void __clinit()
		{
		}

		/// <summary>
		/// Stays null until assigned from outside; GETTOTAL reads its event handler and returns 0
		/// while it is unset.
		/// </summary>
		public IMacroState macroState;

		protected internal string functionName;

		protected internal string functionFullName;

		protected internal string functionDescription;

		/// <summary>
		/// Expected argument count; checkNumberOfParameters compares the actual token count against
		/// it for equality.
		/// </summary>
		protected internal java.lang.Integer numberOfArguments;

		protected internal string[] argumentName;

		protected internal string[] argumentDescription;

		protected internal string[] argumentType;

		protected internal string category;

		/// <summary>
		/// Never set here, so it stays false unless a subclass assigns it.
		/// </summary>
		protected internal bool returnsArray;

		public virtual string getFunctionName()
		{
			return functionName;
		}

		public virtual string getFunctionDescription()
		{
			return functionDescription;
		}

		public virtual java.lang.Integer getNumberOfArguments()
		{
			return numberOfArguments;
		}

		public virtual string[] getArgumentName()
		{
			return argumentName;
		}

		public virtual string[] getArgumentDescription()
		{
			return argumentDescription;
		}

		public virtual string[] getArgumentType()
		{
			return argumentType;
		}

		public virtual string getFunctionFullName()
		{
			return functionFullName;
		}

		public FuncToken(int priority) : base(priority)
		{
			macroState = null;
			functionName = "";
			functionFullName = "";
			functionDescription = "";
			numberOfArguments = java.lang.Integer.valueOf(0);
			category = "";
		}

		/// <summary>
		/// A function of the priority all functions have (1).
		/// </summary>
		public FuncToken() : this(1)
		{
		}

		public virtual string getCategory()
		{
			return category;
		}

		public override string ToString()
		{
			return functionName;
		}

		public virtual bool isReturnsArray()
		{
			return returnsArray;
		}

		[Throws(new string[]
		{
			"net.obteren.env.EquationException"
		})]
		protected internal virtual void checkNumberOfParameters()
		{
			// Requires an exact match, so too many arguments raise the same "Missing parameter"
			// error as too few.
			if (getTokenCount() != numberOfArguments.intValue())
			{
				throw new EquationException(new java.lang.StringBuilder().append("Missing parameter for ").append(functionName).append("()").toString(), EquationException.WRONG_NUMBER_OF_PARAMETERS);
			}
		}

		[Throws(new string[]
		{
			"net.obteren.env.EquationException"
		})]
		protected internal virtual List readParameters(DataSourceNode topNode, DataSourceNode[] nodeStack, Locale locale, ReportProperties properties)
		{
			// Because null results are dropped, the list can be shorter than the token count, and
			// an index into it need not match the argument position; arguments (5, null, 7) give
			// [5, 7].
			int cnt = getTokenCount();
			ArrayList values = new ArrayList(cnt);
			for (int i = 0; i < cnt; i++)
			{
				object val = getToken(i).evalScalar(topNode, nodeStack, locale, properties);
				// A null result is not stored; later values follow on in order.
				if (val != null)
				{
					values.add(val);
				}
			}
			return values;
		}

		[Throws(new string[]
		{
			"net.obteren.env.EquationException"
		})]
		protected internal virtual object getDateParam(DataSourceNode topNode, DataSourceNode[] nodeStack, Locale locale, int index, ReportProperties properties)
		{
			object dateIn = getToken(index).evalScalar(topNode, nodeStack, locale, properties);
			// A null date becomes the #N/A error text instead of being parsed.
			if (dateIn == null)
			{
				return "#N/A";
			}
			return IxriZa.parse(dateIn);
		}

		[Throws(new string[]
		{
			"net.obteren.env.EquationException"
		})]
		protected internal virtual object getStdDevArray(DataSourceNode topNode, DataSourceNode[] nodeStack, Locale locale, ReportProperties properties)
		{
			// The message names STDEVA whichever function calls this helper.
			if (tokens.size() < 1)
			{
				throw new EquationException("Missing parameter for STDEVA()", EquationException.WRONG_NUMBER_OF_PARAMETERS);
			}
			ArrayList args = new ArrayList();
			// Each argument may yield several values, and they are flattened in order. The first
			// error value, unparseable string or unsupported value ends the whole call with an
			// error string, so callers must check whether an ArrayList or a string came back.
			for (int n = 0; n < tokens.size(); n++)
			{
				object[] objs = getToken(n).evalArray(topNode, nodeStack, locale, properties);
				for (int i = 0; i < objs.Length; i++)
				{
					object val = objs[i];
					string error;
					if ((error = isErrorParams(val)) != null)
					{
						return error;
					}
					if (val is java.lang.Number)
					{
						args.add((java.lang.Number)val);
					}
					else if (val is string)
					{
						TRAP.trap();
						java.lang.Number num = NumberUtils.tryParse((string)val, locale);
						if (num != null)
						{
							args.add(num);
						}
						else
						{
							return "#VALUE!";
						}
					}
					else if (val is java.lang.Boolean)
					{
						TRAP.trap();
						// TRUE counts as 1 and FALSE as 0.
						args.add(java.lang.Integer.valueOf((!((java.lang.Boolean)val).booleanValue()) ? 0 : 1));
					}
					else
					{
						TRAP.trap();
						return "#VALUE!";
					}
				}
			}
			return args;
		}
	}
}
