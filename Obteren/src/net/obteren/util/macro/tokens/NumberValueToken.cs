/*
 * Implements the NUMBERVALUE macro function, turning text into a Double using caller-chosen
 * decimal and group separators. Literal numeric tokens are read through their stringVal field, and
 * any other argument through evalScalar. The text is then checked against separator and
 * percent-sign rules, rewritten to a dot-decimal string and parsed. Bad input comes back as error
 * strings such as "#N/A" or "#VALUE!", not as exceptions. The one exception is a call with no
 * argument at all, which throws.
 */
using IKVM.Runtime;
using java.lang;
using java.util;
using net.obteren.datasource;
using net.obteren.env;
using net.obteren.util.datetime;
using net.obteren.util.number;
using net.obteren.util.macro;
using net.obteren.xmlreport;
#pragma warning disable 1591

namespace net.obteren.util.macro.tokens
{
	public class NumberValueToken : FuncToken
	{
		public NumberValueToken() : base(1)
		{
			this.functionName = "NUMBERVALUE";
			this.functionFullName = "NUMBERVALUE(text,Decimal_separator,Group_separator)";
			this.functionDescription = "Converts text to a number, in a locale-independent way.";
			this.numberOfArguments = Integer.valueOf(3);
			this.argumentName = new string[]
			{
				"Text",
				"Decimal_separator",
				"Group_separator"
			};
			this.argumentDescription = new string[]
			{
				"is The text to convert to a number",
				"Optional. The character used to separate the integer and fractional part of the result.",
				"Optional. The character used to separate groupings of numbers, such as thousands from hundreds and millions from thousands."
			};
			this.argumentType = new string[]
			{
				"text",
				"text"
			};
			this.category = "Text";
		}

		/// <summary>
		/// Returns the zero-based index of every occurrence of w in source, in ascending order, as
		/// boxed Integers, or an empty list if there are none; for "1,234,5" and ',' it gives [1,
		/// 5].
		/// </summary>
		public virtual ArrayList getOccunrenceOf(string source, char w)
		{
			char c = w;
			ArrayList arrayList = new ArrayList();
			for (int i = 0; i < source.Length; i++)
			{
				if (source[i] == c)
				{
					arrayList.add(Integer.valueOf(i));
				}
			}
			return arrayList;
		}

		public override bool isUnary()
		{
			return false;
		}

