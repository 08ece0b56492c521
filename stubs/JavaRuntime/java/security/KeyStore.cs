// Replacement for the Java runtime (JDK): java.security.KeyStore, named by the project only as the type of a null trust store.

namespace java.security
{
	public class KeyStore : java.lang.Object
	{
		protected KeyStore()
		{
		}
	}
}
