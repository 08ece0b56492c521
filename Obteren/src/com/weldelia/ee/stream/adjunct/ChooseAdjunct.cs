/*
 * Streams xsl:choose in one of two ways, depending on whether any branch condition consumes the
 * streamed input. The first consuming condition is found lazily and cached. If no condition is
 * consuming, a watch maker is offered that defers to makeChooseWatch. If one is, a feed maker is
 * used instead. That feed evaluates the earlier conditions when it opens, receives the consuming
 * condition's value as a boolean, and then writes the chosen branch's action. Each path raises an
 * XPathException when asked for the construct it does not support.
 */
using System;

namespace com.weldelia.ee.stream.adjunct
{
    /// <summary>
    /// Adjunct for xsl:choose
    /// </summary>
	
    public partial class ChooseAdjunct : TransmissionAdjunct
    {
        /// <summary>
        /// The index of the condition that contains the streamed operation; -1 if no single
        /// condition contains streamed operation, -2 means value not yet set.
        /// </summary>
        internal int consumingCondition;

        /// <summary>
        /// The inversion of the condition that contains the streamed operation, if there is one
        /// </summary>
        internal Inversion invertedCondition;

        /// <summary>
        /// The inversion of an action expression
        /// </summary>
        internal Inversion[] actionInversions;

		[IKVM.Attributes.LineNumberTable(new byte[] { 159, 166, 136 })]
		public ChooseAdjunct()
		{
			// The value -2 marks the cache as unset, so the first call to getConsumingCondition
			// scans the conditions.
			consumingCondition = -2;
		}
		
		[IKVM.Attributes.LineNumberTable(new byte[] { 159, 174, 103, 123 })]
		public override void setExpression(net.sf.saxon.expr.Expression expression)
		{
			base.setExpression(expression);
			// One slot per branch of the choose; calling setExpression again replaces the array
			// with one sized for the new expression.
			actionInversions = new Inversion[((net.sf.saxon.expr.instruct.Choose) getExpression()).size()];
		}
		
		[IKVM.Attributes.LineNumberTable(new byte[] { 159, 179, 109, 103, 98, 127, 11, 114, 103, 114, 130, 
            100, 130 })]
		[IKVM.Attributes.Throws("net.sf.saxon.trans.XPathException")]
		private int getConsumingCondition()
		{
			// The scan runs at most once per adjunct, and its result, including -1, is cached in
			// consumingCondition.
			if (consumingCondition == - 2)
			{
				consumingCondition = - 1;
				int i = 0;
				java.util.Iterator iter = ((net.sf.saxon.expr.instruct.Choose) getExpression()).conditions().iterator();
				// The counter i advances in step with the iterator, so it always equals the
				// position of the current condition.
				for (; iter.hasNext(); i++)
				{
					net.sf.saxon.expr.Operand o = (net.sf.saxon.expr.Operand) iter.next();
					// Only the first consuming condition is taken. For example, if conditions 1
					// and 2 both consume, the result is 1, and only condition 1 is inverted into
					// invertedCondition.
					if (Streamability.getSweep(o.getChildExpression()) == Sweep.CONSUMING)
					{
						consumingCondition = i;
						invertedCondition = Inversion.invertExpression(o.getChildExpression(), false);
						break;
					}
				}
			}
			return consumingCondition;
		}
		
		[IKVM.Attributes.LineNumberTable(new byte[] { 159, 129, 162, 140, 105, 238, 98 })]
		[IKVM.Attributes.Throws("net.sf.saxon.trans.XPathException")]
		public override com.weldelia.ee.stream.watch.WatchMaker getWatchMaker(bool forGrouping)
		{
			net.sf.saxon.expr.instruct.Choose exp = (net.sf.saxon.expr.instruct.Choose) getExpression();
			// A watch is offered only when no condition consumes; otherwise null is returned and
			// callers must use getFeedMaker.
			if (getConsumingCondition() < 0)
			{
				return new ChooseWatchMaker(this, exp, forGrouping);
			}
			
			return null;
		}

