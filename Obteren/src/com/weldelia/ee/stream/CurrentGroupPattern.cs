/*
 * Matches a node when the current group iterator in the dynamic context reports that the node is
 * in the current group. The static constructor builds the single object that getInstance hands
 * out, and matchesCurrentGroup always reports true. Export writes an empty p.currentGroup element.
 */
using net.sf.saxon.expr;
using net.sf.saxon.om;
using net.sf.saxon.pattern;
using net.sf.saxon.trace;

#nullable disable

namespace com.weldelia.ee.stream
{
	/*A CurrentGroupPattern matches the nodes that belong to the current group. */
	public class CurrentGroupPattern : net.sf.saxon.pattern.AnchorPattern
	{
		private static CurrentGroupPattern THE_INSTANCE;

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[System.Runtime.CompilerServices.SpecialName]
		public static void aked()
		{
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		protected internal CurrentGroupPattern()
		{
		}

		public static CurrentGroupPattern getInstance()
		{
			return THE_INSTANCE;
		}

		public override bool matchesCurrentGroup()
		{
			return true;
		}

		/// <exception cref="net.sf.saxon.trans.XPathException"></exception>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public override bool matchesBeneathAnchor(NodeInfo node, NodeInfo anchor, XPathContext context)
		{
			// The result depends only on membership of node in the group. The cast requires the
			// context's group iterator to be a ManualGroupIterator, and any other type makes it
			// throw.
			return ((ManualGroupIterator)context.getCurrentGroupIterator()).currentGroupContains(node);
		}

		/// <exception cref="net.sf.saxon.trans.XPathException"></exception>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public override void export(ExpressionPresenter presenter)
		{
			presenter.startElement("p.currentGroup");
			presenter.endElement();
		}

		static CurrentGroupPattern()
		{
			// This runs before the instance is built, so getInstance returns the object created on
			// the next line on every call.
			AnchorPattern.aolu();
			THE_INSTANCE = new CurrentGroupPattern();
		}
	}
}
