// Replacement for the Java runtime (JDK): javax.xml.bind.UnmarshallerHandler, a SAX content handler that builds
// the bound object from the events it receives.

namespace javax.xml.bind
{
	public interface UnmarshallerHandler : org.xml.sax.ContentHandler
	{
		object getResult();
	}
}
