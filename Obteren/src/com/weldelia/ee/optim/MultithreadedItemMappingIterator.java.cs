/*
 * Maps each item of a base sequence on a pool of worker threads while still returning results in
 * input order. The constructor submits an initial batch of items, and each next() submits one more
 * before waiting on the oldest pending result. Pending results are held as Futures in a first-in,
 * first-out queue. A mapping error shuts the pool down, and that error is rethrown from next().
 */
using com.weldelia.ee.config;
using net.sf.saxon.expr;
using net.sf.saxon.om;
using net.sf.saxon.trans;
using net.sf.saxon.value;
using java.util.concurrent;

namespace com.weldelia.ee.optim
{
	public class MultithreadedItemMappingIterator : ItemMappingIterator
	{
		internal class CallableAction : java.lang.Object, Callable
		{
			private ItemMappingFunction action;

			private Item input;

			internal MultithreadedItemMappingIterator owner;

			public CallableAction(MultithreadedItemMappingIterator owner, ItemMappingFunction itemMappingFunction, Item item)
			{
				this.owner = owner;
				action = itemMappingFunction;
				input = item;
			}

			public virtual Item call()
			{
				try
				{
					// A null result is replaced by the NullItem marker, because a null returned
					// from next() would end the sequence early; next() skips the marker.
					return action.mapItem(input) ?? new NullItem(java.lang.Boolean.valueOf(true));
				}
				catch (XPathException)
				{
					// After shutdown, further submissions are rejected, and mapOneItem ignores
					// that rejection.
					owner.service.shutdown();
					throw;
				}
			}

			object Callable.call()
			{
				return call();
			}
		}

		internal class NullItem : ObjectValue
		{
			public NullItem(java.lang.Boolean flag)
				: base(flag)
			{
			}
		}

		private ExecutorService service;

		private BlockingQueue resultQueue;

		public MultithreadedItemMappingIterator(SequenceIterator @base, ItemMappingFunction action, MultithreadingFactory factory)
			: base(@base, action)
		{
			resultQueue = new LinkedBlockingQueue();
			int num = getMaxThreads();
			service = factory.makeExecutorService(num);
			int num2 = 0;
			// With 4 processors num3 is 12, and num2 is incremented before the test, so at most 11
			// items are submitted up front.
			int num3 = num * 3;
			while (true)
			{
				num2 = num2 + 1;
				if (num2 >= num3)
				{
					break;
				}
				Item item = @base.next();
				if (item == null)
				{
					break;
				}
				mapOneItem(item);
			}
		}

		private void mapOneItem(Item item)
		{
			Future item2;
			try
			{
				item2 = service.submit((Callable)new CallableAction(this, getMappingFunction(), item));
			}
			catch (RejectedExecutionException)
			{
				// A failed task has shut the service down; its Future is already queued
				// ahead of this item and reports the original error.
				if (!service.isShutdown())
				{
					throw;
				}
				return;
			}
			// Futures are queued in submission order, so output order follows input order
			// whichever thread finishes first.
			resultQueue.add(item2);
		}

		protected internal virtual int getMaxThreads()
		{
			int num = java.lang.Runtime.getRuntime().availableProcessors();
			return (num > 0) ? num : 1;
		}

		public override Item next()
		{
			while (true)
			{
				// Submitting one new item per call keeps the batch size steady until the base
				// sequence runs out.
				Item item = getBaseIterator().next();
				if (item != null)
				{
					mapOneItem(item);
				}
				try
				{
					Future future = (Future)resultQueue.poll();
					if (future == null)
					{
						// An empty queue means the base is exhausted and every result has been
						// returned.
						service.shutdown();
						return null;
					}
					Item item2 = (Item)future.get();
					if (!(item2 is NullItem))
					{
						return item2;
					}
				}
				catch (java.lang.InterruptedException ex)
				{
					throw new XPathException(ex);
				}
				catch (ExecutionException ex2)
				{
					// The worker's own XPathException is rethrown unwrapped.
					XPathException cause = ex2.getCause() as XPathException;
					if (cause != null)
					{
						throw cause;
					}
					throw new XPathException(ex2);
				}
			}
		}

		public override void close()
		{
			base.close();
			service.shutdown();
		}
	}
}
