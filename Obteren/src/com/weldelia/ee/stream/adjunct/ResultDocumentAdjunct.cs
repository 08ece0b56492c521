/*
 * Streams a result-document instruction. When its content expression consumes the stream, a
 * dedicated feed does the work; otherwise the inherited feed maker is used. The dedicated feed
 * runs the instruction's processLeft to obtain a receiver and keeps it. When the right end is
 * reached, it ends and closes that receiver. GHAResultDocument only forwards to the adjunct's
 * private feed factory.
 */
using com.weldelia.ee.stream;
using com.weldelia.ee.stream.feed;
using com.weldelia.ee.stream.watch;
using net.sf.saxon.expr;
using net.sf.saxon.expr.instruct;
using net.sf.saxon.trans;

namespace com.weldelia.ee.stream.adjunct
{
	public class ResultDocumentAdjunct : ParentConstructorAdjunct
	{
		public ResultDocumentAdjunct()
		{
		}
		
		public override FeedMaker getFeedMaker(int arg)
		{
			ResultDocument resultDocument = (ResultDocument)this.getExpression();
			FeedMaker result;
			// Consuming content needs a dedicated feed; any other sweep uses the inherited
			// maker.
			if (Streamability.getSweep(resultDocument.getContentExpression()) == Sweep.CONSUMING)
			{
				result = new GHAResultDocument(this);
			}
			else
			{
				result = base.getFeedMaker(arg);
			}
			return result;
		}

		/// <summary>
		/// Feed maker for consuming content that delegates to the outer adjunct.
		/// </summary>
		internal sealed class GHAResultDocument : FeedMaker
		{
			private readonly ResultDocumentAdjunct outer;
		
            internal GHAResultDocument(ResultDocumentAdjunct resultDocumentAdjunct)
			{
				this.outer = resultDocumentAdjunct;
			}

			public ItemFeed makeItemFeed(WatchManager watchManager, ItemFeed @out, XPathContext context)
			{
		        return outer.makeResultDocumentFeed(watchManager, @out, context);
            }
		}
        
		private ItemFeed makeResultDocumentFeed(WatchManager watchManager, ItemFeed @out, XPathContext context)
		{
			return new ResultDocumentFeed(this.getExpression(), @out, context);
		}

		public class ResultDocumentFeed : ComplexNodeEventFeed
		{
			public ResultDocumentFeed(Expression exp, ItemFeed result, XPathContext context)
				: base(exp, result, context)
			{
			}

		    protected internal override void processLeft(XPathContext context)
			{
				ResultDocument resultDocument = (ResultDocument)this.getExpression();
				// The returned receiver is kept in next so that processRight finishes the same
				// document. This means processLeft must run before processRight.
				this.next = resultDocument.processLeft(context);
			}
			
            protected internal override void processRight(XPathContext context)
            {
                try
                {
                    this.next.endDocument();
                }
                catch (XPathException ex)
                {
                    // The dynamic context is attached to the error before it is rethrown. If
                    // endDocument fails, close is not reached.
                    ex.setXPathContext(context);
                    throw;
                }
                this.next.close();
            }
        }
	}
}
