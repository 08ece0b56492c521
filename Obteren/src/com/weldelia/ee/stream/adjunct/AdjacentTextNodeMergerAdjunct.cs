/*
 * Merges adjacent text into single text nodes while streaming. A watch maker is offered only when
 * the base expression yields a streaming pattern, and it routes matched nodes through a
 * SimpleContentFeed. The merger feed buffers non-empty text from both text-node items and
 * characters events. It emits that text as one orphan text node when any other item or markup
 * event arrives, or on close.
 */
using com.weldelia.ee.stream.feed;
using com.weldelia.ee.stream.watch;
using java.lang;
using net.sf.saxon.expr;
using net.sf.saxon.om;
using net.sf.saxon.pattern;
using net.sf.saxon.s9api;
using net.sf.saxon.tree.util;
using net.sf.saxon.type;

namespace com.weldelia.ee.stream.adjunct
{
	public class AdjacentTextNodeMergerAdjunct : TransmissionAdjunct, FeedMaker
	{
		public override WatchMaker getWatchMaker(bool forGrouping)
		{
			AdjacentTextNodeMerger adjacentTextNodeMerger = (AdjacentTextNodeMerger)getExpression();
			// Only the sweep value akfi gets a watch maker. Any other sweep, or a base expression
			// with no streaming pattern, returns null.
			if (Streamability.getSweep(adjacentTextNodeMerger) == Sweep.akfi)
			{
				Expression baseExpression = adjacentTextNodeMerger.getBaseExpression();
				Pattern pattern = StreamingPatternMaker.makeStreamingPattern(baseExpression, getConfiguration(), null);
				if (pattern != null)
				{
					return new AdjacentTextNodeMergerAdjunct.TextWatchMaker(this, pattern);
				}
				return null;
			}
			return null;
		}

		public override ItemFeed makeItemFeed(WatchManager watchManager, ItemFeed @out, XPathContext context)
		{
			return new AdjacentTextNodeMergerAdjunct.AdjacentTextNodeMergerFeed(getExpression(), @out, context);
		}

		internal class TextWatchMaker : java.lang.Object, WatchMaker
		{
			internal Pattern pattern;

			internal AdjacentTextNodeMergerAdjunct outer;

			internal TextWatchMaker(AdjacentTextNodeMergerAdjunct adjunct, Pattern pattern)
			{
				outer = adjunct;
				this.pattern = pattern;
			}

			public virtual Trigger makeWatch(WatchManager watchManager, ItemFeed output, XPathContext context)
			{
				com.weldelia.ee.stream.feed.SimpleContentFeed simpleContentFeed = new com.weldelia.ee.stream.feed.SimpleContentFeed(output);
				// The trigger fires on nodes matching the base expression's pattern and passes
				// them through SimpleContentFeed to the given output, using the watch manager's
				// pipeline configuration.
				Trigger trigger = new Trigger(pattern, simpleContentFeed, context);
				trigger.setPipelineConfiguration(watchManager.getPipelineConfiguration());
				return trigger;
			}
		}

		internal class AdjacentTextNodeMergerFeed : ItemFeed
		{
			private FastStringBuffer buffer;

			/// <summary>
			/// Set only once non-empty text has been buffered, so empty strings never produce an
			/// empty text node.
			/// </summary>
			private bool prevText;

			internal AdjacentTextNodeMergerFeed(Expression expression, ItemFeed result, XPathContext context) : base(expression, result, context)
			{
				buffer = new FastStringBuffer(100);
				prevText = false;
			}

			private void flush()
			{
				if (prevText)
				{
					Orphan orphan = new Orphan(getPipelineConfiguration().getConfiguration());
					// Kind 3 makes the orphan a text node holding the whole buffer; for example,
					// "a" then "b" gives one node "ab".
					orphan.setNodeKind(3);
					orphan.setStringValue(((CharSequence)buffer.toString()));
					getNextOutputter().append(orphan);
					buffer.setLength(0);
				}
				prevText = false;
			}

			public override void append(Item item)
			{
				// Text-node items are buffered, not passed on. An empty one is dropped without
				// ending the run, so "a", "", "b" still yields one node "ab".
				if (AdjacentTextNodeMerger.isTextNode(item))
				{
					CharSequence stringValueCS = item.getStringValueCS();
					if (stringValueCS.length() > 0)
					{
						buffer.cat(stringValueCS);
						prevText = true;
					}
					return;
				}
				// Any other item ends the run, and the pending text goes out first to keep
				// document order.
				flush();
				getNextOutputter().append(item);
			}

			public override void characters(CharSequence chars, Location location, int properties)
			{
				if (chars.length() > 0)
				{
					buffer.cat(chars);
					prevText = true;
				}
			}

			public override void startElement(NodeName elemName, SchemaType type, Location location, int properties)
			{
				// Markup events emit any pending text first, so it stays ahead of the markup and
				// is not joined with text that follows it.
				flush();
				base.startElement(elemName, type, location, properties);
			}

			public override void startElement(NodeName elemName, SchemaType type, AttributeMap attributes, NamespaceMap namespaces, Location location, int properties)
			{
				flush();
				base.startElement(elemName, type, attributes, namespaces, location, properties);
			}

			public override void endElement()
			{
				flush();
				base.endElement();
			}

			public override void processingInstruction(string name, CharSequence data, Location location, int properties)
			{
				flush();
				base.processingInstruction(name, data, location, properties);
			}

			public override void comment(CharSequence chars, Location location, int properties)
			{
				flush();
				base.comment(chars, location, properties);
			}

			/// <summary>
			/// Trailing text is emitted before the next outputter closes; without this, text at the
			/// end of the stream would be lost.
			/// </summary>
			public override void close()
			{
				flush();
				getNextOutputter().close();
			}
		}
	}
}
