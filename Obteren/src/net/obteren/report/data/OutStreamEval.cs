/*
 * Evaluates an OutTag as a stream of data. get calls top.getOutStream with the tag, node stack and
 * wms, and eval returns the inherited _eval result cast to InputDataContainer.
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
	internal class OutStreamEval : TagEval
	{
		[LineNumberTable(new byte[] { 161, 38, 107 })]
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal OutStreamEval(OutTag outTag, NodeStack nodeStack, Context context)
			: base(outTag, nodeStack, context)
		{
		}

		[LineNumberTable(417)]
		[Throws(new string[] { "net.obteren.env.DataSourceException", "net.obteren.tags.TagException" })]
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal virtual InputDataContainer eval()
		{
			// A result that isn't an InputDataContainer throws InvalidCastException; null passes
			// through.
			return (InputDataContainer)_eval();
		}

		[LineNumberTable(426)]
		[Throws(new string[] { "net.obteren.env.DataSourceException" })]
		[MethodImpl(MethodImplOptions.NoInlining)]
		protected internal override object get()
		{
			return top.getOutStream((OutTag)tag, nodes, wms);
		}
	}
}
