// Replacement for the Java runtime (JDK): the javax.xml.xpath namespace, which converted files name in a using.

namespace javax.xml.xpath
{
	// Gives the namespace a type so that "using javax.xml.xpath;" compiles; nothing in it is called.
	internal static class NamespaceMarker
	{
	}
}
