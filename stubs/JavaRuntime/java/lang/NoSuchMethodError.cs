// Replacement for the Java runtime (IKVM + JDK): java.lang.NoSuchMethodError, thrown when a method is missing at link time.

using System.Runtime.Serialization;

namespace java.lang
{
	[global::System.Serializable]
	public class NoSuchMethodError : IncompatibleClassChangeError
	{
		public NoSuchMethodError(string message)
			: base(message)
		{
		}

		protected NoSuchMethodError(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
		}
	}
}
