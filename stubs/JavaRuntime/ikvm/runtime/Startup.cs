// Replacement for the Java runtime (IKVM + JDK): ikvm.runtime.Startup, the registration of an assembly with the boot class loader.

namespace ikvm.runtime
{
	public static class Startup
	{
		// IKVM lets the boot class loader find the classes of the assembly by their Java names. Class.forName here
		// searches every assembly loaded in the domain, the registering one among them, so there is nothing to add.
		public static void addBootClassPathAssemby(global::System.Reflection.Assembly assembly)
		{
		}
	}
}
