// Replacement for the Java runtime (IKVM + JDK): the cli namespace (IKVM's view of .NET types), which converted files name in a using.

namespace cli
{
	// Gives the namespace a type so that "using cli;" compiles; nothing in it is called.
	internal static class NamespaceMarker
	{
	}
}
