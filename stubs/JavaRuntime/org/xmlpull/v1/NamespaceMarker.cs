// Replacement for the XmlPull API that the JDK-era code named: the org.xmlpull.v1 namespace, which converted files name in a using.

namespace org.xmlpull.v1
{
	// Gives the namespace a type so that "using org.xmlpull.v1;" compiles; nothing in it is called.
	internal static class NamespaceMarker
	{
	}
}
