/*
 * Finds group boundaries for grouping by ending pattern. An item starts a new group when the item
 * before it matched the pattern. The first item always does, because foundEndingItem starts as
 * true.
 */
namespace com.weldelia.ee.stream.adjunct
{
	public class GroupEndingTester : com.weldelia.ee.stream.adjunct.GroupBoundaryTester
	{
		private net.sf.saxon.pattern.Pattern pattern;
		
		private bool foundEndingItem;
		
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[IKVM.Attributes.LineNumberTable(new byte[]
			{
				159, 163, 234, 61, 199, 113
			})]
		public GroupEndingTester(net.sf.saxon.expr.instruct.ForEachGroup expression, net.sf.saxon.expr.XPathContext context):base(expression, context)
		{
			foundEndingItem = true;
			// The grouping key is cast to Pattern, so the expression's key must be a Pattern.
			pattern = (net.sf.saxon.pattern.Pattern) expression.getGroupingKey();
		}
		
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[IKVM.Attributes.Throws("net.sf.saxon.trans.XPathException")]
		[IKVM.Attributes.LineNumberTable(new byte[]
			{
				159, 177, 103, 127, 3
			})]
		public override bool notifyItem()
		{
			// Returns the previous item's match and stores the current one. Example: x, E, y,
			// where only E matches, give true, false, true.
			bool keepWithCurrentGroup = foundEndingItem;
			foundEndingItem = pattern.matches(getLocalContext().getContextItem(), getLocalContext());
			return keepWithCurrentGroup;
		}
	}
}
