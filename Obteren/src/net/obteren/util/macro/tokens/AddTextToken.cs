/*
 * Implements the & text operator: both operands are evaluated to scalars, and an error marker from
 * either is returned. Otherwise their ToString forms are joined, left first, so "ab" & "cd" gives
 * "abcd".
 */
using net.obteren.datasource;
using net.obteren.env;
using net.obteren.xmlreport;


namespace net.obteren.util.macro.tokens
{
	public class AddTextToken: Token
	{
		public AddTextToken() : base(3)
		{
		}

		override internal object evalIn(DataSourceNode topNode, DataSourceNode[] nodeStack, java.util.Locale locale, ReportProperties reportProperties)
		{
			object left = getToken(0).evalScalar(topNode, nodeStack, locale, reportProperties);
      object right = getToken(1).evalScalar(topNode, nodeStack, locale, reportProperties);
			string error = isErrorParams(left, right);
			if (error != null)
			{
				return error;
			}
			string ret = left.ToString() + right.ToString();
			return ret; 
		}

		public override string ToString()
		{
			return "&";
		}
	}
}
