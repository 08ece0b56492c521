/*
 * Applies a SetTag for its side effect. get passes the tag, node stack, data-retrieval locale and
 * wms to top.addSet and returns null, and eval returns the inherited _eval result uncast.
 */
using System.Runtime.CompilerServices;
using IKVM.Attributes;
using net.obteren.env;
using net.obteren.tags;
using net.obteren.util;
using net.obteren.xmlreport.xsnv;

namespace net.obteren.report.data
{
	[SourceFile("TagEval.java")]
	internal class SetEval : TagEval
	{
		[LineNumberTable(new byte[] { 161, 102, 107 })]
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal SetEval(SetTag setTag, NodeStack nodeStack, Context context)
			: base(setTag, nodeStack, context)
		{
		}

		[LineNumberTable(481)]
		[Throws(new string[] { "net.obteren.env.DataSourceException", "net.obteren.tags.TagException" })]
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal virtual object eval()
		{
			return _eval();
		}

		[LineNumberTable(new byte[] { 161, 120, 127, 30 })]
		[Throws(new string[] { "net.obteren.env.DataSourceException" })]
		[MethodImpl(MethodImplOptions.NoInlining)]
		protected internal override object @get()
		{
			// The locale is resolved from the report and context on each call; it is not stored on
			// the evaluator.
			top.addSet((SetTag)tag, nodes, LocaleUtils.getSpecifiedLocaleForDataRetrieval(ctx.getReport(), ctx.getLocale()), wms);
			return null;
		}
	}
}
