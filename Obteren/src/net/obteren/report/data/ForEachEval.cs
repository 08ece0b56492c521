/*
 * Turns a ForEachTag into an iterator over its data. get asks top for a DataSourceIterator over
 * the tag and the current node stack, and eval returns the inherited _eval result cast to
 * DataSourceIterator.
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
	internal class ForEachEval : TagEval
	{
		[LineNumberTable(new byte[] { 160, 122, 107 })]
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal ForEachEval(ForEachTag forEachTag, NodeStack nodeStack, Context context)
			: base(forEachTag, nodeStack, context)
		{
		}

		[LineNumberTable(245)]
		[Throws(new string[] { "net.obteren.env.DataSourceException", "net.obteren.tags.TagException" })]
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal virtual DataSourceIterator eval()
		{
			return (DataSourceIterator)_eval();
		}

		[LineNumberTable(254)]
		[Throws(new string[] { "net.obteren.env.DataSourceException" })]
		[MethodImpl(MethodImplOptions.NoInlining)]
		protected internal override object get()
		{
			// No locale or wms goes into this call; top is given only the tag and the node stack.
			return top.iterator((ForEachTag)tag, nodes);
		}
	}
}
