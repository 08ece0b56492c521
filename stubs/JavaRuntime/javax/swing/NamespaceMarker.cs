// Replacement for the Java runtime (JDK): the javax.swing namespace, which converted files name in a using.

namespace javax.swing
{
	// Gives the namespace a type so that "using javax.swing;" compiles; nothing in it is called.
	internal static class NamespaceMarker
	{
	}
}
