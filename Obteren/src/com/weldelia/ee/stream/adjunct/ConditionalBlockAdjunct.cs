/*
 * Streams a conditional block, where the children around one consuming child may be on-empty or
 * on-non-empty parts. makeItemFeed finds the index of the consuming child and builds a
 * ConditionalBlockFeed. The feed's open evaluates the children before that index, the streamed
 * child's events pass through its receiver overrides, and close evaluates the children after it.
 * The shared flag empty starts true and turns false once significant output appears. Until then,
 * on-non-empty output and some whitespace or zero-length items are held in tentativeContent, and
 * flushIfNonEmpty replays them once the block is no longer empty. level and
 * watchForDocumentChildren make sure that only top-level content, or the children of a top-level
 * document, counts as content.
 */
using System;
using IKVM.Attributes;
using com.weldelia.ee.stream;
using com.weldelia.ee.stream.feed;
using com.weldelia.ee.stream.om;
using com.weldelia.ee.stream.watch;
using net.sf.saxon;
using net.sf.saxon.expr;
using net.sf.saxon.expr.instruct;
using net.sf.saxon.expr.parser;
using net.sf.saxon.@event;
using net.sf.saxon.om;
using net.sf.saxon.pattern;
using net.sf.saxon.s9api;
using net.sf.saxon.trans;
using net.sf.saxon.tree.iter;
using net.sf.saxon.type;
using net.sf.saxon.value;
using Console = System.Console;
using Exception = System.Exception;
using Object = System.Object;
using String = System.String;

namespace com.weldelia.ee.stream.adjunct{
	/// <summary>
	/// Adjunct for a conditional block
	/// </summary>
[Implements(new[]{"com.weldelia.ee.stream.feed.FeedMaker"})]
	public class ConditionalBlockAdjunct : TransmissionAdjunct, FeedMaker
	{
		
		// Index of the consuming child in the block. It stays -1 until findConsumingArg sets it.
		private int consumingArg;

		[LineNumberTable(new byte[]{159, 173, 136})]
		public ConditionalBlockAdjunct()
		{
			this.consumingArg = -1;
		}

		[LineNumberTable(new byte[]{159, 130, 66, 119})]
		[Throws(new[]{"net.sf.saxon.trans.XPathException"})]
		public override com.weldelia.ee.stream.watch.WatchMaker getWatchMaker(bool forGrouping)
		{
			// The flag goes to 0 or 1 and back again, so the base class gets the same value it was
			// passed.
			int grouping = forGrouping ? 1 : 0;
			// getWatchMaker and makeItemFeed both refresh the index from the expression before
			// use, passing the current value in.
			this.consumingArg = StreamingAdjunct.findConsumingArg(this.getExpression(), this.consumingArg);
			return base.getWatchMaker(grouping != 0);
		}

		[LineNumberTable(new byte[]{160, 223, 119})]
		[Throws(new[]{"net.sf.saxon.trans.XPathException"})]
		public override ItemFeed makeItemFeed(WatchManager watchManager, ItemFeed @out, XPathContext context)
		{
			this.consumingArg = StreamingAdjunct.findConsumingArg(this.getExpression(), this.consumingArg);
			// The feed keeps the index it is given here. Later refreshes on the adjunct do not
			// reach a feed that already exists.
			return new ConditionalBlockAdjunct.ConditionalBlockFeed((ConditionalBlock)this.getExpression(), this.consumingArg, @out, context);
		}

		public class ConditionalBlockFeed : ItemFeed
		{
			
			private int consumingArg;
			/// <summary>
			/// True until the block's output is known to contain significant content. It decides
			/// whether on-empty children run and whether buffered events are replayed.
			/// </summary>
			private bool empty;
			/// <summary>
			/// Nesting depth of start and end events. At 0 the next event sits at the top level of
			/// the block's output.
			/// </summary>
			private int level;
			/// <summary>
			/// Set when a document starts at level 0 and cleared at endDocument, so that the
			/// children of that document (level 1) also count as content.
			/// </summary>
			private bool watchForDocumentChildren;
			private bool consumingArgIsOnEmpty;
			/// <summary>
			/// On-non-empty children run in list order against the next outputter when the first
			/// selected parent node arrives while the block is still empty.
			/// </summary>
			[Signature("Ljava/util/List<Lnet/sf/saxon/expr/instruct/OnNonEmptyExpr;>;")]
			private java.util.List nonEmptyPendingList;
			/// <summary>
			/// Events held while the block is empty. They are replayed in their original order to
			/// the next outputter.
			/// </summary>
			[Signature("Ljava/util/List<Lnet/sf/saxon/event/OutputterEvent;>;")]
			private java.util.List tentativeContent;

