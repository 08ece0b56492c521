/*
 * Evaluates a switch tag. When the tag has a node, get registers the switch with top. It then
 * returns the output of an out tag that makeOutTag builds, using the context locale and wms.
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
	internal class SwitchEval : TagEval
	{
		[LineNumberTable(new byte[] { 161, 133, 107 })]
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal SwitchEval(SwitchTag t, NodeStack n, Context c)
			: base((BaseTag)t, n, c)
		{
		}

		[LineNumberTable(512)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		[Throws(new string[] { "net.obteren.env.DataSourceException", "net.obteren.tags.TagException" })]
		internal virtual object eval()
		{
			return _eval();
		}

		[LineNumberTable(new byte[] { 161, 152, 109, 130, 125 })]
		[MethodImpl(MethodImplOptions.NoInlining)]
		[Throws(new string[] { "net.obteren.env.DataSourceException", "net.obteren.tags.TagException" })]
		protected internal override object get()
		{
			// A tag without a node yields null, and addSwitch is not called.
			if (!tag.hasNode())
			{
				return null;
			}
			top.addSwitch((SwitchTag)((BaseTag)tag), nodes);
			return top.getOut(makeOutTag(), nodes, ctx.getLocale(), wms);
		}
	}
}
