// Replacement for the Java runtime (JDK): java.io.EOFException, thrown when input ends before a value is read whole.

using System.Runtime.Serialization;

namespace java.io
{
	[global::System.Serializable]
	public class EOFException : IOException
	{
		public EOFException()
		{
		}

		public EOFException(string message)
			: base(message)
		{
		}

		protected EOFException(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
		}
	}
}
