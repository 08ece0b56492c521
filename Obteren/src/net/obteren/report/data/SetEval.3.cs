/*
 * Records a set tag with top, passing the tag, node stack, context locale and wms. get returns
 * null, so the tag acts through its effect on top rather than through a value.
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
	internal class SetEval : TagEval
	{
		[LineNumberTable(new byte[] { 161, 100, 107 })]
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal SetEval(SetTag t, NodeStack n, Context c)
			: base((BaseTag)t, n, c)
		{
		}

		[LineNumberTable(479)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		[Throws(new string[] { "net.obteren.env.DataSourceException", "net.obteren.tags.TagException" })]
		internal virtual object eval()
		{
			return _eval();
		}

		[LineNumberTable(new byte[] { 161, 118, 127, 14 })]
		[MethodImpl(MethodImplOptions.NoInlining)]
		[Throws(new string[] { "net.obteren.env.DataSourceException" })]
		protected internal override object get()
		{
			// Unlike the out and import tags, this takes ctx.getLocale directly instead of the
			// data-retrieval locale from LocaleUtils.
			top.addSet((SetTag)((BaseTag)tag), nodes, ctx.getLocale(), wms);
			return null;
		}
	}
}
