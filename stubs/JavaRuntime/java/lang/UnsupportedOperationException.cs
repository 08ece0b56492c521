// Replacement for the Java runtime (IKVM + JDK): java.lang.UnsupportedOperationException, thrown for an operation an object does not support.

using System.Runtime.Serialization;

namespace java.lang
{
	[global::System.Serializable]
	public class UnsupportedOperationException : RuntimeException
	{
		public UnsupportedOperationException()
		{
		}

		public UnsupportedOperationException(string message)
			: base(message)
		{
		}

		protected UnsupportedOperationException(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
		}
	}
}
