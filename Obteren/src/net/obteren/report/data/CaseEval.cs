/*
 * Resolves a CaseTag against the report data. get hands top.getCase the tag, the node stack, a
 * locale chosen from the report and context, and wms, while eval returns the inherited _eval
 * result uncast.
 */
using System.Runtime.CompilerServices;
using IKVM.Attributes;
using net.obteren.datasource;
using net.obteren.env;
using net.obteren.tags;
using net.obteren.util;
using net.obteren.xmlreport.xsnv;

namespace net.obteren.report.data
{
	[SourceFile("TagEval.java")]
	internal class CaseEval : TagEval
	{
		[LineNumberTable(new byte[] { 114, 107 })]
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal CaseEval(CaseTag caseTag, NodeStack nodeStack, Context context)
			: base(caseTag, nodeStack, context)
		{
		}

		[LineNumberTable(173)]
		[Throws(new string[] { "net.obteren.env.DataSourceException", "net.obteren.tags.TagException" })]
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal virtual object eval()
		{
			return _eval();
		}

		[LineNumberTable(183)]
		[Throws(new string[] { "net.obteren.env.DataSourceException", "net.obteren.tags.TagException" })]
		[MethodImpl(MethodImplOptions.NoInlining)]
		protected internal override object get()
		{
			// The locale is worked out from both the report and the context locale, so the case is
			// read in the data-retrieval locale rather than the raw context one.
			return top.getCase((CaseTag)tag, nodes, LocaleUtils.getSpecifiedLocaleForDataRetrieval(ctx.getReport(), ctx.getLocale()), wms);
		}
	}
}
