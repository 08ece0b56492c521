/*
 * Finds group boundaries for grouping by starting pattern. The first item always starts a group,
 * and each later item starts one when it matches the pattern.
 */
namespace com.weldelia.ee.stream.adjunct
{
	public class GroupStartingTester : com.weldelia.ee.stream.adjunct.GroupBoundaryTester
	{
		private int pos;
		
		private net.sf.saxon.pattern.Pattern pattern;
		
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[IKVM.Attributes.LineNumberTable(new byte[]
			{
				159, 163, 234, 60, 231, 69, 113
			})]
		public GroupStartingTester(net.sf.saxon.expr.instruct.ForEachGroup expression, net.sf.saxon.expr.XPathContext context):base(expression, context)
		{
			// pos counts notifyItem calls, so 0 means no item has been seen yet.
			pos = 0;
			pattern = (net.sf.saxon.pattern.Pattern) expression.getGroupingKey();
		}
		
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[IKVM.Attributes.Throws("net.sf.saxon.trans.XPathException")]
		[IKVM.Attributes.LineNumberTable(35)]
		public override bool notifyItem()
		{
			// The first call returns true without testing the pattern. Example: S, x, S, where S
			// matches, give true, false, true.
			int i = pos++;
			bool keepWithCurrentGroup = (i == 0 || pattern.matches(getLocalContext().getContextItem(), getLocalContext()));
			return keepWithCurrentGroup;
		}
	}
}
