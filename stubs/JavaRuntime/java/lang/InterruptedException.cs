// Replacement for the Java runtime (IKVM + JDK): java.lang.InterruptedException, thrown when a waiting thread is interrupted.

using System.Runtime.Serialization;

namespace java.lang
{
	[global::System.Serializable]
	public class InterruptedException : Exception
	{
		public InterruptedException(string message)
			: base(message)
		{
		}

		protected InterruptedException(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
		}
	}
}
