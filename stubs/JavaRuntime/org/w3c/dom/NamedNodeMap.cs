// Replacement for the Java runtime (JDK): org.w3c.dom.NamedNodeMap, the attributes of an element by name.

namespace org.w3c.dom
{
	public interface NamedNodeMap
	{

		Node getNamedItem(string name);
	}
}
