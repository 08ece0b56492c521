/*
 * Produces the value of an OutTag by one of two routes. When the tag has a non-empty equation
 * attribute, get evaluates it as a macro with the report properties. Otherwise it scrubs the tag's
 * character codes and asks top.getOut. eval returns the inherited _eval result uncast.
 */
using System.Runtime.CompilerServices;
using IKVM.Attributes;
using net.obteren.datasource;
using net.obteren.env;
using net.obteren.tags;
using net.obteren.util;
using net.obteren.util.macro;
using net.obteren.xmlreport;
using net.obteren.xmlreport.xsnv;

namespace net.obteren.report.data
{
	[SourceFile("TagEval.java")]
	internal class OutEval : TagEval
	{
		[LineNumberTable(new byte[] { 160, 247, 107 })]
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal OutEval(OutTag outTag, NodeStack nodeStack, Context context)
			: base(outTag, nodeStack, context)
		{
		}

		[LineNumberTable(370)]
		[Throws(new string[] { "net.obteren.env.DataSourceException", "net.obteren.tags.TagException" })]
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal virtual object eval()
		{
			return _eval();
		}

		[LineNumberTable(new byte[] { 161, 10, 145, 124, 104, 113, 156, 130, 107, 191, 5 })]
		[Throws(new string[] { "net.obteren.env.DataSourceException" })]
		[MethodImpl(MethodImplOptions.NoInlining)]
		protected internal override object get()
		{
			string attribute = tag.getAttribute("equation");
			// This is computed before the branch because both routes need the same data-retrieval
			// locale.
			global::java.util.Locale specifiedLocaleForDataRetrieval = LocaleUtils.getSpecifiedLocaleForDataRetrieval(ctx.getReport(), ctx.getLocale());
			if (!StringUtils.isNullOrEmpty(attribute))
			{
				ReportProperties properties = ctx.getReport().getProperties();
				return MacroEvaluator.evaluate(wms, attribute, null, top, nodes, specifiedLocaleForDataRetrieval, properties);
			}
			// This is reached only when equation is null or empty, e.g. equation="". The equation
			// route returns before this point and leaves the tag unscrubbed.
			tag.scrubUnneededCharacterCodes();
			return top.getOut((OutTag)tag, nodes, specifiedLocaleForDataRetrieval, wms);
		}
	}
}
