// Replacement for the Java runtime (JDK): java.security.Key, the base of the key interfaces.

namespace java.security
{
	public interface Key : java.io.Serializable.__Interface
	{
		string getAlgorithm();
	}
}
