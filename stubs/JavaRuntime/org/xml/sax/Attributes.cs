// Replacement for the Java runtime (JDK): org.xml.sax.Attributes, the attributes of an element as a SAX parser reports them.

namespace org.xml.sax
{
	public interface Attributes
	{
		int getLength();

		string getURI(int index);

		string getLocalName(int index);

		string getQName(int index);

		string getValue(int index);
	}
}