		[IKVM.Attributes.LineNumberTable(new byte[] { 64, 105, 176 })]
		[IKVM.Attributes.Throws("net.sf.saxon.trans.XPathException")]
		public override com.weldelia.ee.stream.feed.FeedMaker getFeedMaker(int arg)
		{
			// The argument is ignored. This path requires a consuming condition, so calling it
			// without one is an error.
			if (getConsumingCondition() < 0)
			{
				throw new net.sf.saxon.trans.XPathException("Streaming xsl:choose: expecting a watch");
			}
			// getConsumingCondition has already run at this point, so consumingCondition holds a
			// real index when the new feed maker reads it.
			return new FeedMakerForConsumingCondition(this);
		}

        /// <summary>
        /// Watch maker used when no condition contains the streamed operation
        /// </summary>
		[System.Runtime.CompilerServices.SpecialName]
        private sealed class ChooseWatchMaker : com.weldelia.ee.stream.watch.WatchMaker
        {
            /// <summary>
            /// These fields capture the values makeWatch needs, so the watch is built only when
            /// makeWatch is called.
            /// </summary>
            private readonly ChooseAdjunct adjunct;

            private readonly net.sf.saxon.expr.instruct.Choose choose;

            private readonly bool forGrouping;

            internal ChooseWatchMaker(ChooseAdjunct A_0, net.sf.saxon.expr.instruct.Choose A_1, bool A_2)
            {
                adjunct = A_0;
                choose = A_1;
                forGrouping = A_2;
            }

            public com.weldelia.ee.stream.watch.Trigger makeWatch(com.weldelia.ee.stream.watch.WatchManager A_0, com.weldelia.ee.stream.feed.ItemFeed A_1, net.sf.saxon.expr.XPathContext A_2)
            {
                // The grouping flag chosen when the watch maker was created is passed on here.
                return adjunct.makeChooseWatch(choose, forGrouping, A_0, A_1, A_2);
            }
        }
		
		[System.Runtime.CompilerServices.SpecialName]
		private sealed class FeedItemConsumer : net.sf.saxon.om.ItemConsumer
		{
			private readonly com.weldelia.ee.stream.feed.ItemFeed feed;
			
			internal FeedItemConsumer(com.weldelia.ee.stream.feed.ItemFeed A_0)
			{
				feed = A_0;
			}
			
			/// <summary>
			/// Forwards each consumed item unchanged to the wrapped feed's append.
			/// </summary>
			public void accept(net.sf.saxon.om.Item item)
			{
				feed.append(item);
			}
		}

		[IKVM.Attributes.LineNumberTable(new byte[] { 48, 104, 99, 205 }), IKVM.Attributes.Throws("net.sf.saxon.trans.XPathException")]
		public override com.weldelia.ee.stream.watch.Trigger makeTransmissionFlow(com.weldelia.ee.stream.watch.WatchManager watchManager, net.sf.saxon.expr.Expression exp, com.weldelia.ee.stream.feed.ItemFeed @out, net.sf.saxon.expr.XPathContext context)
		{
			// Always requests the non-grouping watch maker.
			com.weldelia.ee.stream.watch.WatchMaker watchMaker = getWatchMaker(false);
			if (watchMaker != null)
			{
				return watchMaker.makeWatch(watchManager, @out, context);
			}
			// A non-null watch maker exists only when no condition consumes. When one does, a
			// transmission flow cannot be built and static error XTSE3430 is raised instead.
			throw new net.sf.saxon.trans.XPathException("Choose expression too complex for streaming", "XTSE3430");
		}
		
		[IKVM.Attributes.LineNumberTable(109), IKVM.Attributes.Throws("net.sf.saxon.trans.XPathException")]
		public override com.weldelia.ee.stream.feed.ItemFeed makeItemFeed(com.weldelia.ee.stream.watch.WatchManager watchManager, com.weldelia.ee.stream.feed.ItemFeed @out, net.sf.saxon.expr.XPathContext context)
		{
			// The -1 is not used by getFeedMaker. This throws "expecting a watch" when no
			// condition consumes.
			return getFeedMaker(- 1).makeItemFeed(watchManager, @out, context);
		}


