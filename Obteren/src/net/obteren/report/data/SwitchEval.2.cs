using System;
namespace net.obteren.report.data
{
	
	using DataSourceException = net.obteren.env.DataSourceException;
	using BaseTag = net.obteren.tags.BaseTag;
	using OutTag = net.obteren.tags.OutTag;
	using SwitchTag = net.obteren.tags.SwitchTag;
	using TagException = net.obteren.tags.TagException;
	using NodeStack = net.obteren.xmlreport.xsnv.NodeStack;
    using dotnetUtilities;
    using System.Runtime.CompilerServices;
    /// <summary>
    /// Evaluator for a switch tag: registers the switch, then outputs the value it selects.
    /// </summary>
    [Source("TagEval.java")]
    internal class SwitchEval : TagEval
	{
		
		/// <summary>
		/// Only passes the tag, node stack and context to the base evaluator.
		/// </summary>
		[LineNumberTable(new byte[]{161, 106, 107})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal SwitchEval(SwitchTag tag, NodeStack nodes, Context ctx):base(tag, nodes, ctx)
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
		[LineNumberTable(new byte[]{161, 113})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal virtual System.Object eval()
		{
			// Null when the switch has no node; otherwise the output value.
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
		[LineNumberTable(new byte[]{161, 127, 109, 130, 143})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		protected internal override System.Object get()
		{
			// Without a node there is nothing to select, so the switch is neither registered nor
			// output.
			if (!((SwitchTag) tag).hasNode())
				return null;
			
			// Registration must come before the output call so that case tags evaluated later can
			// compare against this switch.
			top.addSwitch((SwitchTag) this.tag, nodes);
			// This uses ctx.getLocale directly, not the data-retrieval locale used by the other
			// evaluators.
			return top.getOut(makeOutTag(), nodes, ctx.getLocale(), wms);
		}
	}
}