			[LineNumberTable(new byte[]{24, 117, 103, 127, 1, 103, 98, 141})]
			[Throws(new[]{"net.sf.saxon.trans.XPathException"})]
			public virtual void flushIfNonEmpty()
			{
				// While still empty this returns at once, so the buffer keeps its events. Clearing
				// after the replay means each event is replayed at most once.
				if (this.empty || this.tentativeContent.isEmpty())
				{
					return;
				}
				Outputter output = this.getNextOutputter();
				java.util.Iterator iterator = this.tentativeContent.iterator();
				while (iterator.hasNext())
				{
					OutputterEvent item = (OutputterEvent)iterator.next();
					item.replay(output);
				}

				this.tentativeContent.clear();
			}

			[LineNumberTable(new byte[]{34, 121, 135, 104})]
			[Throws(new[]{"net.sf.saxon.trans.XPathException"})]
			private void action()
			{
				// Example: startElement runs this before incrementing, so a top-level element is
				// seen at level 0 and marks the block non-empty. An attribute of that element is
				// seen at level 1 and does not. After startDocument at level 0 the level is 1 and
				// the flag is set, so the document's child element does count.
				if (this.level == 0 || this.level == 1 && this.watchForDocumentChildren)
				{
					this.empty = false;
				}
				// The flush is called even when empty did not change. In that case it returns
				// without output.
				this.flushIfNonEmpty();
			}

			public virtual bool isEmpty()
			{
				return this.empty;
			}

			[LineNumberTable(96)]
			private bool isSignificant(Item item)
			{
				return SignificantItemDetector.isSignificant(item);
			}

			[LineNumberTable(new byte[]{75, 113, 103, 134, 105})]
			[Throws(new[]{"net.sf.saxon.trans.XPathException"})]
			private void appendBefore(Outputter output, Item item)
			{
				// Before the consuming child, only the first significant item clears empty and
				// flushes the buffer. Once the block is non-empty the check is skipped.
				if (this.empty && this.isSignificant(item))
				{
					this.empty = false;
					this.flushIfNonEmpty();
				}
				output.append(item);
			}

			[LineNumberTable(new byte[]{120, 105, 103, 134, 105})]
			[Throws(new[]{"net.sf.saxon.trans.XPathException"})]
			private void appendAfter(Outputter output, Item item)
			{
				// After the consuming child, every significant item clears empty and calls the
				// flush. The flush does nothing once the buffer has been cleared.
				if (this.isSignificant(item))
				{
					this.empty = false;
					this.flushIfNonEmpty();
				}
				output.append(item);
			}

			[LineNumberTable(new byte[]{14, 236, 55, 103, 199, 107, 203, 103, 117})]
			internal ConditionalBlockFeed(ConditionalBlock block, int consumingArg, ItemFeed @out, XPathContext context) : base(block, @out, context)
			{
				this.empty = true;
				this.level = 0;
				this.nonEmptyPendingList = new java.util.ArrayList();
				this.tentativeContent = new java.util.ArrayList();
				this.consumingArg = consumingArg;
				// Reads the child at consumingArg once. That index must be valid for the block.
				this.consumingArgIsOnEmpty = block.getChildExpression(consumingArg) is OnEmptyExpr;
			}

			[Signature("()Ljava/util/List<Lnet/sf/saxon/event/OutputterEvent;>;")]
			public virtual java.util.List getTentativeContent()
			{
				return this.tentativeContent;
			}

			[LineNumberTable(new byte[]{56, 103, 108, 103, 110, 104, 141, 104, 104, 103, 109, 110, 105, 98, 110, 104, 130, 253, 49, 233, 88})]
			[Throws(new[]{"net.sf.saxon.trans.XPathException"})]
			public override void open(Terminator terminator)
			{
				// The base class is opened first, so the next outputter is available for the
				// children below.
				base.open(terminator);
				ConditionalBlock exp = (ConditionalBlock)this.getExpression();
				Outputter output = this.getNextOutputter();
				// Only the children before consumingArg run here. On-empty children are skipped
				// because emptiness cannot be known before the streamed input has been seen.
				for (int i = 0; i < this.consumingArg; i++)
				{
					Expression child = exp.getChildExpression(i);
					if (child is OnEmptyExpr)
					{
						continue;
					}
					if (child is OnNonEmptyExpr)
					{
						// While empty, on-non-empty output goes into tentativeContent through an
						// event buffer and is replayed only if content appears later. Otherwise it
						// is written straight to the outputter.
						if (this.empty)
						{
							OutputterEventBuffer toutput = new OutputterEventBuffer();
							toutput.setBuffer(this.tentativeContent);
							SequenceIterator output2 = child.iterate(this.getContext());
							ItemFeed.processItems(output2, toutput);
						}
						else
						{
							SequenceIterator output3 = child.iterate(this.getContext());
							ItemFeed.processItems(output3, output);
						}
					}
					else
					{
						// Ordinary children go through appendBefore, so a significant item clears
						// empty and replays the buffered output ahead of itself.
						child.iterate(this.getContext()).forEachOrFail(new ConditionalBlockAdjunct.ConditionalBlockFeed.BeforeConsumer(this, output));
					}
				}
			}

