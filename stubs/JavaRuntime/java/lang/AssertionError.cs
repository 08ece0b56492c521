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

		public AssertionError(bool detailMessage)
			: base(detailMessage ? "true" : "false")
		{
		}

		public AssertionError(int detailMessage)
			: base(Integer.toString(detailMessage))
		{
		}

		public AssertionError(long detailMessage)
			: base(Long.toString(detailMessage))
		{
		}

		public AssertionError(double detailMessage)
			: base(Double.toString(detailMessage))
		{
		}

		public AssertionError(string message, global::System.Exception cause)
			: base(message, cause)
		{
		}

		protected AssertionError(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
		}
	}
}
