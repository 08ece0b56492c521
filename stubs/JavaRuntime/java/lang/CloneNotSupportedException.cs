// Replacement for the Java runtime (IKVM + JDK): java.lang.CloneNotSupportedException, thrown when an object cannot be cloned.

using System.Runtime.Serialization;

namespace java.lang
{
	[global::System.Serializable]
	public class CloneNotSupportedException : Exception
	{
		public CloneNotSupportedException(string message)
			: base(message)
		{
		}

		protected CloneNotSupportedException(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
		}
	}
}
