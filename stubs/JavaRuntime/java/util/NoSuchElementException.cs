// Replacement for the Java runtime (JDK): java.util.NoSuchElementException.

namespace java.util
{
	[global::System.Serializable]
	public class NoSuchElementException : java.lang.RuntimeException
	{
		public NoSuchElementException()
		{
		}

		public NoSuchElementException(string message)
			: base(message)
		{
		}
	}
}
