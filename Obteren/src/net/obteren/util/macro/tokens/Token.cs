/*
 * Token is the abstract node of the macro expression tree. Each token holds an ordered list of
 * child tokens, a link to its parent, a priority and a useStringVal flag. Subclasses implement
 * evalIn, and callers go through eval, evalScalar or evalArray, which pass its result through
 * unchanged, reduce it to a single value, or widen it to an array. addValue and setToken keep
 * parent links in step with the child list. Shared helpers test for null-like tokens, detect error
 * strings and format dates in the pattern yyyy-MM-dd'T'HH:mm:ss.
 */
using System;
using System.Runtime.CompilerServices;
using ikvm.@internal;
using java.lang;
using java.text;
using java.util;
using net.obteren.datasource;
using net.obteren.env;
using net.obteren.util.datetime;
using net.obteren.xmlreport;
using IKVM.Attributes;
using IKVM.Runtime;

namespace net.obteren.util.macro.tokens
{
	public abstract class Token : java.lang.Object
	{
		protected internal static void __clinit()
		{
		}

		[LineNumberTable((ushort)17)]
		static Token()
		{
			// A single formatter instance shared by every token; convertObjectToString uses it for
			// Date values.
			xmlSimpleDateFormat = new SimpleDateFormat("yyyy-MM-dd\'T\'HH:mm:ss");
		}

		// The token's text: tokens give it by overriding either toString or ToString.
		public override string toString()
		{
			return ToString();
		}

		[Throws(new string[] { "net.obteren.env.EquationException" })]
		[LineNumberTable((ushort)124)]
		public virtual object eval(DataSourceNode topNode, DataSourceNode[] nodeStack, Locale locale, ReportProperties properties)
		{
			return evalIn(topNode, nodeStack, locale, properties);
		}

		[Throws(new string[] { "net.obteren.env.EquationException" })]
		[LineNumberTable(new byte[] { 90, 108, 104, 130, 108, 100, 101, 162 })]
		public virtual object evalScalar(DataSourceNode topNode, DataSourceNode[] nodeStack, Locale locale, ReportProperties properties)
		{
			// Array results collapse to their first element, so {5, 6} gives 5; a non-array value
			// passes through unchanged.
			object value = evalIn(topNode, nodeStack, locale, properties);
			if (!(value is object[]))
			{
				return value;
			}
			object[] array = (object[])value;
			// An empty array has no first element, so the result is null.
			if (array.Length == 0)
			{
				TRAP.trap();
				return null;
			}
			return array[0];
		}

		[LineNumberTable(new byte[] { 159, 178, 104, 98 })]
		public virtual int getTokenCount()
		{
			ArrayList arrayList = tokens;
			bool result;
			// A null list and an empty list both count as zero children; otherwise the list size
			// is returned.
			if (arrayList == null)
			{
				result = false;
			}
			else
			{
				result = (tokens.size() == 0);
			}
			if (arrayList == null || result)
			{
				return 0;
			}
			return tokens.size();
		}

		[LineNumberTable(new byte[] { 159, 172, 110, 98 })]
		public virtual Token getToken(int index)
		{
			ArrayList arrayList = tokens;
			// Indexes at or past the end give null rather than an exception, so callers can probe
			// for an absent argument; a negative index still fails inside get.
			if (arrayList.size() <= index)
			{
				return null;
			}
			return (Token)tokens.get(index);
		}

		[LineNumberTable(new byte[] { 160, 84, 99, 103, 141 })]
		public virtual void addValue(Token tok)
		{
			// Null children are ignored; a non-null child is reparented to this token before being
			// appended.
			if (tok != null)
			{
				tok.setParent(this);
				ArrayList arrayList = tokens;
				arrayList.add(tok);
			}
		}

		public virtual void setPriority(int priority)
		{
			this.priority = priority;
		}

		public virtual bool isValue()
		{
			return false;
		}

		[LineNumberTable(new byte[] { 159, 184, 110, 143, 110, 105 })]
		public virtual void setToken(int index, Token tok)
		{
			ArrayList arrayList = tokens;
			// ArrayList.add(index, tok) accepts an index equal to the size, so this branch appends
			// at the end; indexes inside the list replace the existing child in place.
			if (arrayList.size() <= index)
			{
				arrayList.add(index, tok);
			}
			else
			{
				arrayList.set(index, tok);
			}
			// Runs after the list change, so tok must be non-null.
			tok.setParent(this);
		}

