/*
 * Evaluates an if tag to a plain bool. get asks top whether the condition holds for the tag, node
 * stack and wms, and eval unboxes the inherited _eval result.
 */
using System;
using System.Runtime.CompilerServices;
using IKVM.Attributes;
using IKVM.Runtime;
using java.lang;
using net.obteren.env;
using net.obteren.tags;
using net.obteren.xmlreport;
using net.obteren.xmlreport.xsnv;

namespace net.obteren.report.data
{
	[SourceFile("TagEval.java")]
	internal class IfEval : TagEval
	{
		[LineNumberTable(new byte[] { 160, 151, 107 })]
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal IfEval(IfTag t, NodeStack n, Context c)
			: base((BaseTag)t, n, c)
		{
		}

		[LineNumberTable(274)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		[Throws(new string[] { "net.obteren.env.DataSourceException", "net.obteren.tags.TagException" })]
		internal virtual bool eval()
		{
			// The cast to java.lang.Boolean matches the boxed value that get returns, and
			// booleanValue turns it back into a C# bool.
			return ((global::java.lang.Boolean)_eval()).booleanValue();
		}

		[LineNumberTable(283)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		[Throws(new string[] { "net.obteren.env.DataSourceException" })]
		protected internal override object get()
		{
			// Boolean.valueOf boxes the answer from isIf, because get must return an object.
			return global::java.lang.Boolean.valueOf(top.isIf((IfTag)((BaseTag)tag), nodes, wms));
		}
	}
}