			[LineNumberTable(new byte[]{92, 168, 135, 108, 103, 117, 104, 104, 139, 110, 104, 101, 104, 104, 110, 103, 109, 110, 105, 130, 180, 253, 44, 233, 93, 104})]
			[Throws(new[]{"net.sf.saxon.trans.XPathException"})]
			public override void close()
			{
				// When the consuming child is an OnEmptyExpr, empty is set back to true. Later
				// on-empty children then run, and later on-non-empty children are buffered,
				// whatever the streamed input produced.
				if (this.consumingArgIsOnEmpty)
				{
					this.empty = true;
				}
				ConditionalBlock exp = (ConditionalBlock)this.getExpression();
				Outputter output = this.getNextOutputter();
				// Children after the consuming one are evaluated in block order.
				for (int i = this.consumingArg + 1; i < exp.size(); i++)
				{
					Expression child = exp.getChildExpression(i);
					if (child is OnEmptyExpr)
					{
						if (this.empty)
						{
							ItemFeed.processItems(child.iterate(this.getContext()), output);
						}
					}
					else if (child is OnNonEmptyExpr)
					{
						if (this.empty)
						{
							// When the block is still empty, output from an on-non-empty child in
							// the last position is dropped, because nothing later in close could
							// flush it. Earlier ones are buffered in case a later ordinary child
							// produces content.
							if (i != exp.size() - 1)
							{
								OutputterEventBuffer toutput = new OutputterEventBuffer();
								toutput.setBuffer(this.tentativeContent);
								ItemFeed.processItems(child.iterate(this.getContext()), toutput);
							}
						}
						else
						{
							ItemFeed.processItems(child.iterate(this.getContext()), output);
						}
					}
					else
					{
						child.iterate(this.getContext()).forEachOrFail(new ConditionalBlockAdjunct.ConditionalBlockFeed.AfterConsumer(this, output));
					}
				}
				// The next outputter is closed only after every trailing child has written to it.
				output.close();
			}

			[LineNumberTable(new byte[]{160, 115, 104, 103, 127, 1, 109, 108, 130})]
			[Throws(new[]{"net.sf.saxon.trans.XPathException"})]
			public override Receiver startSelectedParentNode(FleetingParentNode node, Location locationId)
			{
				// The first selected parent node while empty marks the block non-empty and runs
				// the pending on-non-empty children before the node is forwarded.
				if (this.empty)
				{
					this.empty = false;
					java.util.Iterator iterator = this.nonEmptyPendingList.iterator();
					while (iterator.hasNext())
					{
						OnNonEmptyExpr item = (OnNonEmptyExpr)iterator.next();
						SequenceIterator output = item.iterate(this.getContext());
						ItemFeed.processItems(output, this.getNextOutputter());
					}
				}
				// The node goes to getResult rather than to the next outputter.
				// endSelectedParentNode does the same.
				return this.getResult().startSelectedParentNode(node, locationId);
			}

			[LineNumberTable(new byte[]{160, 135, 110})]
			[Throws(new[]{"net.sf.saxon.trans.XPathException"})]
			public override void endSelectedParentNode(Location locationId)
			{
				this.getResult().endSelectedParentNode(locationId);
			}

			[LineNumberTable(new byte[]{160, 140, 104, 135, 110, 110})]
			[Throws(new[]{"net.sf.saxon.trans.XPathException"})]
			public override void startDocument(int properties)
			{
				// Only a document that starts at the top level turns on the watch for its
				// children.
				if (this.level == 0)
				{
					this.watchForDocumentChildren = true;
				}
				this.level++;
				this.getNextOutputter().startDocument(properties);
			}

			[LineNumberTable(new byte[]{160, 149, 110, 103, 109})]
			[Throws(new[]{"net.sf.saxon.trans.XPathException"})]
			public override void endDocument()
			{
				// The flag is cleared at any endDocument, whatever the depth.
				this.level--;
				this.watchForDocumentChildren = false;
				this.getNextOutputter().endDocument();
			}

