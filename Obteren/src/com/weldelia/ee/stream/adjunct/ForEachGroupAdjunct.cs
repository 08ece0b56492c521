/*
 * Decides whether an xsl:for-each-group instruction can be evaluated while streaming, and builds
 * the runtime objects that evaluate it. computeStreamability checks the population, the grouping
 * key, any sorting and the action in turn, and returns roaming and free-ranging, with a reason, at
 * the first check that fails. When the select expression is grounded, makeItemFeed returns a
 * buffering feed: for group-by it gathers the whole population and groups it on close, and for the
 * other algorithms it cuts groups wherever a tester from makeBoundaryTester reports a boundary.
 * Otherwise getWatchMaker picks a group-by or partition watch maker. Its makeWatch wraps a
 * parallel or partition action in a Trigger on the population pattern, or in a transmission flow
 * when no pattern was made.
 */
using com.weldelia.ee.trans;
using com.weldelia.ee.stream.feed;
using com.weldelia.ee.stream.watch;
using net.sf.saxon;
using net.sf.saxon.expr;
using net.sf.saxon.expr.instruct;
using net.sf.saxon.expr.sort;
using net.sf.saxon.om;
using net.sf.saxon.pattern;
using net.sf.saxon.trans;
using net.sf.saxon.tree.iter;
using net.sf.saxon.value;
using System;
using System.Collections.Generic;
using java.util;

namespace com.weldelia.ee.stream.adjunct
{
    /// <summary>
    /// Adjunct class for xsl:for-each-group instructions. Handles the select expression of this instruction.
    /// <para/>
    /// This adjunct is used in two modes, acting as a wrapper when the action is the principal expression, and
    /// acting as a filter when the group-population is the principal expression. Checking for which mode is
    /// done by the container.
    /// </summary>
    public class ForEachGroupAdjunct : ForEachAdjunct
    {
        /// <summary>
        /// Compute the streamability of the instruction
        /// </summary>
        /// <param name="contextInfo">A description of the context item</param>
        /// <param name="reasons">If not-null, then if the construct is not streamable, the list is populated by information explaining why not</param>
        /// <returns>An object containing the results of the analysis</returns>
        public override PostureAndSweep computeStreamability(ContextItemStaticInfoEE contextInfo, List reasons)
        {
            ForEachGroup forEachGroup = (ForEachGroup)getExpression();
            Expression population = forEachGroup.getSelectExpression();
            Expression action = forEachGroup.getActionExpression();
            Expression groupingKey = forEachGroup.getGroupingKey();
            // The algorithm is cast to int so it can be compared with the ForEachGroup constants
            // below.
            int algorithm = (int)forEachGroup.getAlgorithm();

            // The population is analysed first. A grounded population delivers no streamed nodes,
            // so the plain for-each analysis of the base class applies unchanged.
            PostureAndSweep ps = Streamability.getStreamability(population, contextInfo, reasons);
            if (ps.getPosture() == Posture.GROUNDED)
            {
                return base.computeStreamability(contextInfo, reasons);
            }

            // info2 describes the context item seen by the grouping key and the action: the
            // population's item type, carrying the population's posture.
            ContextItemStaticInfoEE info2 = new ContextItemStaticInfoEE(population.getItemType(), false, ps.getPosture());

            if (algorithm == ForEachGroup.GROUP_BY)
            {
                // Group-by is accepted only inside xsl:fork, and even there only with a motionless
                // key. Outside a fork it is rejected without looking at the key.
                if (forEachGroup.isInFork())
                {
                    // Null is passed for reasons, so the key's own explanations are not collected;
                    // only the single summary message below is added.
                    if (Streamability.getStreamability(groupingKey, info2, null).getSweep() != Sweep.MOTIONLESS)
                    {
                        if (reasons != null)
                        {
                            reasons.add("The xsl:for-each-group/@group-by expression is not motionless");
                        }
                        return PostureAndSweep.ROAMING_AND_FREE_RANGING;
                    }
                }
                else
                {
                    if (reasons != null)
                    {
                        reasons.add("The xsl:for-each-group instruction has an @group-by attribute and is not within xsl:fork");
                    }
                    return PostureAndSweep.ROAMING_AND_FREE_RANGING;
                }
            }


            // Group-adjacent keys must be motionless whether or not the instruction is inside a
            // fork.
            if (algorithm == ForEachGroup.GROUP_ADJACENT && Streamability.getStreamability(groupingKey, info2, null).getSweep() != Sweep.MOTIONLESS)
            {
                if (reasons != null)
                {
                    reasons.add("The xsl:for-each-group/@group-adjacent expression is not motionless");
                }
                return PostureAndSweep.ROAMING_AND_FREE_RANGING;
            }

            if (algorithm == ForEachGroup.GROUP_ENDING || algorithm == ForEachGroup.GROUP_STARTING)
            {
                // For starting-with and ending-with, the grouping key is held as a Pattern, and
                // this cast relies on that.
                Pattern pat = (Pattern)groupingKey;
                if (!pat.isMotionless())
                {
                    if (reasons != null)
                    {
                        String att = algorithm == ForEachGroup.GROUP_STARTING ? "starting-with" : "ending-with";
                        reasons.add("The xsl:for-each-group/@group-" + att + " pattern is not motionless");
                    }
                    return PostureAndSweep.ROAMING_AND_FREE_RANGING;
                }
            }

            // Sorting is rejected whether it comes from sort key definitions on the instruction or
            // from a population wrapped in a SortExpression.
            if (forEachGroup.getSortKeyDefinitions() != null || population is SortExpression)
            {
                if (reasons != null)
                {
                    reasons.add("Groups cannot be sorted when streaming");
                }
                return PostureAndSweep.ROAMING_AND_FREE_RANGING;
            }

            // check the action is streamable
            Streamability.getStreamability(action, info2, reasons);

            // The result of the action check above is not tested directly. Instead a crawling
            // population, which can select overlapping nodes, is rejected only when paired with a
            // consuming action.
            Posture posture = Streamability.getPosture(population);
            Sweep sweep = Streamability.getSweep(action);
            if (posture == Posture.CRAWLING && sweep == Sweep.CONSUMING)
            {
                if (reasons != null)
                {
                    reasons.add("The xsl:for-each-group/@select expression has crawling posture (that is, it can select overlapping nodes)");
                }
                return PostureAndSweep.ROAMING_AND_FREE_RANGING;
            } 
            else
            {
                // In every other case the result takes the action's posture, together with the
                // wider of the population's and the action's sweeps.
                Sweep s = Sweep.wider(Streamability.getSweep(population), Streamability.getSweep(action));
                return new PostureAndSweep(Streamability.getPosture(action), s);
            }
        }

