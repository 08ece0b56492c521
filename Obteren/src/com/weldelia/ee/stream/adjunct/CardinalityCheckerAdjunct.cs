/*
 * Handles streaming of a cardinality check placed on a function argument. Its streamability is
 * exactly that of the expression it checks. At run time the items pass through a
 * CardinalityCheckingFeed built from the checker expression. getWatchMaker returns null for either
 * value of forGrouping, so this adjunct supplies only a feed.
 */
using System;

namespace com.weldelia.ee.stream.adjunct
{
    /// <summary>
    /// Adjunct class to handle streamability of a CardinalityChecker (on the argument of a function call)
    /// </summary>
	
    [IKVM.Attributes.Implements(new string[] { "com.weldelia.ee.stream.feed.FeedMaker" })]
    public class CardinalityCheckerAdjunct : TransmissionAdjunct, com.weldelia.ee.stream.feed.FeedMaker
    {

        [IKVM.Attributes.LineNumberTable(20)]
        public CardinalityCheckerAdjunct() { }
        
        [IKVM.Attributes.Throws("net.sf.saxon.trans.XPathException")]
        public override com.weldelia.ee.stream.watch.WatchMaker getWatchMaker(bool forGrouping)
		{
            // A null watch maker means this adjunct offers no watch-based flow for either grouping
            // mode.
            return null;
        }

        [IKVM.Attributes.Signature("(Lcom/weldelia/ee/trans/ContextItemStaticInfoEE;Ljava/util/List<Ljava/lang/String;>;)Lcom/weldelia/ee/stream/PostureAndSweep;"), IKVM.Attributes.LineNumberTable(37)]
        public override com.weldelia.ee.stream.PostureAndSweep computeStreamability(com.weldelia.ee.trans.ContextItemStaticInfoEE contextInfo, java.util.List reasons)	
		{
			// The checker adds nothing to the posture and sweep; only its base expression is
			// analysed, with the same context info and reasons list.
			return Streamability.getStreamability(((net.sf.saxon.expr.CardinalityChecker) getExpression()).getBaseExpression(), contextInfo, reasons);
        }


        [IKVM.Attributes.LineNumberTable(41), IKVM.Attributes.Throws("net.sf.saxon.trans.XPathException")]
        public override com.weldelia.ee.stream.feed.ItemFeed makeItemFeed(com.weldelia.ee.stream.watch.WatchManager watchManager, com.weldelia.ee.stream.feed.ItemFeed @out, net.sf.saxon.expr.XPathContext context)
        {

            // The checking feed is built from the checker expression itself rather than from its
            // base expression, and writes its output to the given feed.
            return new com.weldelia.ee.stream.feed.CardinalityCheckingFeed(getExpression(), @out, context);
        }
    }	

	
}
