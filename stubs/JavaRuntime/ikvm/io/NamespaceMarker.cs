// Replacement for the Java runtime (IKVM + JDK): the ikvm.io namespace (IKVM stream bridges), which converted files name in a using.

namespace ikvm.io
{
	// Gives the namespace a type so that "using ikvm.io;" compiles; nothing in it is called.
	internal static class NamespaceMarker
	{
	}
}
