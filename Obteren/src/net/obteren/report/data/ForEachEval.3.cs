/*
 * Evaluates a for-each tag against the current node stack. get asks the shared top object for an
 * iterator over the tag, and eval returns the inherited _eval result cast to DataSourceIterator,
 * which is the type get produces.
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
	internal class ForEachEval : TagEval
	{
		[LineNumberTable(new byte[] { 160, 120, 107 })]
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal ForEachEval(ForEachTag t, NodeStack n, Context c)
			: base((BaseTag)t, n, c)
		{
		}

		[LineNumberTable(243)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		[Throws(new string[] { "net.obteren.env.DataSourceException", "net.obteren.tags.TagException" })]
		internal virtual DataSourceIterator eval()
		{
			return (DataSourceIterator)_eval();
		}

		[LineNumberTable(252)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		[Throws(new string[] { "net.obteren.env.DataSourceException" })]
		protected internal override object get()
		{
			// The base class holds the tag as BaseTag, so it is cast back to ForEachTag before it
			// is passed with the node stack.
			return top.iterator((ForEachTag)((BaseTag)tag), nodes);
		}
	}
}
