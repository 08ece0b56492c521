/*
 * Registers a query tag with top for the current node stack. get adds the query and then returns
 * null itself instead of a value, so the tag works through its effect on top.
 */
using System.Runtime.CompilerServices;
using IKVM.Attributes;
using IKVM.Runtime;
using net.obteren.env;
using net.obteren.tags;
using net.obteren.xmlreport;
using net.obteren.xmlreport.xsnv;

namespace net.obteren.report.data
{
	[SourceFile("TagEval.java")]
	internal class QueryEval : TagEval
	{
		[LineNumberTable(new byte[] { 161, 67, 107 })]
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal QueryEval(QueryTag t, NodeStack n, Context c)
			: base((BaseTag)t, n, c)
		{
		}

		[LineNumberTable(446)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		[Throws(new string[] { "net.obteren.env.DataSourceException", "net.obteren.tags.TagException" })]
		internal virtual object eval()
		{
			return _eval();
		}

		[LineNumberTable(new byte[] { 161, 85, 125 })]
		[MethodImpl(MethodImplOptions.NoInlining)]
		[Throws(new string[] { "net.obteren.env.DataSourceException" })]
		protected internal override object get()
		{
			// The work here is the side effect on top; the null that follows carries no data.
			top.addQuery((QueryTag)((BaseTag)tag), nodes);
			return null;
		}
	}
}