		public virtual bool isUnary()
		{
			return false;
		}

		public virtual int getPriority()
		{
			return priority;
		}

		public virtual Token getParent()
		{
			return parent;
		}

		public virtual void setParent(Token parent)
		{
			this.parent = parent;
		}

		[LineNumberTable(new byte[] { 42, 117, 103 })]
		public virtual string isErrorParams(object param)
		{
			// Returns the parameter itself when MacroEvaluator judges it an error string, so
			// callers can pass the error on; null means the parameter is not an error.
			if (param is string && MacroEvaluator.isErrorString((string)param))
			{
				return (string)param;
			}
			return null;
		}

		[Throws(new string[] { "net.obteren.env.EquationException" })]
		internal abstract object evalIn(DataSourceNode topNode, DataSourceNode[] nodeStack, Locale locale, ReportProperties properties);

		[LineNumberTable(new byte[] { 159, 166, 104, 107, 103 })]
		public Token(int priority)
		{
			ArrayList arrayList = tokens = new ArrayList();
			this.priority = priority;
		}

		public virtual bool getUseStringVal()
		{
			return useStringVal;
		}

		public virtual void setUseStringVal(bool useStringVal)
		{
			this.useStringVal = useStringVal;
		}

		[LineNumberTable(new byte[] { 29, 127, 6, 98 })]
		protected internal static bool isNull(Token token)
		{
			// A token counts as null when it is missing, is a NullToken, or is a StringToken whose
			// val is empty.
			if (token == null || token is NullToken)
			{
				return true;
			}
			bool result;
			if (token is StringToken)
			{
				StringToken stringToken = (StringToken)token;
				result = java.lang.String.instancehelper_isEmpty(stringToken.val);
			}
			else
			{
				result = false;
			}
			return result;
		}

		[LineNumberTable(new byte[] { 56, 104, 99, 98 })]
		public virtual string isErrorParams(object param1, object param2)
		{
			// The first argument's error wins; the second is checked only when the first is not an
			// error.
			string text = isErrorParams(param1);
			if (text != null)
			{
				return text;
			}
			return isErrorParams(param2);
		}

		[Throws(new string[] { "net.obteren.env.EquationException" })]
		[LineNumberTable(new byte[]
		{
			116, 108, 104, 172, 99, 130, 119, 100
		})]
		public virtual object[] evalArray(DataSourceNode topNode, DataSourceNode[] nodeStack, Locale locale, ReportProperties properties)
		{
			object value = evalIn(topNode, nodeStack, locale, properties);
			if (value is object[])
			{
				return (object[])value;
			}
			// A null result stays null rather than becoming an array.
			if (value == null)
			{
				return null;
			}
			// A lone value is wrapped in a one-element array whose component type is the value's
			// own runtime class, so an Integer yields an Integer[] of length 1.
			object[] array = (object[])java.lang.reflect.Array.newInstance(java.lang.Object.instancehelper_getClass(value), 1);
			array[0] = value;
			return array;
		}

		[LineNumberTable(new byte[]
		{
			160, 98, 99, 98, 112, 169, 104, 115
		})]
		protected internal virtual string convertObjectToString(object parameter)
		{
			if (parameter == null)
			{
				return null;
			}
			// Values other than Date and IxriZa use their ToString; both date kinds render as
			// yyyy-MM-dd'T'HH:mm:ss, with no zone and no fraction of a second.
			if (!(parameter is Date) && !(parameter is IxriZa))
			{
				return parameter.ToString();
			}
			if (parameter is Date)
			{
				return xmlSimpleDateFormat.format((Date)parameter);
			}
			return ((IxriZa)parameter).toString("yyyy-MM-dd\'T\'HH:mm:ss");
		}

		private static SimpleDateFormat xmlSimpleDateFormat;

		/// <summary>
		/// Child tokens in argument order; the constructor creates the list empty, and this class
		/// never reassigns it.
		/// </summary>
		[Signature("Ljava/util/ArrayList<Lnet/obteren/util/macro/tokens/Token;>;")]
		protected internal ArrayList tokens;

		private Token parent;

		private int priority;

		private bool useStringVal;
	}
}
