// Replacement for the Java runtime (JDK): java.util.NoSuchElementException, thrown past the last element.
// minimal; owned by slice B

using System.Runtime.Serialization;

namespace java.util
{
	[global::System.Serializable]
	public class NoSuchElementException : java.lang.RuntimeException
	{
		public NoSuchElementException()
		{
		}

		public NoSuchElementException(string message)
			: base(message)
		{
		}

		protected NoSuchElementException(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
		}
	}
}
