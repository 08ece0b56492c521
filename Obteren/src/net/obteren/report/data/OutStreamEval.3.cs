/*
 * Evaluates an out tag to an InputDataContainer rather than a value. get asks top for an output
 * stream built from the tag, node stack and wms, and eval casts the inherited _eval result to that
 * container type.
 */
using System.Runtime.CompilerServices;
using IKVM.Attributes;
using IKVM.Runtime;
using net.obteren.datasource;
using net.obteren.env;
using net.obteren.tags;
using net.obteren.xmlreport;
using net.obteren.xmlreport.xsnv;

namespace net.obteren.report.data
{
	[SourceFile("TagEval.java")]
	internal class OutStreamEval : TagEval
	{
		[LineNumberTable(new byte[] { 161, 36, 107 })]
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal OutStreamEval(OutTag t, NodeStack n, Context c)
			: base((BaseTag)t, n, c)
		{
		}

		[LineNumberTable(415)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		[Throws(new string[] { "net.obteren.env.DataSourceException", "net.obteren.tags.TagException" })]
		internal virtual InputDataContainer eval()
		{
			return (InputDataContainer)_eval();
		}

		[LineNumberTable(424)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		[Throws(new string[] { "net.obteren.env.DataSourceException" })]
		protected internal override object get()
		{
			// Takes the same OutTag type that OutEval uses, but routes it to getOutStream instead
			// of getOut.
			return top.getOutStream((OutTag)((BaseTag)tag), nodes, wms);
		}
	}
}
