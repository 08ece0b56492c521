using System;
namespace net.obteren.report.data
{
    using DataSourceException = net.obteren.env.DataSourceException;
    using InputDataContainer = net.obteren.datasource.InputDataContainer;
    using BaseTag = net.obteren.tags.BaseTag;
    using OutTag = net.obteren.tags.OutTag;
    using TagException = net.obteren.tags.TagException;
    using NodeStack = net.obteren.xmlreport.xsnv.NodeStack;
    using dotnetUtilities;
    using System.Runtime.CompilerServices;
    /// <summary>
    /// Evaluator for a stream output tag: returns the output as an input data container rather than
    /// as text.
    /// </summary>
    [Source("TagEval.java")]
    internal class OutStreamEval : TagEval
	{
		
		/// <summary>
		/// Only passes the tag, node stack and context to the base evaluator.
		/// </summary>
		[LineNumberTable(new byte[]{161, 38, 107})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal OutStreamEval(OutTag tag, NodeStack nodes, Context ctx):base(tag, nodes, ctx)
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
		[LineNumberTable(new byte[]{161, 45})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal virtual InputDataContainer eval()
		{
			// The cast relies on get returning an InputDataContainer.
			return (InputDataContainer) base._eval();
		}
		
		/// <summary> Evaluates the object the tag represents.  Expensive (may connect to a db, run 
		/// a complex equation, etc.  Current implementation runs the db query. 
		/// 
		/// </summary>
		/// <returns> the object the tag represents.
		/// </returns>
		/// <exception cref="net.obteren.tags.TagException">if problem with tag.
		/// </exception>
		/// <exception cref="net.obteren.env.DataSourceException">if problem with data source.
		/// </exception>
		[LineNumberTable(new byte[]{161, 54})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		protected internal override System.Object get()
		{
			// No locale is passed, so the streamed data is not formatted for a locale here.
			return top.getOutStream((OutTag) this.tag, nodes, wms);
		}
	}
}
