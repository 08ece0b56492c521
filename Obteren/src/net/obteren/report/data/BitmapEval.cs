/*
 * Evaluates an OutTag as a bitmap. get asks top for the tag's bitmap, passing the current node
 * stack and wms, and eval returns the inherited _eval result cast to a Java InputStream.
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
	internal class BitmapEval : TagEval
	{
		[LineNumberTable(new byte[] { 82, 107 })]
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal BitmapEval(OutTag outTag, NodeStack nodeStack, Context context)
			: base(outTag, nodeStack, context)
		{
		}

		[LineNumberTable(141)]
		[Throws(new string[] { "net.obteren.env.DataSourceException", "net.obteren.tags.TagException" })]
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal virtual global::java.io.InputStream eval()
		{
			// A null result passes through the cast unchanged; any other object that isn't an
			// InputStream throws InvalidCastException.
			return (global::java.io.InputStream)_eval();
		}

		[LineNumberTable(150)]
		[Throws(new string[] { "net.obteren.env.DataSourceException" })]
		[MethodImpl(MethodImplOptions.NoInlining)]
		protected internal override object get()
		{
			return top.getBitmap((OutTag)tag, nodes, wms);
		}
	}
}
