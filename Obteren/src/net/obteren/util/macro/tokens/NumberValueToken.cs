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
				string m = "Missing parameter for NUMBERVALUE()";
				int num = 1;
				throw new EquationException(m, num);
			}
			Token token = this.getToken(0);
			object obj;
			if (token is LongToken)
			{
				obj = ((LongToken)token).stringVal;
			}
			else if (token is DoubleToken)
			{
				obj = ((DoubleToken)token).stringVal;
			}
			else if (token is BigDecimalToken)
			{
				obj = ((BigDecimalToken)token).stringVal;
			}
			else
			{
				obj = token.evalScalar(node, aux, local, rprops);
			}
			if (obj == null)
			{
				return "#N/A";
			}
			if (!(obj is string))
			{
				obj = obj.ToString();
			}
			string text = (string)obj;
			text = text.Replace(" ", "");
			if (text.Length == 0)
			{
				return Double.valueOf((double)0f);
			}
			string text2 = ".";
			string text3 = ",";
			if (this.tokens.size() > 1)
			{
				token = this.getToken(1);
				if (token is LongToken)
				{
					obj = ((LongToken)token).stringVal;
				}
				else if (token is DoubleToken)
				{
					obj = ((DoubleToken)token).stringVal;
				}
				else if (token is BigDecimalToken)
				{
					obj = ((BigDecimalToken)token).stringVal;
				}
				else
				{
					obj = token.evalScalar(node, aux, local, rprops);
				}
				if (obj == null)
				{
					return "#N/A";
				}
				if (!(obj is string))
				{
					obj = obj.ToString();
				}
				text2 = (string)obj;
				if (text2.Length == 0)
				{
					return "#VALUE!";
				}
				text2 = text2.Substring(0, 1);
			}
			if (this.tokens.size() > 2)
			{
				token = this.getToken(2);
				if (token is LongToken)
				{
					obj = ((LongToken)token).stringVal;
				}
				else if (token is DoubleToken)
				{
					obj = ((DoubleToken)token).stringVal;
				}
				else if (token is BigDecimalToken)
				{
					obj = ((BigDecimalToken)token).stringVal;
				}
				else
				{
					obj = token.evalScalar(node, aux, local, rprops);
				}
				if (obj == null)
				{
					return "#N/A";
				}
				if (!(obj is string))
				{
					obj = obj.ToString();
				}
				text3 = (string)obj;
				if (text3.Length == 0)
				{
					return "#VALUE!";
				}
				text3 = text3.Substring(0, 1);
			}
			if (text2.Equals(text3) || text2.Equals(" ") || text3.Equals(" "))
			{
				return "#VALUE!";
			}
			ArrayList occunrenceOf = this.getOccunrenceOf(text, text2[0]);
			ArrayList occunrenceOf2 = this.getOccunrenceOf(text, text3[0]);
			if (occunrenceOf.size() > 1)
			{
				return "#VALUE!";
			}
			for (int i = 0; i < occunrenceOf2.size(); i++)
			{
				if (occunrenceOf.size() > 0 && ((Integer)occunrenceOf.get(0)).intValue() < ((Integer)occunrenceOf2.get(i)).intValue())
				{
					return "#VALUE!";
				}
			}
			if (text.Contains(text3))
			{
				text = text.Replace(text3, "");
			}
			ArrayList occunrenceOf3 = this.getOccunrenceOf(text, '%');
			if (occunrenceOf3.size() > 0)
			{
				int num2 = ((Integer)occunrenceOf3.get(0)).intValue();
				num2++;
				for (int j = 1; j < occunrenceOf3.size(); j++)
				{
					if (num2 != ((Integer)occunrenceOf3.get(j)).intValue())
					{
						return "#VALUE!";
					}
					num2++;
				}
				if (num2 != text.Length)
				{
					return "#VALUE!";
				}
				text = text.Replace("%", "");
			}
			if (!text2.Equals("."))
			{
				text = text.Replace(text2, ".");
			}
			double num4;
			try
			{
				double x = Double.parseDouble(text);
				double y = Math.pow(100.0, occunrenceOf3.size());
				num4 = (double)(x / y);
			}
			catch (System.Exception)
			{
				return "#VALUE!";
			}
			return Double.valueOf(num4);
		}
	}
}
