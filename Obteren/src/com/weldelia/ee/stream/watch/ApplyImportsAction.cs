/*
 * Streams xsl:apply-imports by reusing ApplyTemplatesAction with only the rule lookup changed.
 */
using com.weldelia.ee.stream.feed;
using com.weldelia.ee.stream.om;
using net.sf.saxon.expr;
using net.sf.saxon.trans;
using net.sf.saxon.trans.rules;

namespace com.weldelia.ee.stream.watch
{
	/// <summary>Implements xsl:apply-imports in streaming mode</summary>
	public class ApplyImportsAction : ApplyTemplatesAction
	{
		public ApplyImportsAction(Expression expression, ItemFeed result, XPathContext context) 
			: base(expression, result, context)
		{
		}

		/// <summary>
		/// Searches only precedences from the current template rule's minimum import precedence up
		/// to one below its own; with precedence 5 and minimum 2 the search covers 2 to 4.
		/// </summary>
		protected internal override Rule getRule(FleetingNode node)
		{
			Rule currentTemplateRule = getLocalContext().getCurrentTemplateRule();
			int minImportPrecedence = currentTemplateRule.getMinImportPrecedence();
			int num = currentTemplateRule.getPrecedence() - 1;
			return (Rule)((Mode)getMode().getActor()).getRule(node, minImportPrecedence, num, getContext());
		}
	}
}
