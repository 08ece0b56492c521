// Replacement for the Java runtime (JDK): java.time.format.DateTimeParseException, thrown for text a DateTimeFormatter cannot parse.

using System.Runtime.Serialization;

namespace java.time.format
{
	[global::System.Serializable]
	public class DateTimeParseException : DateTimeException
	{
		/// <summary>
		/// Unlike Java, this stub has no getParsedString or getErrorIndex to read these.
		/// </summary>
		private readonly string parsedString;
		private readonly int errorIndex;

		public DateTimeParseException(string message, java.lang.CharSequence parsedData, int errorIndex)
			: base(message)
		{
			this.parsedString = parsedData.toString();
			this.errorIndex = errorIndex;
		}

		public DateTimeParseException(string message, java.lang.CharSequence parsedData, int errorIndex, global::System.Exception cause)
			: base(message, cause)
		{
			this.parsedString = parsedData.toString();
			this.errorIndex = errorIndex;
		}

		protected DateTimeParseException(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
		}
	}
}
