/*
 * Resolves an import tag to a string. get works out the data-retrieval locale from the report and
 * the context, then asks top to fetch the import using the tag, node stack, locale and wms viewed
 * as macro state. eval returns that result cast to string.
 */
using System.Runtime.CompilerServices;
using IKVM.Attributes;
using IKVM.Runtime;
using java.util;
using net.obteren.env;
using net.obteren.tags;
using net.obteren.util.macro;
using net.obteren.xmlreport;
using net.obteren.xmlreport.xsnv;

namespace net.obteren.report.data
{
	[SourceFile("TagEval.java")]
	internal class ImportEval : TagEval
	{
		[LineNumberTable(new byte[] { 160, 183, 107 })]
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal ImportEval(ImportTag t, NodeStack n, Context c)
			: base((BaseTag)t, n, c)
		{
		}

		[LineNumberTable(306)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		[Throws(new string[] { "net.obteren.env.DataSourceException", "net.obteren.tags.TagException" })]
		internal virtual string eval()
		{
			return (string)_eval();
		}

		[LineNumberTable(new byte[] { 160, 201, 113 })]
		[MethodImpl(MethodImplOptions.NoInlining)]
		[Throws(new string[] { "net.obteren.env.DataSourceException" })]
		protected internal override object get()
		{
			// The locale for data retrieval, from the report and the context, as the other data tags
			// resolve it.
			Locale locale = net.obteren.util.LocaleUtils.getSpecifiedLocaleForDataRetrieval(ctx.getReport(), ctx.getLocale());
			// wms is passed as IMacroState, so it must implement that interface or this cast
			// throws.
			return top.getImport((ImportTag)((BaseTag)tag), nodes, locale, (IMacroState)wms);
		}
	}
}
