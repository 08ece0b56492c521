using System;
namespace net.obteren.report.data
{
	
	using DataSourceException = net.obteren.env.DataSourceException;
	using BaseTag = net.obteren.tags.BaseTag;
	using SetTag = net.obteren.tags.SetTag;
	using TagException = net.obteren.tags.TagException;
	using NodeStack = net.obteren.xmlreport.xsnv.NodeStack;
	using Locale = java.util.Locale;
    using dotnetUtilities;
    using System.Runtime.CompilerServices;
    /// <summary>
    /// Evaluator for a variable tag: assigns the variable as a side effect and returns null.
    /// </summary>
    [Source("TagEval.java")]
    internal class SetEval : TagEval
	{
		
		/// <summary>
		/// Only passes the tag, node stack and context to the base evaluator.
		/// </summary>
		[LineNumberTable(new byte[]{161, 73, 107})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal SetEval(SetTag tag, NodeStack nodes, Context ctx):base(tag, nodes, ctx)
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
		[LineNumberTable(new byte[]{161, 81})]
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
		[LineNumberTable(new byte[]{161, 90, 116, 127, 30})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		protected internal override System.Object get()
		{
			// The value is set using the data-retrieval locale, so its formatting matches that of
			// output tags.
			Locale locale = net.obteren.util.LocaleUtils.getSpecifiedLocaleForDataRetrieval(ctx.getReport(), ctx.getLocale());
			top.addSet((SetTag) this.tag, nodes, locale, wms);
			// Setting a variable never emits text.
			return null;
		}
	}
}
