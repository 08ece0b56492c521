/*
 * Lets a literal constant take part in streamed evaluation. It is grounded in every context, an
 * empty-sequence literal turns into a pattern that matches nothing, and its feed ignores upstream
 * items. makeItemFeed wraps the adjunct's expression in a LiteralItemFeed, which writes the
 * literal's value to the outputter from getNextOutputter when it is opened.
 */
using System;
using com.weldelia.ee.stream.feed;
using com.weldelia.ee.stream.watch;
using com.weldelia.ee.trans;
using IKVM.Attributes;
using java.util;
using net.sf.saxon;
using net.sf.saxon.@event;
using net.sf.saxon.expr;
using net.sf.saxon.om;
using net.sf.saxon.pattern;
using net.sf.saxon.tree.iter;
using net.sf.saxon.type;

namespace com.weldelia.ee.stream.adjunct
{
	[Implements(new string[] { "com.weldelia.ee.stream.feed.FeedMaker" })]
	public class LiteralAdjunct : StreamingAdjunct, FeedMaker
	{
		[LineNumberTable((ushort)27)]
		public LiteralAdjunct()
		{
		}

		[LineNumberTable((ushort)31)]
		[Signature("(Lcom/weldelia/ee/trans/ContextItemStaticInfoEE;Ljava/util/List<Ljava/lang/String;>;)Lcom/weldelia/ee/stream/PostureAndSweep;")]
		public override PostureAndSweep computeStreamability(ContextItemStaticInfoEE contextInfo, List reasons)
		{
			// A constant reads none of the streamed input, so the result is grounded whatever
			// context item or reasons list is passed.
			return PostureAndSweep.GROUNDED;
		}

		[LineNumberTable(new byte[] { 159, 185, 108, 104, 146 })]
		public override Pattern toStreamingPattern(Configuration config)
		{
			Literal literal = (Literal)getExpression();
			if (Literal.isEmptySequence(literal))
			{
				// ErrorType has no instances, so an empty-sequence literal gives a pattern that
				// matches no item; any other literal takes the base pattern.
				return new NodeTestPattern(ErrorType.getInstance());
			}
			return base.toStreamingPattern(config);
		}

		[LineNumberTable((ushort)52)]
		[Throws(new string[] { "net.sf.saxon.trans.XPathException" })]
		public virtual ItemFeed makeItemFeed(WatchManager watchManager, ItemFeed @out, XPathContext context)
		{
			return new LiteralAdjunct.LiteralItemFeed(this, getExpression(), @out, context);
		}

		public class LiteralItemFeed : ItemFeed
		{
			[Modifiers(Modifiers.Final | Modifiers.Synthetic)]
			internal LiteralAdjunct adjunct;

			[LineNumberTable(new byte[] { 7, 103, 108 })]
			internal LiteralItemFeed(LiteralAdjunct paramLiteralAdjunct, Expression paramExpression, ItemFeed paramItemFeed, XPathContext paramXPathContext)
				: base(paramExpression, paramItemFeed, paramXPathContext)
			{
				adjunct = paramLiteralAdjunct;
			}

			[LineNumberTable(new byte[] { 13, 103, 103, 109, 113, 104, 142, 103, 169 })]
			[Throws(new string[] { "net.sf.saxon.trans.XPathException" })]
			public override void open(Terminator terminator)
			{
				base.open(terminator);
				Outputter outputter = getNextOutputter();
				// An empty-sequence literal emits nothing at all.
				if (!Literal.isEmptySequence(getExpression()))
				{
					GroundedValue value = ((Literal)getExpression()).getValue();
					// A single item is appended directly. A longer sequence such as (1, 2, 3) is
					// iterated, and each of its items is passed on through processItems.
					if (value is Item)
					{
						outputter.append((Item)value);
						return;
					}
					UnfailingIterator iterator = value.iterate();
					processItems(iterator, outputter);
				}
			}

			/// <summary>
			/// The literal's output never depends on upstream items, so any that arrive here are
			/// dropped.
			/// </summary>
			[Throws(new string[] { "net.sf.saxon.trans.XPathException" })]
			public override void append(Item item)
			{
			}
		}
	}
}
