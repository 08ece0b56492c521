// Replacement for the Java runtime (IKVM + JDK): java.lang.IndexOutOfBoundsException, thrown for an index outside a range.

using System.Runtime.Serialization;

namespace java.lang
{
	[global::System.Serializable]
	public class IndexOutOfBoundsException : RuntimeException
	{
		public IndexOutOfBoundsException()
		{
		}

		public IndexOutOfBoundsException(string message)
			: base(message)
		{
		}

		protected IndexOutOfBoundsException(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
		}
	}
}
