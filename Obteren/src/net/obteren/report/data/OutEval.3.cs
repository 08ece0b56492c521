/*
 * Produces the output value of an out tag. When the tag has a non-empty equation attribute, get
 * evaluates it as a macro expression with the report properties and locale. Otherwise it strips
 * character codes from the tag and asks top for the plain output. eval passes the object back
 * uncast.
 */
using System.Runtime.CompilerServices;
using IKVM.Attributes;
using IKVM.Runtime;
using java.util;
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
		[LineNumberTable(new byte[] { 160, 245, 107 })]
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal OutEval(OutTag t, NodeStack n, Context c)
			: base((BaseTag)t, n, c)
		{
		}

		[LineNumberTable(368)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		[Throws(new string[] { "net.obteren.env.DataSourceException", "net.obteren.tags.TagException" })]
		internal virtual object eval()
		{
			return _eval();
		}

		[LineNumberTable(new byte[]
		{
			161, 8, 145, 113, 104, 113, 156, 130, 107, 191,
			5
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		[Throws(new string[] { "net.obteren.env.DataSourceException" })]
		protected internal override object get()
		{
			string text = tag.getAttribute("equation");
			Locale locale = LocaleUtils.getSpecifiedLocaleForDataRetrieval(ctx.getReport(), ctx.getLocale());
			// Example: equation="a+b" takes the macro path, and top.getOut is never called; a null
			// or empty attribute falls through to getOut.
			if (!StringUtils.isNullOrEmpty(text))
			{
				ReportProperties properties = ctx.getReport().getProperties();
				return MacroEvaluator.evaluate((IMacroState)wms, text, (MacroEvaluator.VariableEval)null, top, nodes, locale, properties);
			}
			// The character codes are stripped only on the non-equation path, before getOut reads
			// the tag.
			tag.scrubUnneededCharacterCodes();
			return top.getOut((OutTag)((BaseTag)tag), nodes, locale, wms);
		}
	}
}