		internal override object evalIn(DataSourceNode node, DataSourceNode[] aux, Locale local, ReportProperties rprops)
		{
			if (this.tokens.size() < 1)
			{
				throw new EquationException("Missing parameter for NUMBERVALUE()", EquationException.WRONG_NUMBER_OF_PARAMETERS);
			}
			Token token = this.getToken(0);
			object arg;
			if (token is LongToken)
			{
				arg = ((LongToken)token).stringVal;
			}
			else if (token is DoubleToken)
			{
				arg = ((DoubleToken)token).stringVal;
			}
			else if (token is BigDecimalToken)
			{
				arg = ((BigDecimalToken)token).stringVal;
			}
			else
			{
				arg = token.evalScalar(node, aux, local, rprops);
			}
			if (arg == null)
			{
				return "#N/A";
			}
			if (!(arg is string))
			{
				arg = arg.ToString();
			}
			string text = (string)arg;
			// Spaces are removed first, so "1 234" parses as 1234, and text made only of spaces
			// counts as empty.
			text = text.Replace(" ", "");
			// Empty text yields 0.0 rather than an error.
			if (text.Length == 0)
			{
				return Double.valueOf((double)0f);
			}
			// These defaults apply only when the separator arguments are omitted; a null or empty
			// argument is an error instead.
			string decimalSeparator = ".";
			string groupSeparator = ",";
			if (this.tokens.size() > 1)
			{
				token = this.getToken(1);
				if (token is LongToken)
				{
					arg = ((LongToken)token).stringVal;
				}
				else if (token is DoubleToken)
				{
					arg = ((DoubleToken)token).stringVal;
				}
				else if (token is BigDecimalToken)
				{
					arg = ((BigDecimalToken)token).stringVal;
				}
				else
				{
					arg = token.evalScalar(node, aux, local, rprops);
				}
				if (arg == null)
				{
					return "#N/A";
				}
				if (!(arg is string))
				{
					arg = arg.ToString();
				}
				decimalSeparator = (string)arg;
				if (decimalSeparator.Length == 0)
				{
					return "#VALUE!";
				}
				// Only the first character of a separator argument is used, so ",x" acts as ",".
				decimalSeparator = decimalSeparator.Substring(0, 1);
			}
			if (this.tokens.size() > 2)
			{
				token = this.getToken(2);
				if (token is LongToken)
				{
					arg = ((LongToken)token).stringVal;
				}
				else if (token is DoubleToken)
				{
					arg = ((DoubleToken)token).stringVal;
				}
				else if (token is BigDecimalToken)
				{
					arg = ((BigDecimalToken)token).stringVal;
				}
				else
				{
					arg = token.evalScalar(node, aux, local, rprops);
				}
				if (arg == null)
				{
					return "#N/A";
				}
				if (!(arg is string))
				{
					arg = arg.ToString();
				}
				groupSeparator = (string)arg;
				if (groupSeparator.Length == 0)
				{
					return "#VALUE!";
				}
				groupSeparator = groupSeparator.Substring(0, 1);
			}
			// A space separator is refused; spaces were already stripped from the text, so it
			// could never match.
			if (decimalSeparator.Equals(groupSeparator) || decimalSeparator.Equals(" ") || groupSeparator.Equals(" "))
			{
				return "#VALUE!";
			}
			ArrayList decimalPositions = this.getOccunrenceOf(text, decimalSeparator[0]);
			ArrayList groupPositions = this.getOccunrenceOf(text, groupSeparator[0]);
			// More than one decimal separator is rejected.
			if (decimalPositions.size() > 1)
			{
				return "#VALUE!";
			}
			// Any group separator after the decimal separator is rejected: with the defaults
			// "1,234.5" passes but "1.234,5" returns "#VALUE!".
			for (int i = 0; i < groupPositions.size(); i++)
			{
				if (decimalPositions.size() > 0 && ((Integer)decimalPositions.get(0)).intValue() < ((Integer)groupPositions.get(i)).intValue())
				{
					return "#VALUE!";
				}
			}
			// Group separators are removed wherever they sit before the decimal point; their
			// spacing is not checked, so "1,2,3" becomes "123".
			if (text.Contains(groupSeparator))
			{
				text = text.Replace(groupSeparator, "");
			}
			// Percent positions are taken from the text after group separators are removed, so the
			// indices refer to the shortened string.
			ArrayList percentPositions = this.getOccunrenceOf(text, '%');
			if (percentPositions.size() > 0)
			{
				int expectedPercentPos = ((Integer)percentPositions.get(0)).intValue();
				expectedPercentPos++;
				// All percent signs must be consecutive and end the text. "5%%" passes, while
				// "5%1" and "%5" return "#VALUE!".
				for (int j = 1; j < percentPositions.size(); j++)
				{
					if (expectedPercentPos != ((Integer)percentPositions.get(j)).intValue())
					{
						return "#VALUE!";
					}
					expectedPercentPos++;
				}
				if (expectedPercentPos != text.Length)
				{
					return "#VALUE!";
				}
				text = text.Replace("%", "");
			}
			if (!decimalSeparator.Equals("."))
			{
				text = text.Replace(decimalSeparator, ".");
			}
			double value;
			try
			{
				// Each trailing percent divides by 100, so "12.5%%" gives 12.5 / 10000 = 0.00125.
				// Any parse failure, such as leftover letters, yields "#VALUE!".
				double x = Double.parseDouble(text);
				double y = Math.pow(100.0, percentPositions.size());
				value = (double)(x / y);
			}
			catch (System.Exception)
			{
				return "#VALUE!";
			}
			return Double.valueOf(value);
		}
	}
}
