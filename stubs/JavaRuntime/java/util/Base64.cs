// Replacement for the Java runtime (JDK): java.util.Base64, named by a converted class's using alias only (its encoders are not called).

namespace java.util
{
	public class Base64 : java.lang.Object
	{
		private Base64()
		{
		}
	}
}
