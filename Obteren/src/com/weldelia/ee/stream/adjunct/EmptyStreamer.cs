/*
 * Streams an emptiness test. The feed writes false and stops the input at the first item, or
 * writes true on close if no item came. The found flag keeps the two paths from both writing.
 */
using System.Runtime.CompilerServices;
using IKVM.Attributes;
using IKVM.Runtime;

namespace com.weldelia.ee.stream.adjunct
{
	[Implements(new string[] { "com.weldelia.ee.stream.feed.FeedMaker" })]
	public class EmptyStreamer : InspectionAdjunct, com.weldelia.ee.stream.feed.FeedMaker
	{
		[SpecialName]
		[EnclosingMethod(null, "makeItemFeed", "(Lcom.weldelia.ee.stream.watch.WatchManager;Lcom.weldelia.ee.stream.feed.ItemFeed;Lnet.sf.saxon.expr.XPathContext;)Lcom.weldelia.ee.stream.feed.ItemFeed;")]
		internal class EmptinessFeed : com.weldelia.ee.stream.feed.ExistenceFeed
		{
			/// <summary>
			/// Becomes true once false has been written; action and close both check it, so only
			/// one boolean is written.
			/// </summary>
			internal bool found;

			[Modifiers(Modifiers.Final | Modifiers.Synthetic)]
			internal EmptyStreamer adjunct;

			[LineNumberTable(new byte[] { 159, 162, 147 })]
			[MethodImpl(MethodImplOptions.NoInlining)]
			internal EmptinessFeed(com.weldelia.ee.stream.adjunct.EmptyStreamer adjunct, net.sf.saxon.expr.Expression exp, com.weldelia.ee.stream.feed.ItemFeed next, net.sf.saxon.expr.XPathContext context)
				: base(exp, next, context)
			{
				this.adjunct = adjunct;
				found = false;
			}

			[LineNumberTable(new byte[]
			{
				159, 167, 104, 112, 107, 103, 141
			})]
			[MethodImpl(MethodImplOptions.NoInlining)]
			[Throws(new string[] { "net.sf.saxon.trans.XPathException" })]
			public override void action()
			{
				// Later calls do nothing, because the result has already been written and the
				// downstream outputter closed.
				if (found)
				{
					return;
				}
				base.getNextOutputter().append((net.sf.saxon.om.Item)net.sf.saxon.value.BooleanValue.FALSE);
				base.getNextOutputter().close();
				found = true;
				// Terminating after the answer is known stops further input from being read.
				base.getTerminator().terminate();
			}

			[LineNumberTable(new byte[]
			{
				159, 176, 104, 112, 141
			})]
			[MethodImpl(MethodImplOptions.NoInlining)]
			[Throws(new string[] { "net.sf.saxon.trans.XPathException" })]
			public override void close()
			{
				if (found)
				{
					return;
				}
				// Reaching close without action having run means no item was seen, so the sequence
				// was empty.
				base.getNextOutputter().append((net.sf.saxon.om.Item)net.sf.saxon.value.BooleanValue.TRUE);
				base.getNextOutputter().close();
			}
		}

		[LineNumberTable(16)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public EmptyStreamer() : base()
		{
		}

		[LineNumberTable(20)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		[Throws(new string[] { "net.sf.saxon.trans.XPathException" })]
		virtual public com.weldelia.ee.stream.feed.ItemFeed makeItemFeed(com.weldelia.ee.stream.watch.WatchManager watchManager, com.weldelia.ee.stream.feed.ItemFeed @out, net.sf.saxon.expr.XPathContext context)
		{
			return (com.weldelia.ee.stream.feed.ItemFeed)new EmptyStreamer.EmptinessFeed(this, getExpression(), @out, context);
		}
	}
}
