/*
 * Streams a block, a sequence of operand expressions in which one operand consumes the streamed
 * input. The adjunct finds that operand's index, and BlockFeed then splits the block's output
 * around it. The operands before it are evaluated when the feed opens, and the streamed items of
 * the consuming operand pass straight through. The operands after it are evaluated when the feed
 * closes, so the output keeps the block's order.
 */
using System.Runtime.CompilerServices;
using IKVM.Attributes;
using IKVM.Runtime;
using com.weldelia.ee.stream;
using com.weldelia.ee.stream.feed;
using com.weldelia.ee.stream.om;
using com.weldelia.ee.stream.watch;
using java.io;
using java.lang;
using net.sf.saxon.expr;
using net.sf.saxon.expr.instruct;
using net.sf.saxon.expr.parser;
using net.sf.saxon.@event;
using net.sf.saxon.om;
using net.sf.saxon.s9api;
using net.sf.saxon.trans;
using net.sf.saxon.type;
namespace com.weldelia.ee.stream.adjunct
{
	[Implements(new string[] { "com.weldelia.ee.stream.feed.FeedMaker" })]
	public class BlockAdjunct : TransmissionAdjunct, FeedMaker
	{
		internal class BlockFeed : ItemFeed
		{
			/// <summary>
			/// This is the index of the operand whose items arrive through append rather than being
			/// evaluated here.
			/// </summary>
			internal int consumingArg;

			[LineNumberTable(new byte[]
			{
				159, 191, 108, 103
			})]
			public BlockFeed(Block blk, int consumingArg, ItemFeed @out, XPathContext context) : base((Expression)blk, @out, context)
			{
				this.consumingArg = consumingArg;
			}

			/// <exception cref="XPathException"/>
			[LineNumberTable(new byte[]
			{
				10, 103, 108, 103, 107, 110, 110, 232,
				61, 230, 69
			})]
			public override void open(Terminator terminator)
			{
				base.open(terminator);
				Block block = (Block)getExpression();
				Outputter nextOutputter = getNextOutputter();
				// For example, with three operands and consumingArg 1, operand 0 is written here,
				// operand 1 arrives through append, and close writes operand 2.
				for (int i = 0; i < consumingArg; i++)
				{
					Expression childExpression = block.getOperanda()[i].getChildExpression();
					SequenceIterator iterator = childExpression.iterate(getContext());
					ItemFeed.processItems(iterator, nextOutputter);
				}
			}

			/// <exception cref="XPathException"/>
			[LineNumberTable(new byte[]
			{
				27, 108, 103, 115, 110, 110, 232, 61,
				230, 69, 104
			})]
			public override void close()
			{
				Block block = (Block)getExpression();
				Outputter nextOutputter = getNextOutputter();
				// The loop starts after the consuming operand. If consumingArg were -1, open would
				// write nothing and this loop would evaluate every operand.
				for (int i = consumingArg + 1; i < block.getOperanda().Length; i++)
				{
					Expression childExpression = block.getOperanda()[i].getChildExpression();
					SequenceIterator iterator = childExpression.iterate(getContext());
					ItemFeed.processItems(iterator, nextOutputter);
				}
				// The next outputter is closed only after the trailing operands, so nothing
				// follows them.
				nextOutputter.close();
			}

			/// <exception cref="XPathException"/>
			[LineNumberTable(new byte[]
			{
				47, 110
			})]
			public override void append(Item item)
			{
				getNextOutputter().append(item);
			}

			/// <exception cref="XPathException"/>
			[LineNumberTable(115)]
			public override Receiver startSelectedParentNode(FleetingParentNode parent, Location location)
			{
				// Parent nodes, and their ends below, go to the result feed rather than to the
				// next outputter.
				return getResult().startSelectedParentNode(parent, location);
			}

			/// <exception cref="XPathException"/>
			[LineNumberTable(new byte[]
			{
				78, 110
			})]
			public override void endSelectedParentNode(Location location)
			{
				getResult().endSelectedParentNode(location);
			}
		}

		private int consumingArg;

		[LineNumberTable(new byte[]
		{
			159, 165, 136
		})]
		public BlockAdjunct()
		{
			// The value stays -1 until findConsumingArg runs. Both getWatchMaker and makeItemFeed
			// recompute it, passing the current value in, so it is set whichever of them is called
			// first.
			this.consumingArg = -1;
		}

		[LineNumberTable(new byte[]
		{
			159, 132, 66, 119
		})]
		[Throws(new string[] { "net.sf.saxon.trans.XPathException" })]
		public override WatchMaker getWatchMaker(bool forGrouping)
		{
			int flag = (!forGrouping) ? 0 : 1;
			consumingArg = StreamingAdjunct.findConsumingArg(getExpression(), consumingArg);
			return base.getWatchMaker(flag != 0);
		}

		[Throws(new string[] { "net.sf.saxon.trans.XPathException" })]
		[LineNumberTable(new byte[]
		{
			84, 119
		})]
		public override ItemFeed makeItemFeed(WatchManager watchManager, ItemFeed @out, XPathContext context)
		{
			consumingArg = StreamingAdjunct.findConsumingArg(getExpression(), consumingArg);
			return new BlockAdjunct.BlockFeed((Block)getExpression(), consumingArg, @out, context);
		}
	}
}
