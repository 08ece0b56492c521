// Replacement for the Java runtime (IKVM + JDK): java.lang.NoClassDefFoundError, thrown when a class is missing at run time.

using System.Runtime.Serialization;

namespace java.lang
{
	[global::System.Serializable]
	public class NoClassDefFoundError : LinkageError
	{
		protected NoClassDefFoundError(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
		}
	}
}
