/*
 * Streams a try/catch by buffering the result of the try branch. Items written to a TryCatchFeed
 * go through a ComplexContentOutputter into a SequenceCollector and reach the real output only
 * when close forwards them. A dynamic error instead runs the first catch clause whose name test
 * matches and writes that clause's result to the real output. The opened and done flags ensure the
 * real output is opened before catch output is written and that only the first error is handled.
 */
using com.weldelia.ee.stream.feed;
using com.weldelia.ee.stream.watch;
using net.sf.saxon.expr;
using net.sf.saxon.om;
using net.sf.saxon.trans;
using net.sf.saxon.@event;
using IKVM.Attributes;

namespace com.weldelia.ee.stream.adjunct
{
	[Implements(new string[]{"com.weldelia.ee.stream.feed.FeedMaker"})]
	public class TryCatchAdjunct : TransmissionAdjunct, FeedMaker
	{
		public class TryCatchFeed : ItemFeed
		{
			private ItemFeed originalResult;

			private bool done;

			private bool opened;
			
			[ThrowsAttribute(new string[]{"net.sf.saxon.trans.XPathException"})]
			public override void dynamicError(XPathException err)
			{
				// Global errors are not caught here: the flag is cleared and control falls through
				// to rethrow the error.
				if (err.isGlobalError())
				{
					err.setIsGlobalError(false);
				}
				else
				{
					// Once one error has been handled, any later error is ignored.
					if (done)
					{
						return;
					}
					// An error arriving before open still needs an open destination for the catch
					// clause's output.
					if (!opened)
					{
						open(new Terminator());
					}
					done = true;
					StructuredQName structuredQName = err.getErrorCodeQName();
					java.util.Iterator catchClauses = ((TryCatch)getExpression()).getCatchClauses().iterator();
					while (catchClauses.hasNext())
					{
						TryCatch.CatchClause catchClause = (TryCatch.CatchClause)catchClauses.next();
						// An error with no code is tested against a fixed placeholder name so the
						// catch clauses still have a name to match against.
						if (structuredQName == null)
						{
							structuredQName = new StructuredQName("saxon", "http://saxon.sf.net/", "XXXX9999");
						}
						// The first matching clause in declaration order wins; its body runs in a
						// new context carrying the exception, and its items go straight to the
						// real output, which is then closed.
						if (catchClause.nameTest.matches(structuredQName))
						{
							Expression childExpression = catchClause.catchOp.getChildExpression();
							XPathContextMajor xpathContextMajor = getContext().newContext();
							xpathContextMajor.setCurrentException(err);
							SequenceIterator sequenceIterator = childExpression.iterate(xpathContextMajor);
							ItemFeed.processItems(sequenceIterator, originalResult);
							originalResult.close();
							return;
						}
					}
				}
				// Reached for global errors or when no clause matches; the reported flag is reset
				// before rethrowing so the error counts as unreported for whoever handles it next.
				err.setHasBeenReported(false);
				throw err;
			}

			[ThrowsAttribute(new string[]{"net.sf.saxon.trans.XPathException"})]
			public override void open(Terminator terminator)
			{
				originalResult.open(terminator);
				getNextOutputter().open();
				opened = true;
			}

			internal TryCatchFeed(Expression expr, ItemFeed itemFeed, XPathContext context)
			: base(new ComplexContentOutputter(new SequenceCollector(itemFeed.getPipelineConfiguration())), context, true)
			{
				done = false;
				opened = false;
				setExpression(expr);
				originalResult = itemFeed;
			}
			
			[ThrowsAttribute(new string[]{"net.sf.saxon.trans.XPathException"})]
			public override void append(Item item)
			{
				getNextOutputter().append(item);
			}
			
			[ThrowsAttribute(new string[]{"net.sf.saxon.trans.XPathException"})]
			public override void close()
			{
				// Forwards the buffered items to the real output and then closes it; an error
				// raised while forwarding is handed to dynamicError.
				ComplexContentOutputter complexContentOutputter = (ComplexContentOutputter)getNextOutputter();
				SequenceCollector sequenceCollector = (SequenceCollector)complexContentOutputter.getReceiver();
				sequenceCollector.close();
				try
				{
					java.util.Iterator iterator = sequenceCollector.getList().iterator();
					while (iterator.hasNext())
					{
						Item item = (Item)iterator.next();
						originalResult.append(item);
					}
				}
				catch (XPathException exception)
				{
					dynamicError(exception);
				}
				originalResult.close();
			}

		}
		
		public TryCatchAdjunct()
		{
		}
		
		[ThrowsAttribute(new string[]{"net.sf.saxon.trans.XPathException"})]
		public override ItemFeed makeItemFeed(WatchManager watchManager, ItemFeed @out, XPathContext context)
		{
			return new TryCatchFeed(getExpression(), @out, context);
		}
		
	}
}
