// Replacement for the Java runtime (IKVM + JDK): java.lang.Thread, handing on to System.Threading.Thread.

using System.Runtime.CompilerServices;
using System.Threading;

namespace java.lang
{
	public class Thread : Object, Runnable
	{
		// The Java thread of each .NET thread; threads not started here get one when first asked.
		private static readonly ConditionalWeakTable<global::System.Threading.Thread, Thread> threads = new ConditionalWeakTable<global::System.Threading.Thread, Thread>();

		private static int threadNumber;

		private readonly Runnable target;
		private string name;
		private global::System.Threading.Thread thread;

		public Thread(Runnable target)
			: this(target, null)
		{
		}

		public Thread(Runnable target, string name)
		{
			this.target = target;
			this.name = name ?? "Thread-" + (Interlocked.Increment(ref threadNumber) - 1);
		}

		private Thread(global::System.Threading.Thread thread)
		{
			this.thread = thread;
			this.name = thread.Name ?? (thread.ManagedThreadId == 1 ? "main" : "Thread-" + thread.ManagedThreadId);
		}

		public static Thread currentThread()
		{
			return threads.GetValue(global::System.Threading.Thread.CurrentThread, t => new Thread(t));
		}

		public static void sleep(long millis)
		{
			if (millis < 0)
			{
				throw new IllegalArgumentException("timeout value is negative");
			}
			try
			{
				global::System.Threading.Thread.Sleep(global::System.TimeSpan.FromMilliseconds(millis));
			}
			catch (ThreadInterruptedException)
			{
				throw new InterruptedException("sleep interrupted");
			}
		}

		public virtual void run()
		{
			if (target != null)
			{
				target.run();
			}
		}

		public virtual void start()
		{
			lock (this)
			{
				// A second start throws IllegalStateException here, where Java throws
				// IllegalThreadStateException.
				if (thread != null)
				{
					throw new IllegalStateException("Thread already started");
				}
				thread = new global::System.Threading.Thread(() =>
				{
					try
					{
						run();
					}
					catch (ThreadDeath)
					{
					}
					catch (global::System.Exception e)
					{
						global::System.Console.Error.Write("Exception in thread \"" + name + "\" ");
						Throwable.instancehelper_printStackTrace(e);
					}
				});
				thread.Name = name;
				threads.Add(thread, this);
				thread.Start();
			}
		}

		public string getName()
		{
			return name;
		}

		public long getId()
		{
			// The id is 0 until start here, where Java gives each thread its id when it is built.
			return thread == null ? 0 : thread.ManagedThreadId;
		}

		// The frames of the current thread; other threads' stacks cannot be read under .NET, so they give none.
		public StackTraceElement[] getStackTrace()
		{
			if (thread != global::System.Threading.Thread.CurrentThread)
			{
				return new StackTraceElement[0];
			}
			return StackTraceElement.of(new global::System.Diagnostics.StackTrace(1, true));
		}

		public override string toString()
		{
			// Priority 5 and group main are fixed here, whatever the thread.
			return "Thread[" + name + ",5,main]";
		}
	}
}