        /// <summary>
        /// Make a WatchMaker. The WatchMaker is a piece of code required to register a watch on an instruction 
        /// pipeline; this class must therefore be compatible with the STaX-like approach to pipelines.
        ///</summary>
        /// <param name="forGrouping">Indicates whether this is an ancestor within a sequence construction 
        /// pipeline (xsl:for-each-group or xsl:merge). Used to relax the constraint that all descendants must be
        /// sweep-motionless if the expression being watched was free-ranging (below ground posture).</param>
        /// <returns>the WatchMaker to be used for registering a watch on this pipeline.</returns>
        public override WatchMaker getWatchMaker(bool forGrouping)
        {
            Configuration config = getConfiguration();
            Expression pop = ((ForEachGroup)getExpression()).getSelectExpression();
            // A grounded population needs no watch, so null is returned; makeItemFeed handles that
            // case with buffering feeds instead.
            if (Streamability.getPosture(pop) == Posture.GROUNDED)
            {
                return null;
            }

            // If no streaming pattern is produced, makeWatch falls back to the population's
            // adjunct and builds a transmission flow from it.
            Pattern populationPattern = StreamingPatternMaker.makeStreamingPattern(pop, config, null);
            StreamingAdjunct populationAdjunct = StreamingAdjunct.makeStreamingAdjunct(config, pop);
            // The action inversion may be null; it is passed through as is, and the actions only
            // receive it when it is non-null.
            Inversion inversion = getActionInversion(true);
            int algorithm = (int)((ForEachGroup)getExpression()).getAlgorithm();

            // Group-by gets a watch maker that builds a parallel action; every other algorithm
            // gets one that builds a partition action.
            if (algorithm == ForEachGroup.GROUP_BY)
            {
                return new GroupByWatchMaker(this, inversion, populationPattern, populationAdjunct, pop);

            }
            else
            {
                return new PartitionWatchMaker(this, inversion, populationPattern, populationAdjunct, pop);
            }


        }

