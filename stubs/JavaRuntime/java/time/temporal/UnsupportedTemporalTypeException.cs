// Replacement for the Java runtime (JDK): java.time.temporal.UnsupportedTemporalTypeException, thrown for a field or unit a temporal lacks.

using System.Runtime.Serialization;

namespace java.time.temporal
{
	[global::System.Serializable]
	public class UnsupportedTemporalTypeException : DateTimeException
	{
		public UnsupportedTemporalTypeException(string message)
			: base(message)
		{
		}

		protected UnsupportedTemporalTypeException(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
		}
	}
}
