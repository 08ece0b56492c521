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
	public class OrToken : LogicToken
	{
		public OrToken() : base(5)
		{
		}

		internal override object evalIn(DataSourceNode node, DataSourceNode[] aux, Locale local, ReportProperties rprops)
		{
			object obj = this.getToken(0).evalScalar(node, aux, local, rprops);
			string text;
			if ((text = isErrorParams(obj)) != null)
			{
				return text;
			}
			obj = LogicToken.convert(obj);
			if (!(obj is Boolean))
			{
				return "#VALUE!";
			}
			if (((Boolean)obj).booleanValue())
			{
				return Boolean.TRUE;
			}
			object obj2 = this.getToken(1).evalScalar(node, aux, local, rprops);
			if ((text = isErrorParams(obj2)) != null)
			{
				return text;
			}
			obj2 = LogicToken.convert(obj2);
			if (!(obj2 is Boolean))
			{
				return "#VALUE!";
			}
			if (!((Boolean)obj2).booleanValue())
			{
				return Boolean.FALSE;
			}
			return Boolean.TRUE;
		}

		public override string toString()
		{
			return "||";
		}
	}
}
