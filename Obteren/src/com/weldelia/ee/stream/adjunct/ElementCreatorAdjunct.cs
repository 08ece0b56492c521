/*
 * Streams element construction. getFeedMaker returns this adjunct only when the operand that
 * consumes the stream is the element's content expression, and in that case makeItemFeed wraps the
 * output in an ElementCreatorFeed. In every other case the default feed maker for the operand
 * number is used.
 */
using System.Runtime.CompilerServices;
using IKVM.Attributes;
using IKVM.Runtime;

namespace com.weldelia.ee.stream.adjunct
{
	[Implements(new string[] { "com.weldelia.ee.stream.feed.FeedMaker" })]
	public class ElementCreatorAdjunct : ParentConstructorAdjunct, com.weldelia.ee.stream.feed.FeedMaker
	{
		[LineNumberTable(16)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public ElementCreatorAdjunct() : base()
		{
		}

		[LineNumberTable(new byte[]
		{
			159, 161, 108, 115, 130
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		[Throws(new string[] { "net.sf.saxon.trans.XPathException" })]
		public override com.weldelia.ee.stream.feed.FeedMaker getFeedMaker(int arg)
		{
			net.sf.saxon.expr.instruct.ElementCreator exp = (net.sf.saxon.expr.instruct.ElementCreator)getExpression();
			// The comparison is by reference, so it holds only when the consuming operand's child
			// is exactly the content expression object; arg is used only in the fallback.
			return (object)Streamability.getConsumingOperand(exp).getChildExpression() == (object)exp.getContentExpression() ? (com.weldelia.ee.stream.feed.FeedMaker)this : (com.weldelia.ee.stream.feed.FeedMaker)base.getDefaultFeedMaker(arg);
		}

		[LineNumberTable(28)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		[Throws(new string[] { "net.sf.saxon.trans.XPathException" })]
		virtual public com.weldelia.ee.stream.feed.ItemFeed makeItemFeed(com.weldelia.ee.stream.watch.WatchManager watchManager, com.weldelia.ee.stream.feed.ItemFeed @out, net.sf.saxon.expr.XPathContext context)
		{
			return (com.weldelia.ee.stream.feed.ItemFeed)new com.weldelia.ee.stream.feed.ElementCreatorFeed(getExpression(), @out, context);
		}
	}
}
