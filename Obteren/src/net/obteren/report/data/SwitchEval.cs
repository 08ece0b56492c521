/*
 * Evaluates a SwitchTag in two steps. When the tag has a node, get registers the switch with top,
 * then reads an output value through a tag built by makeOutTag. Without a node it returns null and
 * registers nothing.
 */
using System.Runtime.CompilerServices;
using IKVM.Attributes;
using net.obteren.datasource;
using net.obteren.env;
using net.obteren.tags;
using net.obteren.xmlreport.xsnv;

namespace net.obteren.report.data
{
	[SourceFile("TagEval.java")]
	internal class SwitchEval : TagEval
	{
		[LineNumberTable(new byte[] { 161, 135, 107 })]
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal SwitchEval(SwitchTag switchTag, NodeStack nodeStack, Context context)
			: base(switchTag, nodeStack, context)
		{
		}

		[LineNumberTable(514)]
		[Throws(new string[] { "net.obteren.env.DataSourceException", "net.obteren.tags.TagException" })]
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal virtual object eval()
		{
			return _eval();
		}

		[LineNumberTable(new byte[] { 161, 154, 109, 130, 125 })]
		[Throws(new string[] { "net.obteren.env.DataSourceException", "net.obteren.tags.TagException" })]
		[MethodImpl(MethodImplOptions.NoInlining)]
		protected internal override object get()
		{
			if (!tag.hasNode())
			{
				return null;
			}
			top.addSwitch((SwitchTag)tag, nodes);
			// This runs after addSwitch and uses ctx.getLocale() as it stands, not the
			// data-retrieval locale that the other evaluators compute.
			return top.getOut(makeOutTag(), nodes, ctx.getLocale(), wms);
		}
	}
}
