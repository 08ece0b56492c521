// Replacement for the Java runtime (JDK): org.w3c.dom.Element.

namespace org.w3c.dom
{
	public interface Element : Node
	{

		NodeList getElementsByTagName(string name);
	}
}
