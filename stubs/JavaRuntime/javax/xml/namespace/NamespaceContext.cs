// Replacement for the Java runtime (JDK): javax.xml.namespace.NamespaceContext, implemented by the project's XML data sources.

namespace javax.xml.@namespace
{
	public interface NamespaceContext
	{
		string getNamespaceURI(string prefix);

		string getPrefix(string namespaceURI);

		java.util.Iterator getPrefixes(string namespaceURI);
	}
}
