/*
 * Handles next-match during streamed template application: for each node, the rule comes from the
 * mode's next match after the template rule currently in force in the local context.
 */
using System.Runtime.CompilerServices;
using com.weldelia.ee.stream.feed;
using com.weldelia.ee.stream.om;
using IKVM.Attributes;
using IKVM.Runtime;
using net.sf.saxon.expr;
using net.sf.saxon.trans;
using net.sf.saxon.trans.rules;

namespace com.weldelia.ee.stream.watch
{
	public class NextMatchAction : ApplyTemplatesAction
	{
		[LineNumberTable(new byte[]
		{
			159, 161, 107
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public NextMatchAction(Expression expression, ItemFeed result, XPathContext context)
			: base(expression, result, context)
		{
		}

		[LineNumberTable(23)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		protected internal override Rule getRule(FleetingNode node)
		{
			return ((Mode)getMode().getActor()).getNextMatchRule(node, getLocalContext().getCurrentTemplateRule(), getContext());
		}
	}
}