        #region InnerClasses
        /// <summary>
        /// An item feed that ignores the items written to it
        /// </summary>
		[System.Runtime.CompilerServices.SpecialName, IKVM.Attributes.EnclosingMethod(null, "lambda$getWatchMaker$0", "(Lnet.sf.saxon.expr.instruct.Choose;ZLcom.weldelia.ee.stream.watch.WatchManager;Lcom.weldelia.ee.stream.feed.ItemFeed;Lnet.sf.saxon.expr.XPathContext;)Lcom.weldelia.ee.stream.watch.Trigger;")]
		internal class DiscardingFeed : com.weldelia.ee.stream.feed.ItemFeed
		{
			[IKVM.Attributes.Modifiers(IKVM.Attributes.Modifiers.Final | IKVM.Attributes.Modifiers.Synthetic)]
			internal ChooseAdjunct adjunct;

			[IKVM.Attributes.LineNumberTable(83)]
			internal DiscardingFeed(ChooseAdjunct A_0, com.weldelia.ee.stream.feed.ItemFeed A_1, net.sf.saxon.expr.XPathContext A_2) : base(A_1, A_2)
			{
				adjunct = A_0;
			}

			/// <summary>
			/// Every item written here is dropped; all other feed behaviour comes from the base
			/// ItemFeed built with A_1 and A_2.
			/// </summary>
			public override void append(net.sf.saxon.om.Item item)
			{
			}
		}

        /// <summary>
        /// Feed maker used when one of the conditions contains the streamed operation
        /// </summary>
		
		[IKVM.Attributes.InnerClass(null, IKVM.Attributes.Modifiers.Private)]
		internal class FeedMakerForConsumingCondition : java.lang.Object, com.weldelia.ee.stream.feed.FeedMaker
		{
            [IKVM.Attributes.Modifiers(IKVM.Attributes.Modifiers.Final)]
            internal net.sf.saxon.expr.instruct.Choose exp = null;

            [IKVM.Attributes.Modifiers(IKVM.Attributes.Modifiers.Final | IKVM.Attributes.Modifiers.Synthetic)]
            internal ChooseAdjunct adjunct;

			[IKVM.Attributes.LineNumberTable(new byte[] { 94, 143 })]
			internal FeedMakerForConsumingCondition(ChooseAdjunct enclosing)
			{
				adjunct = enclosing;
				// Reads the adjunct's expression once at construction.
				exp = (net.sf.saxon.expr.instruct.Choose) adjunct.getExpression();
			}


            /// <summary>
            /// Make the feed that receives the value of the consuming condition and writes the selected action
            /// </summary>
            /// <param name="watchManager">The watch manager of the transmission</param>
            /// <param name="out">The destination to write to</param>
            /// <param name="context">The execution context</param>
            /// <returns>the new ItemFeed</returns>
			
			[IKVM.Attributes.LineNumberTable(new byte[] { 99, 244, 112 }), IKVM.Attributes.Throws("net.sf.saxon.trans.XPathException")]
            public virtual com.weldelia.ee.stream.feed.ItemFeed makeItemFeed(com.weldelia.ee.stream.watch.WatchManager watchManager, com.weldelia.ee.stream.feed.ItemFeed out1, net.sf.saxon.expr.XPathContext context)
            {
                // The downstream feed is created first so that the boolean feed can wrap it.
                com.weldelia.ee.stream.feed.ItemFeed valueFeed = new ChooseAdjunct.FeedMakerForConsumingCondition.ConsumingConditionFeed(this, adjunct.getExpression(), out1, context);

                // BooleanFnFeed.Positive sits in front of ConsumingConditionFeed, so the streamed
                // condition's items reach that feed only as a single value, which append casts to
                // BooleanValue.
                return new BooleanFnFeed.Positive(adjunct.getExpression(), valueFeed, context);
            }
			
