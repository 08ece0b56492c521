// Replacement for the Java runtime (JDK): java.util.EmptyStackException, thrown by Stack.peek and pop.

namespace java.util
{
	[global::System.Serializable]
	public class EmptyStackException : java.lang.RuntimeException
	{
		public EmptyStackException()
		{
		}
	}
}
