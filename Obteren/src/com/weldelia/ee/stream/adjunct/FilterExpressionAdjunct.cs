/*
 * Lets a filter expression be evaluated while streaming. computeStreamability accepts it only when
 * the predicate is motionless with respect to items of the population. toStreamingPattern turns
 * it, where possible, into a pattern with a predicate. At run time each item is tested by a
 * PredicateFilter, which makes that item the context item. When the predicate's dependency flags
 * call for buffering, getFeedMaker returns a BufferingFeedMaker, which builds a
 * BufferingFilterExpressionFeed instead of the base class's feed. setExpression must run before
 * getFeedMaker, because it computes the flag that this choice reads.
 */
using com.weldelia.ee.stream;
using com.weldelia.ee.stream.feed;
using com.weldelia.ee.stream.watch;
using com.weldelia.ee.trans;
using IKVM.Attributes;
using java.util;
using net.sf.saxon;
using net.sf.saxon.expr;
using net.sf.saxon.expr.parser;
using net.sf.saxon.om;
using net.sf.saxon.pattern;
using net.sf.saxon.trans;
using net.sf.saxon.tree.iter;
using net.sf.saxon.type;

namespace com.weldelia.ee.stream.adjunct
{

	public class FilterExpressionAdjunct : FilteringAdjunct
	{
		/// <summary>
		/// Derived in setExpression from the predicate's dependencies; it stays false until then,
		/// so getFeedMaker takes the base path.
		/// </summary>
		internal bool isBuffering;

		[LineNumberTable(28)]
		public FilterExpressionAdjunct() : base()
		{
		}

		/// <summary>
		/// Reached only through BufferingFeedMaker, that is, when isBuffering is true.
		/// </summary>
		[LineNumberTable(124)]
		[Throws(new string[] { "net.sf.saxon.trans.XPathException" })]
		private ItemFeed makeBufferingFeed(WatchManager manager, ItemFeed @out, XPathContext context)
		{
			return new BufferingFilterExpressionFeed(getExpression(), @out, context);
		}

		[LineNumberTable(new byte[] { 159, 181, 103, 98, 159, 2 })]
		public override void setExpression(Expression expression) 
		{
			base.setExpression(expression);
			// The cast requires a FilterExpression. Buffering is chosen when the bit with value 8
			// is set in the predicate's dependency mask: a mask of 12 has it, a mask of 4 does
			// not.
			isBuffering = ((((FilterExpression) getExpression()).getActionExpression().getDependencies() & 8) != 0);
		}

		[Signature("(Lcom/weldelia/ee/trans/ContextItemStaticInfoEE;Ljava/util/List<Ljava/lang/String;>;)Lcom/weldelia/ee/stream/PostureAndSweep;")]
		[LineNumberTable(new byte[] { 159, 189, 108, 103, 135, 105, 102, 115, 107, 110, 130, 99, 159, 43 })]
		public override PostureAndSweep computeStreamability(ContextItemStaticInfoEE contextInfo, List reasons)
		{
			FilterExpression fe = (FilterExpression) getExpression();
			Expression population = fe.getSelectExpression();
			Expression predicate = fe.getActionExpression();
			PostureAndSweep pasIn = Streamability.getStreamability(population, contextInfo, reasons);
			// The predicate is analysed with the population's item type and posture as its
			// context, not the outer context, since it runs once per selected item.
			ContextItemStaticInfoEE info2 = new ContextItemStaticInfoEE(population.getItemType(), false, pasIn.getPosture());
			PostureAndSweep pasFilter = Streamability.getStreamability(predicate, info2, reasons);
			// Only a motionless predicate is allowed; the filter then streams exactly like its
			// population, so pasIn is returned unchanged.
			if (pasFilter.getSweep() == Sweep.MOTIONLESS) {
				return pasIn;
			} else {
				if (reasons != null) {
					reasons.add("Predicate [" + predicate.toShortString() + "] at line " + predicate.getLocation().getLineNumber() + " is not motionless");
				}
				return PostureAndSweep.badExpression;
			}
		}

