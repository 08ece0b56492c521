/*
 * Decides the condition of an IfTag. get boxes the bool from top.isIf (given the tag, node stack
 * and wms) into a java.lang.Boolean, and eval unboxes the inherited _eval result back to a bool.
 */
using System;
using System.Runtime.CompilerServices;
using IKVM.Attributes;
using net.obteren.datasource;
using net.obteren.env;
using net.obteren.tags;
using net.obteren.xmlreport.xsnv;

namespace net.obteren.report.data
{
	[SourceFile("TagEval.java")]
	internal class IfEval : TagEval
	{
		[LineNumberTable(new byte[] { 160, 153, 107 })]
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal IfEval(IfTag ifTag, NodeStack nodeStack, Context context)
			: base(ifTag, nodeStack, context)
		{
		}

		[LineNumberTable(276)]
		[Throws(new string[] { "net.obteren.env.DataSourceException", "net.obteren.tags.TagException" })]
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal virtual bool eval()
		{
			// A null or non-Boolean result from _eval throws here instead of yielding false.
			return ((global::java.lang.Boolean)_eval()).booleanValue();
		}

		[LineNumberTable(285)]
		[Throws(new string[] { "net.obteren.env.DataSourceException" })]
		[MethodImpl(MethodImplOptions.NoInlining)]
		protected internal override object get()
		{
			return global::java.lang.Boolean.valueOf(top.isIf((IfTag)tag, nodes, wms));
		}
	}
}
