// Replacement for the Java runtime (IKVM + JDK): the IKVM.Internal namespace (the IKVM runtime internals), which converted files name in a using.

namespace IKVM.Internal
{
	// Gives the namespace a type so that "using IKVM.Internal;" compiles; nothing in it is called.
	internal static class NamespaceMarker
	{
	}
}
