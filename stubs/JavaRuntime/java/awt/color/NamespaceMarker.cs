// Replacement for the Java runtime (JDK): the java.awt.color namespace, which converted files name in a using.

namespace java.awt.color
{
	// Gives the namespace a type so that "using java.awt.color;" compiles; nothing in it is called.
	internal static class NamespaceMarker
	{
	}
}
