using System;
namespace net.obteren.report.data
{
    using DataSourceException = net.obteren.env.DataSourceException;
    using BaseTag = net.obteren.tags.BaseTag;
    using OutTag = net.obteren.tags.OutTag;
    using TagException = net.obteren.tags.TagException;
    using NodeStack = net.obteren.xmlreport.xsnv.NodeStack;
    using Locale = java.util.Locale;
    using CoreValue = net.obteren.xmlreport.CoreValue;
    using ReportProperties = net.obteren.xmlreport.ReportProperties;
    using dotnetUtilities;
    using System.Runtime.CompilerServices;
    using net.obteren.util;
    using net.obteren.util.macro;
    /// <summary>
    /// Evaluator for an output tag: returns either the value of an equation or the value the tag
    /// selects.
    /// </summary>
    [Source("TagEval.java")]
    internal class OutEval : TagEval
	{
		
		/// <summary>
		/// Only passes the tag, node stack and context to the base evaluator.
		/// </summary>
		[LineNumberTable(new byte[]{160, 249, 107})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal OutEval(OutTag tag, NodeStack nodes, Context ctx):base(tag, nodes, ctx)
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
		[LineNumberTable(new byte[]{161, 8})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal virtual System.Object eval()
		{
			// Returns the raw object, because an output may be a number, a string or another
			// value.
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
		[LineNumberTable(new byte[]{161, 15, 145, 107, 127, 31, 104, 118, 102, 130, 107, 191, 15})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		protected internal override System.Object get()
		{
			// A non-empty equation attribute takes priority; a null or empty attribute falls
			// through to the plain data lookup below.
			if (!System.Object.ReferenceEquals((System.String) tag.getAttribute("equation"), null) && 0 < ((System.String) tag.getAttribute("equation")).Length)
			{
				Locale locale = net.obteren.util.LocaleUtils.getSpecifiedLocaleForDataRetrieval(ctx.getReport(), ctx.getLocale());
				ReportProperties ples = ctx.getReport().getProperties();
				// No variable evaluator is supplied, so the macro evaluator gets only the data,
				// the node stack, the locale and the report properties.
				return net.obteren.util.macro.MacroEvaluator.evaluate(wms, ((System.String) tag.getAttribute("equation")), (MacroEvaluator.VariableEval) null, top, nodes, locale, ples);
			}
			
			// remove all their unneeded character codes (save cpu, storage & re-save time)
			((OutTag) tag).scrubUnneededCharacterCodes();
			
			// The scrub on the line above runs only on this path, never when an equation is used.
			return top.getOut((OutTag) this.tag, nodes, net.obteren.util.LocaleUtils.getSpecifiedLocaleForDataRetrieval(ctx.getReport(), ctx.getLocale()), wms);
		}
	}
}
