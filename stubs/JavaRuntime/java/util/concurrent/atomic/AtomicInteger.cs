// Replacement for the Java runtime (JDK): java.util.concurrent.atomic.AtomicInteger, handing on to Interlocked.

using System.Threading;

namespace java.util.concurrent.atomic
{
	[global::System.Serializable]
	public class AtomicInteger : java.lang.Number, java.io.Serializable.__Interface
	{
		private int value;

		public AtomicInteger(int initialValue)
		{
			value = initialValue;
		}

		// Wraps around at int's bounds, as Java does.
		public int getAndIncrement()
		{
			return Interlocked.Increment(ref value) - 1;
		}

		public override int intValue()
		{
			return Volatile.Read(ref value);
		}

		public override long longValue()
		{
			return intValue();
		}

		public override float floatValue()
		{
			return intValue();
		}

		public override double doubleValue()
		{
			return intValue();
		}
	}
}
