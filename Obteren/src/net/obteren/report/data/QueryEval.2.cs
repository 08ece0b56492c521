using System;
namespace net.obteren.report.data
{
	
	using DataSourceException = net.obteren.env.DataSourceException;
	using BaseTag = net.obteren.tags.BaseTag;
	using QueryTag = net.obteren.tags.QueryTag;
	using TagException = net.obteren.tags.TagException;
	using NodeStack = net.obteren.xmlreport.xsnv.NodeStack;
    using dotnetUtilities;
    using System.Runtime.CompilerServices;
    /// <summary>
    /// Evaluator for a query tag: registers the query and produces no value of its own.
    /// </summary>
    [Source("TagEval.java")]
    internal class QueryEval : TagEval
	{
		
		/// <summary>
		/// Only passes the tag, node stack and context to the base evaluator.
		/// </summary>
		[LineNumberTable(new byte[]{161, 51, 107})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal QueryEval(QueryTag tag, NodeStack nodes, Context ctx):base(tag, nodes, ctx)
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
		[LineNumberTable(new byte[]{161, 59})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal virtual System.Object eval()
		{
			// Always null, since get returns nothing.
			return base._eval();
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
		[LineNumberTable(new byte[]{161, 68})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		protected internal override System.Object get()
		{
			// The query is registered with top against the current nodes, so tags evaluated after
			// this one can see it.
			top.addQuery((QueryTag) this.tag, nodes);
			// Callers must not expect any output from a query tag.
			return null;
		}
	}
}