        [LineNumberTable(new byte[] {26, 108, 103, 103, 103, 110, 110, 162, 233, 72, 100, 162, 105, 98, 104, 130})]
        public override Pattern toStreamingPattern(Configuration config)
        {
            FilterExpression fe = (FilterExpression) getExpression();
            TypeHierarchy th = config.getTypeHierarchy();
            Expression population = fe.getSelectExpression();
            Expression predicate = fe.getFilter();
            // Analysed with an absent context item and no reason list, because a failure here only
            // means no pattern is produced.
            PostureAndSweep pas = Streamability.getStreamability(predicate, ContextItemStaticInfoEE.defaultContextInfoAbsent, null);
            if (pas.getSweep() != Sweep.MOTIONLESS) {
                return null; // no need to give a reason
            }
            Pattern populationPattern = Streamability.toStreamingPattern(population, config);
            if (populationPattern == null) {
                return null;
            }
	        // we can't do positional filters right now because filter is not executed skipping some nodes.
	        if (fe.isPositional(th)) {
		        return null;
	        }
	        // An expression that refers to local variables is rejected as well; as with the other
	        // null returns, the caller then gets no streaming pattern.
	        if (ExpressionTool.containsLocalVariableReference(fe)) {
		        return null;
	        }
            return new BasePatternWithPredicate(populationPattern, predicate);
        }

		/// <summary>
		/// Builds a fresh PredicateFilter on each call, each owning its own minor context.
		/// </summary>
		[LineNumberTable(116)]
		public override FilteringFeed.Filter makeFilter(XPathContext context, ItemFeed @out)
		{
			return new PredicateFilter(((FilterExpression) getExpression()).getActionExpression(), context);
		}

		[LineNumberTable(new byte[] { 70, 172, 104, 140 })]
		[Throws(new string[] { "net.sf.saxon.trans.XPathException" })]
		public override FeedMaker getFeedMaker(int arg)
		{
            if (isBuffering) 
			{
				return new BufferingFeedMaker(this);
			}
			return base.getFeedMaker(arg);
		}

		internal class PredicateFilter : FilteringFeed.Filter
		{
			private Expression predicate;
			private XPathContext context;
			private ManualIterator iter;

			[LineNumberTable(new byte[] { 86, 104, 103, 108, 107, 147 })]
			public PredicateFilter(Expression predicate, XPathContext context)
			{
				this.predicate = predicate;
				// A minor context is taken so that installing the manual iterator does not alter
				// the caller's context.
				this.context = context.newMinorContext();
				iter = new ManualIterator();
				this.context.setCurrentIterator(iter);
			}

			[Throws(new string[] { "net.sf.saxon.trans.XPathException" })]
			[LineNumberTable(new byte[] { 95, 108, 108, 114, 111 })]
			public virtual int matches(Item item, int position)
			{
				// The one manual iterator is reused: each call moves it to the tested item and its
				// position before the predicate is evaluated, so the predicate sees them as
				// context item and position.
				iter.setContextItem(item);
				iter.setPosition(position);
				SequenceIterator values = predicate.iterate(context);
				// Because the position is passed along, a numeric predicate value matches only
				// when it equals the position, e.g. [2] matches only at position 2; other values
				// are tested for their effective boolean value. The result is 1 for a match and 0
				// otherwise.
				int match = FilterIterator.testPredicateValue(values, position, predicate) ? 1 : 0;
				if (match == 0)
				{
					return 0;
				}
				return 1;
			}

        }

		/// <summary>
		/// Defers to makeBufferingFeed, so buffering filters get their own feed type while sharing
		/// the adjunct's expression.
		/// </summary>
		private sealed class BufferingFeedMaker : FeedMaker
		{
			private readonly FilterExpressionAdjunct adjunct;

			internal BufferingFeedMaker(FilterExpressionAdjunct adjunct)
			{
				this.adjunct = adjunct;
			}

			public ItemFeed makeItemFeed(WatchManager manager, ItemFeed @out, XPathContext context)
			{
				return adjunct.makeBufferingFeed(manager, @out, context);
			}
		}
	}
}
