// Replacement for the Java runtime (JDK): java.util.concurrent.atomic.AtomicBoolean, handing on to Interlocked.

using System.Threading;

namespace java.util.concurrent.atomic
{
	[global::System.Serializable]
	public class AtomicBoolean : java.lang.Object, java.io.Serializable.__Interface
	{
		private int value;

		public AtomicBoolean(bool initialValue)
		{
			value = initialValue ? 1 : 0;
		}

		public bool get()
		{
			return Volatile.Read(ref value) != 0;
		}

		public void set(bool newValue)
		{
			Volatile.Write(ref value, newValue ? 1 : 0);
		}
	}
}
