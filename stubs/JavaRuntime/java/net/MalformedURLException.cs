// Replacement for the Java runtime (JDK): java.net.MalformedURLException, thrown for a URL that cannot be parsed.

using System.Runtime.Serialization;

namespace java.net
{
	[global::System.Serializable]
	public class MalformedURLException : java.io.IOException
	{
		public MalformedURLException(string message)
			: base(message)
		{
		}

		protected MalformedURLException(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
		}
	}
}
