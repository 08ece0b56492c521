using System;
namespace net.obteren.report.data
{
    using DataSourceException = net.obteren.env.DataSourceException;
    using BaseTag = net.obteren.tags.BaseTag;
    using IfTag = net.obteren.tags.IfTag;
    using TagException = net.obteren.tags.TagException;
    using NodeStack = net.obteren.xmlreport.xsnv.NodeStack;
    using dotnetUtilities;
    using System.Runtime.CompilerServices;
    /// <summary>
    /// Evaluator for a condition tag: gives back the test result as a boolean.
    /// </summary>
    [Source("TagEval.java")]
    internal class IfEval : TagEval
	{
		
		/// <summary>
		/// Only passes the tag, node stack and context to the base evaluator.
		/// </summary>
		[LineNumberTable(new byte[]{161, 2})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal IfEval(IfTag tag, NodeStack nodes, Context ctx):base(tag, nodes, ctx)
		{
		}
		
		/// <summary> Evaluates the object the tag represents.  Expensive (may connect to a db, run 
		/// a complex equation, etc.  Extends the base class method to force return of this type.
		/// 
		/// </summary>
		/// <returns> the object the tag represents.
		/// </returns>
		/// <exception cref="net.obteren.tags.TagException">if problem with tag.</exception>
		/// <exception cref="net.obteren.env.DataSourceException">if problem with data source.</exception>
		[LineNumberTable(new byte[]{161, 11})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal virtual bool eval()
		{
			// Unboxes the java Boolean that get wraps; a null from the base evaluation would throw
			// here.
			return ((java.lang.Boolean) base._eval()).booleanValue();
		}
		
		/// <summary> Evaluates the object the tag represents.  Expensive (may connect to a db, run 
		/// a complex equation, etc.  Extends the base class method to force return of this type.
		/// 
		/// </summary>
		/// <returns> the object the tag represents.
		/// </returns>
		/// <exception cref="net.obteren.tags.TagException">if problem with tag.</exception>
		/// <exception cref="net.obteren.env.DataSourceException">if problem with data source.</exception>
		[LineNumberTable(new byte[]{161, 20})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		protected internal override System.Object get()
		{
			// The result is boxed as a java Boolean because get must return an object.
			return java.lang.Boolean.valueOf(top.isIf((IfTag) this.tag, nodes, wms));
		}
	}
}
