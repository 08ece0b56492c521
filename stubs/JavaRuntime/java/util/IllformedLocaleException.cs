// Replacement for the Java runtime (JDK): java.util.IllformedLocaleException, thrown for a locale tag Locale.Builder does not accept.

using System.Runtime.Serialization;

namespace java.util
{
	[global::System.Serializable]
	public class IllformedLocaleException : java.lang.RuntimeException
	{
		public IllformedLocaleException(string message)
			: base(message)
		{
		}

		protected IllformedLocaleException(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
		}
	}
}
