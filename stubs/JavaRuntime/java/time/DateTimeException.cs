// Replacement for the Java runtime (JDK): java.time.DateTimeException, thrown for a date or time that cannot be made or read.

using System.Runtime.Serialization;

namespace java.time
{
	[global::System.Serializable]
	public class DateTimeException : java.lang.RuntimeException
	{
		public DateTimeException(string message)
			: base(message)
		{
		}

		public DateTimeException(string message, global::System.Exception cause)
			: base(message, cause)
		{
		}

		protected DateTimeException(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
		}
	}
}
