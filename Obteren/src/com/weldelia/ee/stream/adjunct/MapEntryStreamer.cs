/*
 * Streams the value operand of a single-entry map constructor. Items arriving for operand 1 are
 * buffered in a list. When the feed closes, the key operand is evaluated and one map holding the
 * whole buffered sequence is sent downstream. getFeedMaker routes operand 1 to this class's
 * makeItemFeed and leaves every other operand to the default feed maker.
 */
using com.weldelia.ee.stream.feed;
using com.weldelia.ee.stream.watch;
using IKVM.Attributes;
using java.util;
using net.sf.saxon.expr;
using net.sf.saxon.ma.map;
using net.sf.saxon.om;
using net.sf.saxon.value;

namespace com.weldelia.ee.stream.adjunct
{
	[Implements(new string[] { "com.weldelia.ee.stream.feed.FeedMaker" })]
	public class MapEntryStreamer : StreamingAdjunct, FeedMaker
	{
		[LineNumberTable((ushort)25)]
		public MapEntryStreamer()
		{
		}

		[LineNumberTable((ushort)28)]
		[Throws(new string[] { "net.sf.saxon.trans.XPathException" })]
		public override FeedMaker getFeedMaker(int arg)
		{
			return (FeedMaker)((arg == 1) ? this : getDefaultFeedMaker(arg));
		}

		[LineNumberTable((ushort)32)]
		[Throws(new string[] { "net.sf.saxon.trans.XPathException" })]
		public virtual ItemFeed makeItemFeed(WatchManager watchManager, ItemFeed @out, XPathContext context)
		{
			return new MapEntryStreamer.MapEntryFeed(this, getExpression(), @out, context);
		}

		[InnerClass(null, Modifiers.Private)]
		internal class MapEntryFeed : ItemFeed
		{
			[Modifiers(Modifiers.Final | Modifiers.Synthetic)]
			internal MapEntryStreamer streamer;

			[Signature("Ljava/util/List<Lnet/sf/saxon/om/Item;>;")]
			internal List value;

			[LineNumberTable(new byte[] { 159, 182, 103, 108 })]
			public MapEntryFeed(MapEntryStreamer paramMapEntryStreamer, Expression paramExpression, ItemFeed paramItemFeed, XPathContext paramXPathContext)
				: base(paramExpression, paramItemFeed, paramXPathContext)
			{
				streamer = paramMapEntryStreamer;
			}

			[LineNumberTable(new byte[] { 4, 103, 107 })]
			[Throws(new string[] { "net.sf.saxon.trans.XPathException" })]
			public override void open(Terminator terminator)
			{
				base.open(terminator);
				value = new ArrayList();
			}

			[LineNumberTable(new byte[] { 15, 109 })]
			[Throws(new string[] { "net.sf.saxon.trans.XPathException" })]
			public override void append(Item item)
			{
				value.add(item);
			}

			[LineNumberTable(new byte[] { 26, 127, 3, 108, 104, 108, 109 })]
			[Throws(new string[] { "net.sf.saxon.trans.XPathException" })]
			public override void close()
			{
				// The key comes from argument 0 of the call and is evaluated in the feed's context
				// only after all value items are in. For key "k" and appended items 1, 2, 3, the
				// map sent is {"k": (1, 2, 3)}.
				AtomicValue key = (AtomicValue)((SystemFunctionCall)getExpression()).getArg(0).evaluateItem(getContext());
				// this.value names the buffered list field, which the local of the same name
				// shadows here.
				GroundedValue value = SequenceExtent.makeSequenceExtent(this.value);
				HashTrieMap map = HashTrieMap.singleton(key, value);
				getNextOutputter().append((Item)map);
				// The map is the feed's only output, and the downstream outputter is closed right
				// after it.
				getNextOutputter().close();
			}
		}
	}
}
