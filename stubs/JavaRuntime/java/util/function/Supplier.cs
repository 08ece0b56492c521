// Replacement for the Java runtime (JDK): java.util.function.Supplier.

namespace java.util.function
{
	public interface Supplier
	{
		object get();
	}
}
