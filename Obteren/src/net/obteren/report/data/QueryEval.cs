/*
 * Registers a QueryTag with top rather than computing a value. get adds the query for the current
 * node stack and then returns null, and eval returns the inherited _eval result.
 */
using System.Runtime.CompilerServices;
using IKVM.Attributes;
using net.obteren.env;
using net.obteren.tags;
using net.obteren.xmlreport.xsnv;

namespace net.obteren.report.data
{
	[SourceFile("TagEval.java")]
	internal class QueryEval : TagEval
	{
		[LineNumberTable(new byte[] { 161, 69, 107 })]
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal QueryEval(QueryTag queryTag, NodeStack nodeStack, Context context)
			: base(queryTag, nodeStack, context)
		{
		}

		[LineNumberTable(448)]
		[Throws(new string[] { "net.obteren.env.DataSourceException", "net.obteren.tags.TagException" })]
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal virtual object eval()
		{
			return _eval();
		}

		[LineNumberTable(new byte[] { 161, 87, 125 })]
		[Throws(new string[] { "net.obteren.env.DataSourceException" })]
		[MethodImpl(MethodImplOptions.NoInlining)]
		protected internal override object @get()
		{
			// The registration is the side effect that matters; get produces no value, so it
			// returns null.
			top.addQuery((QueryTag)tag, nodes);
			return null;
		}
	}
}
