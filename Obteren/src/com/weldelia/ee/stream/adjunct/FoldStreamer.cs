/*
 * Streams a folding system function, whose target is a FoldingFunction, by feeding its first
 * argument item by item into a Fold. Arguments 1 and up are wrapped as lazy sequences when
 * FoldFeed is built. Each appended item goes to processItem, and once the fold reports it is
 * finished, the feed closes itself and terminates the stream early. On close the fold's result is
 * written downstream unless a failure was recorded.
 */
#pragma warning disable 1591,436
namespace com.weldelia.ee.stream.adjunct
{
    using net.sf.saxon.expr;
    using net.sf.saxon.functions;
    using net.sf.saxon.om;
    using net.sf.saxon.trans;
    using XPathContext = net.sf.saxon.expr.XPathContext;
    using XPathException = net.sf.saxon.trans.XPathException;
    using Outputter = net.sf.saxon.@event.Outputter;
    using FeedMaker = com.weldelia.ee.stream.feed.FeedMaker;
    using ItemFeed = com.weldelia.ee.stream.feed.ItemFeed;
    using WatchManager = com.weldelia.ee.stream.watch.WatchManager;
    using IKVM.Attributes;
    using Runtime = IKVM.Runtime;


    public class FoldStreamer : StreamingAdjunct, FeedMaker
    {
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public FoldStreamer()
        {
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public override com.weldelia.ee.stream.feed.FeedMaker getFeedMaker(int arg)
        {
			com.weldelia.ee.stream.feed.FeedMaker feedMaker = this;
			// Only operand 0 streams through FoldFeed; for example, operand 1 gets the default
			// feed maker.
			if (arg != 0)
			{
				feedMaker = getDefaultFeedMaker(arg);
			}
			return feedMaker;
		}

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public virtual ItemFeed makeItemFeed(WatchManager watchManager, ItemFeed @out, XPathContext context)
        {
            SystemFunctionCall foldingFn = (SystemFunctionCall)getExpression();
            return new FoldFeed(foldingFn, @out, context);
        }

        internal class FoldFeed : com.weldelia.ee.stream.feed.AtomicItemFeed
        {
            private Fold fold;

            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            public override void close()
			{
				// After a recorded failure nothing is written, not even partial results.
				if (!this.hasFailed())
				{
					Sequence resultSeq = this.fold.result();
					Outputter output = this.getNextOutputter();
					ItemFeed.processItems(resultSeq.iterate(), output);
					// The outputter is closed only after every result item has been written.
					output.close();
				}
			}

            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            public FoldFeed(net.sf.saxon.expr.SystemFunctionCall foldingFn, ItemFeed @out, net.sf.saxon.expr.XPathContext context) : base(foldingFn, @out, context)
			{
				// The array holds every argument but the first; for example, with arity 3, args 1
				// and 2 go to otherArgs[0] and otherArgs[1].
				Sequence[] otherArgs = SequenceTool.makeSequenceArray(foldingFn.getArity() - 1);
				for (int i = 1; i < foldingFn.getArity(); i++)
				{
					// The lazy wrapping defers evaluation of these arguments until the fold reads
					// them.
					otherArgs[i - 1] = SequenceTool.toLazySequence(foldingFn.getArg(i).iterate(context));
				}
				FoldingFunction foldFun = (FoldingFunction)foldingFn.getTargetFunction();
				this.fold = foldFun.getFold(context, otherArgs);
			}

            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            public override void append(Item item)
			{
				if (!this.hasFailed())
				{
                    try
					{
						this.fold.processItem(item);
					}
					catch (XPathException dynamicFailure)
					{
						// A dynamic error is recorded on the feed instead of propagating, so
						// hasFailed is true for later calls and close writes no result.
						this.dynamicError(dynamicFailure);
					}
					// This check also runs after a recorded error, so a fold that is already
					// finished can still trigger close and termination.
					if (this.fold.isFinished())
					{
						// Closing first writes the result downstream, and then the terminator ends
						// the stream so no further input needs to be read.
						this.close();
						this.getTerminator().terminate();
					}
				}
			}
		}
	}
}
