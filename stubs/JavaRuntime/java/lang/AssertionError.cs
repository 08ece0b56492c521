// Replacement for the Java runtime (IKVM + JDK): java.lang.AssertionError, thrown when an assertion fails.

using System.Runtime.Serialization;

namespace java.lang
{
	[global::System.Serializable]
	public class AssertionError : Error
	{
		public AssertionError()
		{
		}

		// The detail is the text of the object; an exception given as the detail is also the cause.
		public AssertionError(object detailMessage)
			: base(detailMessage == null ? "null" : Object.instancehelper_toString(detailMessage), detailMessage as global::System.Exception)
		{
		}

		public AssertionError(int detailMessage)
			: base(Integer.toString(detailMessage))
		{
		}

		protected AssertionError(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
		}
	}
}
