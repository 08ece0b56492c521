/*
 * Evaluates exists() while streaming. makeItemFeed wraps the downstream feed in an ExistsFeed,
 * bound to the adjunct's expression and the caller's context. The feed writes true and closes the
 * output on the first call to action. If action never ran, it writes false when it is closed.
 */
using com.weldelia.ee.stream;
using com.weldelia.ee.stream.feed;
using com.weldelia.ee.stream.watch;
using com.weldelia.ee.trans;
using IKVM.Attributes;
using net.sf.saxon.expr;
using net.sf.saxon.om;
using net.sf.saxon.trans;
using net.sf.saxon.value;
using net.sf.saxon.z;

namespace com.weldelia.ee.stream.adjunct
{
	/// <summary>
	/// Implementation class Relationed to instruction exists()
	/// </summary>
	[Implements(new string[] { "com.weldelia.ee.stream.feed.FeedMaker" })]
	public class ExistsStreamer : InspectionAdjunct, FeedMaker
	{
		[LineNumberTable(15)]
		public ExistsStreamer() : base()
		{
		}

		[LineNumberTable(18)]
		[Throws(new string[] { "net.sf.saxon.trans.XPathException" })]
		public virtual ItemFeed makeItemFeed(WatchManager watchManager, ItemFeed @out, XPathContext context)
		{
			return new ExistsStreamer.ExistsFeed(this, getExpression(), @out, context);
		}

		internal class ExistsFeed : ExistenceFeed
		{
			/// <summary>
			/// Set once true has been written, so later calls to action and close write nothing
			/// more.
			/// </summary>
			internal bool found;

			[Modifiers(Modifiers.Final | Modifiers.Synthetic)]
			internal ExistsStreamer outer;

			[LineNumberTable(new byte[] { 159, 160, 147 })]
			internal ExistsFeed(ExistsStreamer expr, Expression expression, ItemFeed itemFeed , XPathContext context) : base(expression, itemFeed, context)
			{
				outer = expr;
				found = false;
			}

			[LineNumberTable(new byte[] { 159, 165, 104, 112, 107, 103, 141 })]
			[Throws(new string[] { "net.sf.saxon.trans.XPathException" })]
			public override void action()
			{
				if (!found)
				{
					getNextOutputter().append(BooleanValue.TRUE);
					getNextOutputter().close();
					found = true;
					// The downstream already holds its closed answer before the terminator is
					// called, because the rest of the input cannot change a true result.
					getTerminator().terminate();
				}
			}

			[Throws(new string[] { "net.sf.saxon.trans.XPathException" })]
			[LineNumberTable(new byte[] { 159, 174, 104, 112, 141 })]
			public override void close()
			{
				if (!found)
				{
					getNextOutputter().append(BooleanValue.FALSE);
					getNextOutputter().close();
				}
			}

		}
	}
}