        /// <summary>
        /// Method that generates an ItemConsumer to implement the instruction invocation
        /// </summary>
        /// <param name="watchManager">the Watchmaker</param>
        /// <param name="out">the ItemConsumer used for any new output</param>
        /// <param name="context">The XPath dynamic context for evaluating the instruction</param>
        /// <returns>an ItemConsumer which will consume the instruction's result</returns>
        public override ItemFeed makeItemFeed(WatchManager watchManager, ItemFeed @out, XPathContext context)
        {

            ForEachGroup forEachGroup = (ForEachGroup)getExpression();
            if (Streamability.getPosture(forEachGroup.getSelectExpression()) == Posture.GROUNDED)
            {
                // In the grounded case group-by cannot decide groups until all items are seen, so
                // its feed buffers the entire population.
                if (forEachGroup.getAlgorithm() == ForEachGroup.GROUP_BY)
                {
                    return new GroupedGroundedDistributedFeed(forEachGroup, @out, context);
                }
                else
                {
                    // The partition algorithms get a minor context with a ManualIterator.
                    // GroupedGroundedFeed.append moves that iterator to each item so the boundary
                    // tester can evaluate against it.
                    XPathContext c2 = context.newMinorContext();
                    ManualIterator iter = new ManualIterator();
                    c2.setCurrentIterator(iter);
                    return new GroupedGroundedFeed(forEachGroup, @out, c2);
                }
            }

            // In the streamed case a partition action is returned directly, fed by the given watch
            // manager.
            Inversion inversion = getActionInversion(true);
            ForEachGroupPartitionAction fegpa = new ForEachGroupPartitionAction(watchManager, forEachGroup, @out, context);
            if (inversion != null)
            {
                fegpa.setInversion(inversion);
            }
            return fegpa;
        }

        /// <summary>
        /// Holds the values captured by getWatchMaker, so that each makeWatch call can build a
        /// fresh parallel action from them.
        /// </summary>
        internal class GroupByWatchMaker : WatchMaker
        {
            internal Inversion inversion;
            internal Pattern populationPattern;
            internal StreamingAdjunct populationAdjunct;
            internal Expression pop;
            internal ForEachGroupAdjunct adjunct;

            internal GroupByWatchMaker(ForEachGroupAdjunct adjunct, Inversion inversion, Pattern populationPattern, StreamingAdjunct populationAdjunct, Expression pop)
            {
                this.adjunct = adjunct;
                this.inversion = inversion;
                this.populationPattern = populationPattern;
                this.populationAdjunct = populationAdjunct;
                this.pop = pop;
            }

            public virtual Trigger makeWatch(WatchManager manager, ItemFeed @out, XPathContext context)
            {
                ForEachGroupParallelAction fegpa =
                        new ForEachGroupParallelAction(manager, (ForEachGroup)adjunct.getExpression(), @out, context);
                if (inversion != null)
                {
                    fegpa.setInversion(inversion);
                }
                if (populationPattern != null)
                {
                    return new Trigger(populationPattern, fegpa, context);
                }
                else
                {
                    // This cast assumes the population's adjunct is a TransmissionAdjunct whenever
                    // no population pattern could be made.
                    return ((TransmissionAdjunct)populationAdjunct).makeTransmissionFlow(manager, pop, fegpa, context);
                }
            }
        }

        /// <summary>
        /// Has the same shape as GroupByWatchMaker, but builds a ForEachGroupPartitionAction for
        /// the adjacent, starting-with and ending-with algorithms.
        /// </summary>
        internal class PartitionWatchMaker : WatchMaker
        {
            internal Inversion inversion;
            internal Pattern populationPattern;
            internal StreamingAdjunct populationAdjunct;
            internal Expression pop;
            internal ForEachGroupAdjunct adjunct;

            internal PartitionWatchMaker(ForEachGroupAdjunct adjunct, Inversion inversion, Pattern populationPattern, StreamingAdjunct populationAdjunct, Expression pop)
            {
                this.adjunct = adjunct;
                this.inversion = inversion;
                this.populationPattern = populationPattern;
                this.populationAdjunct = populationAdjunct;
                this.pop = pop;
            }

            public virtual Trigger makeWatch(WatchManager manager, ItemFeed @out, XPathContext context)
            {
                ForEachGroupPartitionAction fegpa =
                     new ForEachGroupPartitionAction(manager, (ForEachGroup)adjunct.getExpression(), @out, context);
                if (inversion != null)
                {
                    fegpa.setInversion(inversion);
                }
                if (populationPattern != null)
                {
                    return new Trigger(populationPattern, fegpa, context);
                }
                else
                {
                    return ((TransmissionAdjunct)populationAdjunct).makeTransmissionFlow(manager, pop, fegpa, context);
                }

            }

        }

        /// <summary>
        /// Collects every appended item and does all the grouping in close, once the full
        /// population is known.
        /// </summary>
        internal class GroupedGroundedDistributedFeed : ItemFeed
        {
            private List population = new ArrayList();

            public GroupedGroundedDistributedFeed(ForEachGroup feg, ItemFeed @out, XPathContext context) : base(feg, @out, context)
            {
            }
            public override void append(Item item)
            {
                population.add(item);
            }

