// Replacement for the Java runtime (IKVM + JDK): java.lang.LinkageError, the root of the class linkage errors.

using System.Runtime.Serialization;

namespace java.lang
{
	[global::System.Serializable]
	public class LinkageError : Error
	{
		public LinkageError()
		{
		}

		public LinkageError(string message)
			: base(message)
		{
		}

		protected LinkageError(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
		}
	}
}
