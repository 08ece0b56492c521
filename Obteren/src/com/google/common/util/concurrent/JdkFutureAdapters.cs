/*
 * Lets callers attach listeners to a plain Future. The first addListener call either runs the
 * queued listeners at once, if the wrapped future is already done, or hands a CompletionRunnable
 * to the adapter's executor. That task blocks until the future finishes and then runs every queued
 * listener. The hasListeners flag makes sure each adapter starts at most one such waiting task.
 */
using System.Runtime.CompilerServices;
using java.lang;
using java.util.concurrent;
using java.util.concurrent.atomic;
using com.google.common.@base;

#pragma warning disable CS1634, CS0219

namespace com.google.common.util.concurrent
{
	public sealed partial class JdkFutureAdapters
	{
		internal sealed partial class ListenableFutureAdapter : ForwardingFuture, ListenableFuture
		{
			internal ListenableFutureAdapter(Future paramFuture, Executor paramExecutor)
			{
				executionList = new ExecutionList();
				hasListeners = new AtomicBoolean(false);
				delegateFuture = (Future)Preconditions.checkNotNull(paramFuture);
				adapterExecutor = (Executor)Preconditions.checkNotNull(paramExecutor);
			}

			internal ListenableFutureAdapter(Future paramFuture)
				: this(paramFuture, defaultAdapterExecutor)
			{
			}

			protected internal override Future @delegate() => delegateFuture;

			private void runListenersWhenDone()
			{
				try
				{
					// Waits without being interrupted until the wrapped future completes; a
					// failure or cancellation ends up in the catch below.
					Uninterruptibles.getUninterruptibly(delegateFuture);
				}
				catch (System.Exception)
				{
					// The future has completed, successfully or not; the listeners run either way.
				}
				executionList.execute();
			}

			public void addListener(Runnable paramRunnable, Executor paramExecutor)
			{
				executionList.add(paramRunnable, paramExecutor);
				// Only the caller that flips the flag from false to true schedules the wait; any
				// later listener is just queued.
				if (hasListeners.compareAndSet(false, true))
				{
					if (delegateFuture.isDone())
					{
						executionList.execute();
						return;
					}
					// The waiting task holds one executor thread until the wrapped future
					// completes.
					adapterExecutor.execute(new CompletionRunnable(this));
				}
			}

			/// <summary>
			/// The pool threads are daemons, so a waiting task never keeps the process alive.
			/// </summary>
			static ListenableFutureAdapter() => defaultAdapterExecutor = Executors.newCachedThreadPool(threadFactory = new ThreadFactoryBuilder().setDaemon(true).setNameFormat("ListenableFutureAdapter-thread-%d").build());

			internal sealed class CompletionRunnable : Runnable
			{
				private readonly ListenableFutureAdapter adapter;

				internal CompletionRunnable(ListenableFutureAdapter adapter)
				{
					this.adapter = adapter;
				}

				public void run()
				{
					adapter.runListenersWhenDone();
				}
			}
		}
	}
}
