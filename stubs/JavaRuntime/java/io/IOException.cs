// Replacement for the Java runtime (JDK): java.io.IOException (minimal; owned by slice D).

namespace java.io
{
	[global::System.Serializable]
	public class IOException : java.lang.Exception
	{
		public IOException(string message)
			: base(message)
		{
		}

		public IOException(string message, global::System.Exception cause)
			: base(message, cause)
		{
		}
	}
}
