using System;
namespace net.obteren.report.data
{
	
	using DataSourceException = net.obteren.env.DataSourceException;
	using BaseTag = net.obteren.tags.BaseTag;
	using CaseTag = net.obteren.tags.CaseTag;
	using TagException = net.obteren.tags.TagException;
	using NodeStack = net.obteren.xmlreport.xsnv.NodeStack;
	using Locale = java.util.Locale;
    using dotnetUtilities;
    using System.Runtime.CompilerServices;
    using java.lang;
    /// <summary>
    /// Evaluator for a case tag: resolves the case against the current node stack using the
    /// report's data-retrieval locale.
    /// </summary>
    [Source("TagEval.java")]
    internal class CaseEval : TagEval
	{
		
		/// <summary>
		/// Only passes the tag, node stack and context to the base evaluator; any tag-type check
		/// happens in get, where the tag is cast to CaseTag.
		/// </summary>
		[LineNumberTable(new byte[]{160, 147, 107})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal CaseEval(CaseTag tag, NodeStack nodes, Context ctx):base(tag, nodes, ctx)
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
		[LineNumberTable(new byte[]{161, 6})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal virtual System.Object eval()
		{
			// Returns whatever get produced without a cast, so callers receive a plain object and
			// must know the case result type themselves.
			return base._eval();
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
			CaseTag tag = (CaseTag) this.tag;
			// The data-retrieval locale is worked out from the report and the context locale on
			// every call, so a change to either applies to the next evaluation.
			Locale locale = net.obteren.util.LocaleUtils.getSpecifiedLocaleForDataRetrieval(ctx.getReport(), ctx.getLocale());
			// wms is passed through unchanged; the case lookup itself belongs to top.
			return top.getCase(tag, nodes, locale, wms);
		}
	}
}
