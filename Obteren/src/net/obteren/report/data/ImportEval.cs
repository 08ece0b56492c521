/*
 * Evaluates an ImportTag to a string. get computes the data-retrieval locale from the report and
 * context, then passes it with the tag, node stack and wms to top.getImport; eval casts the
 * inherited _eval result to string.
 */
using System.Runtime.CompilerServices;
using IKVM.Attributes;
using net.obteren.datasource;
using net.obteren.env;
using net.obteren.tags;
using net.obteren.util;
using net.obteren.util.macro;
using net.obteren.xmlreport.xsnv;

namespace net.obteren.report.data
{
	[SourceFile("TagEval.java")]
	internal class ImportEval : TagEval
	{
		[LineNumberTable(new byte[] { 160, 185, 107 })]
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal ImportEval(ImportTag importTag, NodeStack nodeStack, Context context)
			: base(importTag, nodeStack, context)
		{
		}

		[LineNumberTable(308)]
		[Throws(new string[] { "net.obteren.env.DataSourceException", "net.obteren.tags.TagException" })]
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal virtual string eval()
		{
			// A null result stays null; an object that isn't a string throws InvalidCastException.
			return (string)_eval();
		}

		[LineNumberTable(new byte[] { 160, 203, 124 })]
		[Throws(new string[] { "net.obteren.env.DataSourceException" })]
		[MethodImpl(MethodImplOptions.NoInlining)]
		protected internal override object get()
		{
			// The locale is chosen the same way as in the case and set evaluators, so the import
			// reads data in the report's retrieval locale.
			global::java.util.Locale specifiedLocaleForDataRetrieval = LocaleUtils.getSpecifiedLocaleForDataRetrieval(ctx.getReport(), ctx.getLocale());
			return top.getImport((ImportTag)tag, nodes, specifiedLocaleForDataRetrieval, wms);
		}
	}
}
