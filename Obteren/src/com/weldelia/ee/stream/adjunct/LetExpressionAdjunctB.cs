/*
 * Streams a let expression by inverting its action rather than its sequence. The push action
 * prepended to the inverted action calls back through DelegatingFeedMaker into makeItemFeed, so
 * the streamed output flows through a LetItemFeed. On open that feed evaluates the expression and
 * stores the result in the let's local slot, and it passes later events on only while no failure
 * has been recorded.
 */
using com.weldelia.ee.stream.feed;
using com.weldelia.ee.stream.om;
using com.weldelia.ee.stream.watch;
using IKVM.Attributes;
using java.lang;
using net.sf.saxon.expr;
using net.sf.saxon.@event;
using net.sf.saxon.om;
using net.sf.saxon.s9api;
using net.sf.saxon.trans;
namespace com.weldelia.ee.stream.adjunct
{
	public class LetExpressionAdjunctB : TransmissionAdjunct
	{
		[LineNumberTable(24)]
		public LetExpressionAdjunctB()
		{
		}

		[Throws(new string[]{"net.sf.saxon.trans.XPathException"})]
		[LineNumberTable(49)]
		public override ItemFeed makeItemFeed(WatchManager watchManager, ItemFeed @out, XPathContext context)
		{
			// Each LetItemFeed wraps the let expression itself, with out as its next feed.
			return new LetItemFeed(this, getExpression(), @out, context);
		}

		[Throws(new string[]{"net.sf.saxon.trans.XPathException"})]
		[LineNumberTable(new byte[]
		{
			159, 135, 66, 113, 104, 103, 103, 237,
			69, 105, 104, 104
		})]
		public override WatchMaker getWatchMaker(bool forGrouping)
		{
			// The push action goes onto the copy of the inversion; the flag round-trips through an
			// int unchanged.
			int forGrouping2 = forGrouping ? 1 : 0;
			Expression action = ((LetExpression)getExpression()).getAction();
			Inversion that = Inversion.invertExpression(action, forGrouping2 != 0);
			Inversion that2 = that.copy();
			Inversion.PushAction pushAction = new Inversion.PushAction();
			pushAction.feedMaker = new LetExpressionAdjunctB.DelegatingFeedMaker(this);
			pushAction.pushMethod = 16;
			pushAction.streamingChildSequence = 0;
			that2.prepend(pushAction);
			return new LetExpressionAdjunctB.InversionWatchMaker(this, that2);
		}

		/// <summary>
		/// Lets the push action reach this adjunct's makeItemFeed, so feeds created by the
		/// inversion are LetItemFeeds.
		/// </summary>
		internal class DelegatingFeedMaker : Object, FeedMaker
		{
			internal LetExpressionAdjunctB outer;

			[LineNumberTable(32)]
			internal DelegatingFeedMaker(LetExpressionAdjunctB A_1)
			{
				outer = A_1;
			}

			[Throws(new string[]{"net.sf.saxon.trans.XPathException"})]
			[LineNumberTable(34)]
			public virtual ItemFeed makeItemFeed(WatchManager manager, ItemFeed @out, XPathContext context)
			{
				return outer.makeItemFeed(manager, @out, context);
			}
		}

		internal class InversionWatchMaker : Object, WatchMaker
		{
			internal Inversion inversion;

			internal LetExpressionAdjunctB outer;

			[LineNumberTable(40)]
			internal InversionWatchMaker(LetExpressionAdjunctB A_1, Inversion val)
			{
				outer = A_1;
				inversion = val;
			}

			[Throws(new string[]{"net.sf.saxon.trans.XPathException"})]
			[LineNumberTable(42)]
			public virtual Trigger makeWatch(WatchManager manager, ItemFeed feed, XPathContext context)
			{
				return inversion.getWatch(manager, feed, context);
			}
		}

		internal class LetItemFeed : ItemFeed
		{
			private XPathContext context;

			internal LetExpressionAdjunctB outer;

			[LineNumberTable(new byte[]
			{
				159, 191, 147
			})]
			internal LetItemFeed(LetExpressionAdjunctB A_1, Expression expression, ItemFeed next, XPathContext context) : base(expression, next, context)
			{
				outer = A_1;
				// Captured after the base constructor runs, so open evaluates with the same
				// context the base feed holds.
				this.context = getContext();
			}

			[Throws(new string[]{"net.sf.saxon.trans.XPathException"})]
			[LineNumberTable(new byte[]
			{
				5, 135, 119, 191, 15, 2, 97, 135
			})]
			public override void open(Terminator terminator)
			{
				// The base open runs first. An XPathException from evaluation is passed to
				// dynamicError instead of being thrown, and the slot is then left unset.
				base.open(terminator);
				Sequence sequence;
				try
				{
					sequence = ((LetExpression)getExpression()).eval(context);
					context.setLocalVariable(((LetExpression)getExpression()).getLocalSlotNumber(), sequence);
				}
				catch (XPathException error)
				{
					dynamicError(error);
				}
			}

			[Throws(new string[]{"net.sf.saxon.trans.XPathException"})]
			[LineNumberTable(new byte[]
			{
				16, 104, 144
			})]
			public override Receiver startSelectedParentNode(FleetingParentNode node, Location location)
			{
				// After a failure no receiver is returned, so callers get null instead of the
				// result's receiver.
				if (!hasFailed())
				{
					return getResult().startSelectedParentNode(node, location);
				}
				return null;
			}

			[Throws(new string[]{"net.sf.saxon.trans.XPathException"})]
			[LineNumberTable(new byte[]
			{
				24, 104, 142
			})]
			public override void append(Item item)
			{
				// Items reach the next outputter only while hasFailed is false; after a failure
				// they are silently dropped.
				if (!hasFailed())
				{
					getNextOutputter().append(item);
				}
			}

			[Throws(new string[]{"net.sf.saxon.trans.XPathException"})]
			[LineNumberTable(new byte[]
			{
				31, 104, 142
			})]
			public override void endSelectedParentNode(Location location)
			{
				if (!hasFailed())
				{
					getResult().endSelectedParentNode(location);
				}
			}
		}
	}
}
