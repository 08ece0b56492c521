using System;
namespace net.obteren.report.data
{
	
	using DataSourceException = net.obteren.env.DataSourceException;
	using BaseTag = net.obteren.tags.BaseTag;
	using ImportTag = net.obteren.tags.ImportTag;
	using TagException = net.obteren.tags.TagException;
	using NodeStack = net.obteren.xmlreport.xsnv.NodeStack;
	using Locale = java.util.Locale;
    using dotnetUtilities;
    using System.Runtime.CompilerServices;
    /// <summary>
    /// Evaluator for an import tag: returns the imported content as a string.
    /// </summary>
    [Source("TagEval.java")]
    internal class ImportEval : TagEval
	{
		
		/// <summary>
		/// Only passes the tag, node stack and context to the base evaluator.
		/// </summary>
		[LineNumberTable(new byte[]{160, 168, 107})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal ImportEval(ImportTag tag, NodeStack nodes, Context ctx):base(tag, nodes, ctx)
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
		[LineNumberTable(new byte[]{161, 0})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal virtual System.String eval()
		{
			// The cast relies on get returning a string or null.
			return (System.String) base._eval();
		}
		
		/// <summary> Evaluates the object the tag represents.  Expensive (may connect to a db, run 
		/// a complex equation, etc.  Extends the base class method to force return of this type.
		/// 
		/// </summary>
		/// <returns> the object the tag represents.
		/// </returns>
		/// <exception cref="net.obteren.tags.TagException">if problem with tag.</exception>
		/// <exception cref="net.obteren.env.DataSourceException">if problem with data source.</exception>
		[MethodImpl(MethodImplOptions.NoInlining)]
		protected internal override System.Object get()
		{
			// The import is resolved with the report's data-retrieval locale, not the raw context
			// locale.
			Locale locale = net.obteren.util.LocaleUtils.getSpecifiedLocaleForDataRetrieval(ctx.getReport(), ctx.getLocale());
			return top.getImport((ImportTag) this.tag, nodes, locale, wms);
		}
	}
}
