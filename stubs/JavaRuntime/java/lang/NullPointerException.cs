// Replacement for the Java runtime (IKVM + JDK): java.lang.NullPointerException, thrown on a null reference.

using System.Runtime.Serialization;

namespace java.lang
{
	[global::System.Serializable]
	public class NullPointerException : RuntimeException
	{
		public NullPointerException()
		{
		}

		public NullPointerException(string message)
			: base(message)
		{
		}

		protected NullPointerException(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
		}
	}
}