            public override void close()
            {
                ForEachGroup feg = (ForEachGroup)getExpression();
                // The buffered items are wrapped as a Literal so the instruction's own group
                // iterator can run over them.
                Literal popLit = Literal.makeLiteral(SequenceExtent.makeSequenceExtent(population), feg);
                GroupIterator groups = feg.getGroupIterator(popLit, getContext());
                XPathContextMajor c2 = getContext().newContext();
                FocusIterator iter = c2.trackFocus(groups);
                // Setting the group iterator on c2 lets the action see each group that the focus
                // iterator steps through as the current group.
                c2.setCurrentGroupIterator(groups);
                // The current template rule is cleared, since it is absent inside
                // xsl:for-each-group.
                c2.setCurrentTemplateRule(null);
                while (iter.next() != null)
                {
                    feg.getActionExpression().process(getNextOutputter(), c2);
                }
                // The base close runs only after every group has been processed.
                base.close();
            }
        }

        /// <summary>
        /// Keeps the items of the open group, a counter used as the group's position, and, for
        /// group-adjacent only, the key of the open group.
        /// </summary>
        internal class GroupedGroundedFeed : ItemFeed
        {
            private List currentGroup = new ArrayList();
            private int groupCounter = 0;
            private GroupBoundaryTester boundaryTester;
            private AtomicSequence currentGroupingKey;

            public GroupedGroundedFeed(ForEachGroup feg, ItemFeed @out, XPathContext context) : base(feg, @out, context)
            {
                // The tester is built with the minor context whose ManualIterator append updates,
                // so it evaluates against each newly appended item.
                boundaryTester = ForEachGroupAdjunct.makeBoundaryTester(feg, context);
            }

            private void processCompletedGroup()
            {
                // An empty group is skipped. This happens when the very first item reports a
                // boundary, or when close is called after no items were appended.
                if (!currentGroup.isEmpty())
                {
                    XPathContextMajor c3 = getContext().newContext();
                    // The position is groupCounter at the time of processing. If the first item
                    // reports a boundary, the empty group is skipped and groupCounter becomes 1,
                    // so the first real group is processed at position 1.
                    ManualIterator iter3 = new ManualIterator((Item)currentGroup.get(0), groupCounter);
                    c3.setCurrentIterator(iter3);
                    ManualGroupIterator groupIter = new ManualGroupIterator((Item)currentGroup.get(0), 1);
                    groupIter.setCurrentGroup(currentGroup);
                    // currentGroupingKey stays null unless the tester is a GroupAdjacentTester.
                    groupIter.setCurrentGroupingKey(currentGroupingKey);
                    c3.setCurrentGroupIterator(groupIter);
                    ((ForEachGroup)getExpression()).getActionExpression().process(getNextOutputter(), c3);
                }
            }

            public override void append(Item item)
            {
                // The shared iterator is moved to the new item, and its position advanced, before
                // the tester is asked about it.
                ManualIterator iter2 = (ManualIterator)getContext().getCurrentIterator();
                iter2.setContextItem(item);
                iter2.incrementPosition();
                // A reported boundary means this item begins a new group. The previous group is
                // processed and cleared first, and the item is then added to the fresh group.
                bool boundary = boundaryTester.notifyItem();
                if (boundary)
                {
                    processCompletedGroup();
                    currentGroup.clear();
                    groupCounter++;
                    if (boundaryTester is GroupAdjacentTester)
                    {
                        // The key is read after the boundary, so it belongs to the group that this
                        // item begins.
                        currentGroupingKey = ((GroupAdjacentTester)boundaryTester).getCurrentGroupingKey();
                    }
                }
                currentGroup.add(item);
            }

            public override void close()
            {
                // No boundary ever completes the last group, so close must process it before
                // closing the base feed.
                processCompletedGroup();
                base.close();
            }
        }

        /// <summary>
        /// Maps the three partitioning algorithms to their boundary testers. Group-by falls to the
        /// default and throws; makeItemFeed builds GroupedGroundedFeed only for the other
        /// algorithms.
        /// </summary>
        public static GroupBoundaryTester makeBoundaryTester(ForEachGroup instruction, XPathContext populationContext)
        {
            int algorithm = instruction.getAlgorithm();
            switch (algorithm)
            {
                case ForEachGroup.GROUP_ADJACENT:
                    return new GroupAdjacentTester(instruction, populationContext);
                case ForEachGroup.GROUP_STARTING:
                    return new GroupStartingTester(instruction, populationContext);
                case ForEachGroup.GROUP_ENDING:
                    return new GroupEndingTester(instruction, populationContext);
                default:
                    throw new java.lang.AssertionError("Unsupported grouping algorithm for partitioned streaming");
            }
        }
    }

}
