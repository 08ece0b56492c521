// Replacement for the Java runtime (JDK): org.w3c.dom.Node, a node of a DOM tree (over System.Xml.XmlNode).

namespace org.w3c.dom
{
	public interface Node
	{

		string getNodeValue();

		string getTextContent();

		NamedNodeMap getAttributes();
	}
}
