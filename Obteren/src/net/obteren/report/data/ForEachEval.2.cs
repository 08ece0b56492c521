using System;
namespace net.obteren.report.data
{
    using DataSourceException = net.obteren.env.DataSourceException;
    using DataSourceIterator = net.obteren.datasource.DataSourceIterator;
    using BaseTag = net.obteren.tags.BaseTag;
    using ForEachTag = net.obteren.tags.ForEachTag;
    using TagException = net.obteren.tags.TagException;
    using NodeStack = net.obteren.xmlreport.xsnv.NodeStack;
    using dotnetUtilities;
    using System.Runtime.CompilerServices;
    /// <summary>
    /// Evaluator for a loop tag: returns an iterator over the rows the loop walks.
    /// </summary>
    [Source("TagEval.java")]
    internal class ForEachEval : TagEval
	{
		
		/// <summary>
		/// Only passes the tag, node stack and context to the base evaluator.
		/// </summary>
		[LineNumberTable(new byte[]{160, 155, 107})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal ForEachEval(ForEachTag tag, NodeStack nodes, Context ctx):base(tag, nodes, ctx)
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
		[LineNumberTable(new byte[]{161, 5})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal virtual DataSourceIterator eval()
		{
			// The cast relies on get always returning a DataSourceIterator.
			return (DataSourceIterator) base._eval();
		}
		
		/// <summary> Evaluates the object the tag represents.  Expensive (may connect to a db, run 
		/// a complex equation, etc.  Extends the base class method to force return of this type.
		/// 
		/// </summary>
		/// <returns> the object the tag represents.
		/// </returns>
		/// <exception cref="net.obteren.tags.TagException">if problem with tag.</exception>
		/// <exception cref="net.obteren.env.DataSourceException">if problem with data source.</exception>
		[LineNumberTable(new byte[]{161, 13})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		protected internal override System.Object get()
		{
			// Unlike the other evaluators, no locale or wms is passed, so building the iterator
			// does not depend on the report locale.
			return top.iterator((ForEachTag) this.tag, nodes);
		}
	}
}
