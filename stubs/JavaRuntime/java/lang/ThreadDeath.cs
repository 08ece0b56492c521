// Replacement for the Java runtime (IKVM + JDK): java.lang.ThreadDeath, thrown to stop a thread.

using System.Runtime.Serialization;

namespace java.lang
{
	[global::System.Serializable]
	public class ThreadDeath : Error
	{
		protected ThreadDeath(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
		}
	}
}
