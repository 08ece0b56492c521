// Replacement for the Java runtime (IKVM + JDK): java.lang.NoSuchFieldError, thrown when a field is missing at link time.

using System.Runtime.Serialization;

namespace java.lang
{
	[global::System.Serializable]
	public class NoSuchFieldError : IncompatibleClassChangeError
	{
		protected NoSuchFieldError(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
		}
	}
}
