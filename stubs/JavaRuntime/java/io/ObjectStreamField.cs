// Replacement for the Java runtime (JDK): java.io.ObjectStreamField, named by converted classes' using lines only.

namespace java.io
{
	public class ObjectStreamField : java.lang.Object
	{
	}
}
