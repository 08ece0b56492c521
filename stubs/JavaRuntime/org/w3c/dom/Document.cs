// Replacement for the Java runtime (JDK): org.w3c.dom.Document.

namespace org.w3c.dom
{
	public interface Document : Node
	{
		Element getDocumentElement();
	}
}