			[System.Runtime.CompilerServices.SpecialName, IKVM.Attributes.InnerClass(null, 0), IKVM.Attributes.EnclosingMethod(null, "makeItemFeed", "(Lcom.weldelia.ee.stream.watch.WatchManager;Lcom.weldelia.ee.stream.feed.ItemFeed;Lnet.sf.saxon.expr.XPathContext;)Lcom.weldelia.ee.stream.feed.ItemFeed;")]
            internal class ConsumingConditionFeed : com.weldelia.ee.stream.feed.ItemFeed
			{
				private bool matched;
				
				[IKVM.Attributes.Modifiers(IKVM.Attributes.Modifiers.Final | IKVM.Attributes.Modifiers.Synthetic)]
				internal ChooseAdjunct.FeedMakerForConsumingCondition feedMaker;
				
				[IKVM.Attributes.LineNumberTable(new byte[] { 99, 115 })]
				internal ConsumingConditionFeed(ChooseAdjunct.FeedMakerForConsumingCondition A_0, net.sf.saxon.expr.Expression A_1, com.weldelia.ee.stream.feed.ItemFeed A_2, net.sf.saxon.expr.XPathContext A_3) : base(A_1, A_2, A_3)
				{
					feedMaker = A_0;
					matched = false;
				}
				
				[IKVM.Attributes.LineNumberTable(new byte[] { 110, 103, 117, 125, 99, 125, 108, 103, 226, 58, 233, 73 }), IKVM.Attributes.Throws("net.sf.saxon.trans.XPathException")]
				public override void open(com.weldelia.ee.stream.watch.Terminator watcher)
				{
					base.open(watcher);
					// Conditions before the consuming one are evaluated eagerly, in order, when
					// the feed opens. For example, with branches 0..2 and consuming index 1, only
					// condition 0 is tested here.
					for (int i = 0; i < feedMaker.adjunct.consumingCondition; i++)
					{
						bool condition = feedMaker.exp.getCondition(i).effectiveBooleanValue(getContext());
						if (condition)
						{
							// The first true earlier condition wins: its action is written
							// immediately, and matched makes the later boolean irrelevant.
							net.sf.saxon.om.SequenceIterator actions = feedMaker.exp.getAction(i).iterate(getContext());
							com.weldelia.ee.stream.feed.ItemFeed.processItems(actions, getNextOutputter());
							matched = true;
							break;
						}
					}
				}
				
				[IKVM.Attributes.LineNumberTable(new byte[] { 123, 108, 98, 107, 99, 159, 4, 117, 126, 114, 226, 61, 230, 72, 99, 109, 142 }), IKVM.Attributes.Throws("net.sf.saxon.trans.XPathException")]
				public override void append(net.sf.saxon.om.Item item)
				{
					// The incoming item is assumed to be the BooleanValue produced by the wrapping
					// boolean feed.
					bool condition = ((net.sf.saxon.value.BooleanValue)item).getBooleanValue();
					
					net.sf.saxon.expr.Expression actions = null;
					// If an earlier branch was already written at open, the consuming condition's
					// value is ignored and nothing more is written.
					if (!matched)
					{
						if (condition)
						{
							actions = feedMaker.exp.getAction(feedMaker.adjunct.consumingCondition);
						}
						else
						{
							// When the consuming condition is false the later branches are tried,
							// starting from the branch after the consuming condition.
							for (int i = feedMaker.adjunct.consumingCondition + 1; i < feedMaker.exp.size(); i++)
							{
								// With consuming index 1 and size 3, a false value leads here to
								// test condition 2. If that is also false, no action is chosen.
								if (feedMaker.exp.getCondition(i).effectiveBooleanValue(getContext()))
								{
									actions = feedMaker.exp.getAction(i);
									break;
								}
							}
						}
					}
					// actions stays null in two cases, when matched is set or when no branch is
					// true, and then no output is produced.
					if (actions != null)
					{
						net.sf.saxon.om.SequenceIterator values = actions.iterate(getContext());
						com.weldelia.ee.stream.feed.ItemFeed.processItems(values, getNextOutputter());
					}
				}
			}
		}
        #endregion InnerClasses
    }

}
