/*
 * Keeps only the outermost nodes of a streamed node sequence. A node passes when it is not a
 * descendant of the last node that passed, so nested matches are dropped.
 */
using com.weldelia.ee.stream;
using com.weldelia.ee.stream.feed;
using com.weldelia.ee.trans;
using net.sf.saxon.expr;
using net.sf.saxon.om;
using net.sf.saxon.tree.util;
using java.util;

namespace com.weldelia.ee.stream.adjunct
{
	public class OutermostStreamer : FilteringAdjunct, FeedMaker
	{
		public override PostureAndSweep computeStreamability(ContextItemStaticInfoEE contextInfo, List reasons)
		{
			PostureAndSweep postureAndSweep = base.computeStreamability(contextInfo, reasons);
			if (postureAndSweep.getPosture() == Posture.CRAWLING)
			{
				// A crawling posture becomes striding with the same sweep. Every other posture is
				// returned unchanged.
				return new PostureAndSweep(Posture.STRIDED, postureAndSweep.getSweep());
			}
			return postureAndSweep;
		}

		internal class OutermostFilter : FilteringFeed.Filter
		{
			public virtual int matches(Item item, int arityBelowTarget)
			{
				// For example, after a passes, its child b is dropped, while a later sibling c
				// passes and becomes the new reference node.
				if (previous == null || !Navigator.isAncestorOrSelf(previous, (NodeInfo)item))
				{
					previous = (NodeInfo)item;
					return 1;
				}
				return 0;
			}

			public OutermostFilter()

			{
				previous = null;
			}

			private NodeInfo previous;
		}

		public override FilteringFeed.Filter makeFilter(XPathContext context, ItemFeed @out)
		{
			return new OutermostFilter();
		}
	}


}
