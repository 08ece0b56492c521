/*
 * Turns a push-mode evaluation into a pull-mode SequenceIterator by running it on a separate
 * thread. The Provider runs the Pusher against a QueueWriter, which wraps each item in an Outcome
 * and puts it on a bounded queue shared with the iterator. The iterator takes Outcomes from that
 * queue on the caller's thread. It returns the items, rethrows failures, and stops at the stopper
 * item that the producer writes after a normal finish. Closing the iterator interrupts the
 * producer thread, and its next write then abandons the evaluation with a QuitParsingException.
 */
namespace com.weldelia.ee.stream
{

	using XPathContext = net.sf.saxon.expr.XPathContext;
	using PipelineConfiguration = net.sf.saxon.@event.PipelineConfiguration;
	using Outputter = net.sf.saxon.@event.Outputter;
	using net.sf.saxon.om;
	using QuitParsingException = net.sf.saxon.trans.QuitParsingException;
	using XPathException = net.sf.saxon.trans.XPathException;
	using StringValue = net.sf.saxon.value.StringValue;
	using Outcome = com.weldelia.ee.trans.Outcome;
	using java.lang;
	using java.util.concurrent;
	using HideFromJava = IKVM.Attributes.HideFromJavaAttribute;
	using IKVM.Attributes;
	using IKVM.Runtime;
	using EnterpriseConfiguration = com.weldelia.config.EnterpriseConfiguration;
	using Exception = java.lang.Exception;
	using InterruptedException = java.lang.InterruptedException;
	using Runnable = java.lang.Runnable;
	using String = java.lang.String;

	/// <summary>
	/// Runs a push-mode evaluation in a separate thread and delivers its results
	/// to the caller through a pull-mode iterator.
	/// </summary>

	public class PushToPull
	{
		private Pusher expression;
		private XPathContext context;
		/// <summary>
		/// The queue holds at most 50 entries, so the producer's put blocks once the consumer falls
		/// 50 items behind, and the pushing thread never runs further ahead than that.
		/// </summary>
		private BlockingQueue queue = new ArrayBlockingQueue(50);

		/// <summary>
		/// Compared by reference in next, so only this exact instance ends the sequence; a result
		/// item holding the same string still passes through as data.
		/// </summary>
		private Item stopper = new StringValue("finished");

		public PushToPull(Pusher expression, XPathContext context)
		{
			this.expression = expression;
			this.context = context;
		}

		/// <summary>
		/// Start the evaluation in a separate thread and get an iterator over the items it delivers
		/// </summary>
		/// <returns> an iterator over the results of the evaluation </returns>
		public virtual SequenceIterator getIterator()
		{
			EnterpriseConfiguration config = (EnterpriseConfiguration) context.getConfiguration();
			// The Provider runs on this new thread while the returned iterator pulls from the
			// shared queue on the caller's thread.
			Thread evaluationThread = config.getMultithreadingFactory().makeThread(new Provider(this));
			evaluationThread.start();
			return new SequenceIteratorAnonymousInnerClassHelper(this, evaluationThread);
		}

		private class SequenceIteratorAnonymousInnerClassHelper : SequenceIterator
		{
			private readonly PushToPull outerInstance;

			private Thread evaluationThread;

			public SequenceIteratorAnonymousInnerClassHelper(PushToPull outerInstance, Thread evaluationThread)
			{
				this.outerInstance = outerInstance;
				this.evaluationThread = evaluationThread;
				allDone = false;
			}

			internal bool allDone;

			/// <summary>
			/// Blocks in take until the producer queues something; a failure Outcome is rethrown as
			/// an XPathException, and once the stopper has been seen every later call returns null
			/// without touching the queue.
			/// </summary>
			public virtual Item next()
			{
				if (allDone)
				{
					return null;
				}
				try
				{
					Outcome itemOutcome = (Outcome) outerInstance.queue.take();
					if (itemOutcome.isSuccess())
					{
						Item item = (Item) itemOutcome.getResult();
						if (item == outerInstance.stopper)
						{
							allDone = true;
							return null;
						}
						else
						{
							return item;
						}
					}
					else
					{
						throw XPathException.makeXPathException(itemOutcome.getException());
					}
				}
				catch (InterruptedException e)
				{
					throw new XPathException(e);
				}
			}

			/// <summary>
			/// The interrupt makes the producer's next write throw QuitParsingException(true),
			/// which run catches without queueing anything further.
			/// </summary>
			public virtual void close()
			{
				allDone = true;
				evaluationThread.interrupt();
			}

			public virtual java.util.EnumSet getProperties()
			{
				return SequenceIterator.anmm(this);
			}

			public virtual void forEachOrFail(ItemConsumer action)
			{
				SequenceIterator.anmk(this, action);
			}

			public virtual GroundedValue materialize()
			{
				return SequenceIterator.anmj(this);
			}

			void System.IDisposable.Dispose()
			{
				close();
			}
		}

		internal class Provider : Runnable
		{
			private readonly PushToPull outerInstance;

			internal Provider(PushToPull outerInstance)
			{
				this.outerInstance = outerInstance;
			}

			public virtual void run()
			{
				PipelineConfiguration pipe = outerInstance.context.getController().makePipelineConfiguration();
				pipe.setXPathContext(outerInstance.context);
				QueueWriter writer = new QueueWriter(outerInstance, pipe);
				try
				{
					outerInstance.expression.push(new net.sf.saxon.@event.ComplexContentOutputter(writer), outerInstance.context);
					// The stopper is queued only after push returns normally, so it marks the true
					// end of the sequence for next.
					writer.write(outerInstance.stopper);
				}
				catch (QuitParsingException e)
				{
					// if the QuitParsingException is not notified by the consumer, this is an indication
					// that the consumer has abandoned evaluation
					if (!e.isNotifiedByConsumer())
					{
						try
						{
							writer.write(outerInstance.stopper);
						}
						catch (XPathException xe)
						{
							xe.printStackTrace();
						}
					}
				}
				catch (XPathException xe)
				{
					// Errors reach the consumer as a failure Outcome in the queue instead of being
					// thrown on this thread, where nobody would see them.
					writer.notify(xe);
				}
			}
		}

		internal class QueueWriter : net.sf.saxon.@event.SequenceWriter
		{
			private readonly PushToPull outerInstance;

			public QueueWriter(PushToPull outerInstance, PipelineConfiguration pipe) : base(pipe)
			{
				this.outerInstance = outerInstance;
			}

			public override void write(Item i)
			{
				// Checking the flag before put lets a closed iterator stop the producer even when
				// the queue has room and put would not block.
				if (Thread.currentThread().isInterrupted())
				{
					throw new QuitParsingException(true);
				}
				try
				{
					outerInstance.queue.put(new Outcome(i));
				}
				catch (InterruptedException)
				{
					throw new QuitParsingException(true);
				}
			}

			public virtual void notify(XPathException e)
			{
				try
				{
					// Pending items are dropped so the error is the next thing the consumer takes,
					// and the emptied queue leaves room for this put.
					outerInstance.queue.clear();
					outerInstance.queue.put(new Outcome(e));
				}
				catch (InterruptedException)
				{
				}
			}
		}

		/// <summary>
		/// Implemented by the evaluation to be run: push writes its result items to the given
		/// Outputter, using the supplied context.
		/// </summary>
		public interface Pusher
		{

			void push(Outputter o, XPathContext xpc);
		}
	}

}
