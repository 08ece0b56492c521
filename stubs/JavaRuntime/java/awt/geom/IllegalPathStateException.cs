// Replacement for the Java runtime (JDK): java.awt.geom.IllegalPathStateException, thrown by a path drawn before its first move.

namespace java.awt.geom
{
	[global::System.Serializable]
	public class IllegalPathStateException : java.lang.RuntimeException
	{
		public IllegalPathStateException(string s)
			: base(s)
		{
		}
	}
}