			[LineNumberTable(new byte[]{160, 156, 102, 110, 114})]
			[Throws(new[]{"net.sf.saxon.trans.XPathException"})]
			public override void startElement(NodeName elemName, net.sf.saxon.type.SchemaType typeCode, Location location, int properties)
			{
				// action runs before the increment, so the element is judged at its parent's
				// depth.
				this.action();
				this.level++;
				this.getNextOutputter().startElement(elemName, typeCode, location, properties);
			}

			[LineNumberTable(new byte[]{160, 163, 102, 110, 118})]
			[Throws(new[]{"net.sf.saxon.trans.XPathException"})]
			public override void startElement(NodeName elemName, net.sf.saxon.type.SchemaType type, AttributeMap attributes, NamespaceMap namespaces, Location location, int properties)
			{
				this.action();
				this.level++;
				this.getNextOutputter().startElement(elemName, type, attributes, namespaces, location, properties);
			}

			[LineNumberTable(new byte[]{160, 170, 102, 112})]
			[Throws(new[]{"net.sf.saxon.trans.XPathException"})]
			public override void @namespace(string prefix, string namespaceUri, int properties)
			{
				this.action();
				this.getNextOutputter().@namespace(prefix, namespaceUri, properties);
			}

			[LineNumberTable(new byte[]{160, 176, 110, 109})]
			[Throws(new[]{"net.sf.saxon.trans.XPathException"})]
			public override void endElement()
			{
				// An end tag only decrements the level and never changes emptiness.
				this.level--;
				this.getNextOutputter().endElement();
			}

			[LineNumberTable(new byte[]{159, 68, 74, 223, 22, 159, 19, 102, 159, 9})]
			[Throws(new[]{"net.sf.saxon.trans.XPathException"})]
			public override void characters(java.lang.CharSequence chars, Location location, int properties)
			{
				// A text node of exactly one space, with option 1048576 in its properties, is
				// buffered while empty and does not mark the block non-empty. Any other text calls
				// action first.
				if (ReceiverOption.contains(properties, 1048576) && this.isEmpty() && chars.toString().Equals(" "))
				{
					this.tentativeContent.add(new OutputterEvent.Text(chars, location, properties));
				}
				else
				{
					this.action();
					this.getNextOutputter().characters(chars, location, properties);
				}
			}

			[LineNumberTable(new byte[]{159, 65, 106, 102, 127, 7})]
			[Throws(new[]{"net.sf.saxon.trans.XPathException"})]
			public override void comment(java.lang.CharSequence content, Location location, int properties)
			{
				this.action();
				this.getNextOutputter().comment(content, location, properties);
			}

			[LineNumberTable(new byte[]{159, 64, 170, 102, 127, 11})]
			[Throws(new[]{"net.sf.saxon.trans.XPathException"})]
			public override void attribute(NodeName attName, SimpleType typeCode, java.lang.CharSequence value, Location location, int properties)
			{
				this.action();
				this.getNextOutputter().attribute(attName, typeCode, value, location, properties);
			}

			[LineNumberTable(new byte[]{160, 206, 117, 104, 154, 174, 102, 142})]
			[Throws(new[]{"net.sf.saxon.trans.XPathException"})]
			public override void append(Item item)
			{
				// A zero-length string never changes emptiness. It is buffered while empty, with
				// Loc.NONE and properties 0, and passed straight on otherwise.
				if (item is StringValue && ((StringValue)item).isZeroLength())
				{
					if (this.isEmpty())
					{
						this.tentativeContent.add(new OutputterEvent.Append(item, Loc.NONE, 0));
					}
					else
					{
						this.getNextOutputter().append(item);
					}
				}
				else
				{
					this.action();
					this.getNextOutputter().append(item);
				}
			}

			/// <summary>
			/// Adapts forEachOrFail callbacks to appendBefore, with the outputter fixed at
			/// construction. AfterConsumer does the same for appendAfter.
			/// </summary>
			internal sealed class BeforeConsumer : ItemConsumer
			{
				private readonly ConditionalBlockAdjunct.ConditionalBlockFeed feed;
				private readonly Outputter output;

				internal BeforeConsumer(ConditionalBlockAdjunct.ConditionalBlockFeed feed, Outputter output)
				{
					this.feed = feed;
					this.output = output;
				}

				public void accept(Item item)
				{
					this.feed.appendBefore(this.output, item);
				}
			}
			internal sealed class AfterConsumer : ItemConsumer
			{
				private readonly ConditionalBlockAdjunct.ConditionalBlockFeed feed;
				private readonly Outputter output;

				internal AfterConsumer(ConditionalBlockAdjunct.ConditionalBlockFeed feed, Outputter output)
				{
					this.feed = feed;
					this.output = output;
				}

				public void accept(Item item)
				{
					this.feed.appendAfter(this.output, item);
				}
			}
		}
	}
}
