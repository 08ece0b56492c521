/*
 * Builds the streaming feed for a boolean() call: makeItemFeed returns a BooleanFnFeed.Positive
 * made from this adjunct's expression, writing to the given output feed under the given context.
 */
namespace com.weldelia.ee.stream.adjunct
{
    /// <summary>
    /// Adjunct class for the boolean() function - used for streaming flows
    /// </summary>
	
    [IKVM.Attributes.Implements(new string[] { "com.weldelia.ee.stream.feed.FeedMaker" })]
    public class BooleanFnStreamer : InspectionAdjunct, com.weldelia.ee.stream.feed.FeedMaker
    {
        [IKVM.Attributes.LineNumberTable(13)]
        public BooleanFnStreamer() { }
        
        [IKVM.Attributes.LineNumberTable(16), IKVM.Attributes.Throws("net.sf.saxon.trans.XPathException")]
        public virtual com.weldelia.ee.stream.feed.ItemFeed makeItemFeed(com.weldelia.ee.stream.watch.WatchManager watchManager, com.weldelia.ee.stream.feed.ItemFeed @out, net.sf.saxon.expr.XPathContext context)
        {

            // The feed's constructor receives only three things: the expression, the downstream
            // feed and the context.
            return new BooleanFnFeed.Positive(getExpression(), @out, context);
        }
    }

	


}
