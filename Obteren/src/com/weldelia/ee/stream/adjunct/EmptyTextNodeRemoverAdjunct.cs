/*
 * Streams the removal of zero-length text nodes. makeItemFeed installs a FilteringFeed whose
 * NonEmptyTextFilter calls isRetained to drop text nodes with an empty string value and keep every
 * other item. When the expression's sweep is average free-range, getWatchMaker instead turns the
 * base expression into a streaming pattern. The watch maker it returns builds a Trigger that sends
 * matching nodes into a SimpleContentFeed. If no pattern can be made, or the sweep is different,
 * getWatchMaker returns null.
 */
using System.Runtime.CompilerServices;
using IKVM.Attributes;
using IKVM.Runtime;

namespace com.weldelia.ee.stream.adjunct
{
	[Implements(new string[] { "com.weldelia.ee.stream.feed.FeedMaker" })]
	public class EmptyTextNodeRemoverAdjunct : StreamingAdjunct, com.weldelia.ee.stream.feed.FeedMaker
	{
		[SpecialName]
		private sealed class NonEmptyTextFilter : com.weldelia.ee.stream.feed.FilteringFeed.Filter
		{
			internal NonEmptyTextFilter()
			{
			}

			/// <summary>
			/// The second argument is passed along but isRetained does not use it.
			/// </summary>
			public int matches(net.sf.saxon.om.Item nd, int d)
			{
				return EmptyTextNodeRemoverAdjunct.isRetained(nd, d);
			}
		}

		[SpecialName]
		[EnclosingMethod(null, "getWatchMaker", "(Z)Lcom.weldelia.ee.stream.watch.WatchMaker;")]
		internal class PatternWatchMaker : com.weldelia.ee.stream.watch.WatchMaker
		{
			/// <summary>
			/// The pattern supplied by getWatchMaker; each Trigger this watch maker creates uses
			/// it.
			/// </summary>
			[Modifiers(Modifiers.Final | Modifiers.Synthetic)]
			internal net.sf.saxon.pattern.Pattern pattern;

			[Modifiers(Modifiers.Final | Modifiers.Synthetic)]
			internal EmptyTextNodeRemoverAdjunct adjunct;

			[LineNumberTable(33)]
			[MethodImpl(MethodImplOptions.NoInlining)]
			internal PatternWatchMaker(com.weldelia.ee.stream.adjunct.EmptyTextNodeRemoverAdjunct adjunct, net.sf.saxon.pattern.Pattern pat)
			{
				this.adjunct = adjunct;
				pattern = pat;
			}

			[LineNumberTable(new byte[]
			{
				159, 177, 103, 110, 108
			})]
			[MethodImpl(MethodImplOptions.NoInlining)]
			public virtual com.weldelia.ee.stream.watch.Trigger makeWatch(com.weldelia.ee.stream.watch.WatchManager watchManager, com.weldelia.ee.stream.feed.ItemFeed @out, net.sf.saxon.expr.XPathContext context)
			{
				// Each call builds a new content feed and trigger around the given output, so
				// separate watches share no state.
				com.weldelia.ee.stream.feed.SimpleContentFeed contentFeed = new com.weldelia.ee.stream.feed.SimpleContentFeed(@out);
				com.weldelia.ee.stream.watch.Trigger trigger = new com.weldelia.ee.stream.watch.Trigger(pattern, contentFeed, context);
				// The trigger takes its pipeline configuration from the watch manager so that it
				// works in the same pipeline as the other watches.
				trigger.setPipelineConfiguration(watchManager.getPipelineConfiguration());
				return trigger;
			}
		}

		[LineNumberTable(51)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		[Throws(new string[] { "net.sf.saxon.trans.XPathException" })]
		[Modifiers(Modifiers.Private | Modifiers.Static | Modifiers.Synthetic)]
		private static int isRetained(net.sf.saxon.om.Item nd, int d)
		{
			// Returns 0 to drop and 1 to keep. For example, a text node with value "" gives 0, a
			// text node " " gives 1, and an empty element gives 1 because only text nodes are
			// tested.
			return net.sf.saxon.expr.AdjacentTextNodeMerger.isTextNode(nd) && nd.getStringValueCS().length() == 0 ? 0 : 1;
		}

		[LineNumberTable(25)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public EmptyTextNodeRemoverAdjunct() : base()
		{
		}

		[LineNumberTable(new byte[]
		{
			159, 170, 108, 109, 103, 110, 99, 234, 73, 130
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override com.weldelia.ee.stream.watch.WatchMaker getWatchMaker(bool forGrouping)
		{
			net.sf.saxon.expr.EmptyTextNodeRemover exp = (net.sf.saxon.expr.EmptyTextNodeRemover)getExpression();
			// Only this sweep is handled with a pattern; any other sweep gets null.
			if (Streamability.getSweep(exp) == Sweep.AVERAGE_FREE_RANGE)
			{
				net.sf.saxon.expr.Expression baseExpr = exp.getBaseExpression();
				net.sf.saxon.pattern.Pattern pattern = StreamingPatternMaker.makeStreamingPattern(baseExpr, getConfiguration(), null);
				// A null pattern means the base expression cannot be expressed as a streaming
				// pattern, and null is returned instead of a watch maker.
				return pattern != null ? (com.weldelia.ee.stream.watch.WatchMaker)new EmptyTextNodeRemoverAdjunct.PatternWatchMaker(this, pattern) : null;
			}
			return null;
		}

		[LineNumberTable(49)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		[Throws(new string[] { "net.sf.saxon.trans.XPathException" })]
		virtual public com.weldelia.ee.stream.feed.ItemFeed makeItemFeed(com.weldelia.ee.stream.watch.WatchManager watchManager, com.weldelia.ee.stream.feed.ItemFeed @out, net.sf.saxon.expr.XPathContext context)
		{
			// The filter holds no state, so a new instance per feed behaves the same as a shared
			// one.
			return (com.weldelia.ee.stream.feed.ItemFeed)new com.weldelia.ee.stream.feed.FilteringFeed(@out, context, new EmptyTextNodeRemoverAdjunct.NonEmptyTextFilter());
		}
	}
}
