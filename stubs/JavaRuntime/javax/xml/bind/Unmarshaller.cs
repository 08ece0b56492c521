// Replacement for the Java runtime (JDK): javax.xml.bind.Unmarshaller, which reads XML into objects of the classes
// of its context.

namespace javax.xml.bind
{
	public interface Unmarshaller
	{
		UnmarshallerHandler getUnmarshallerHandler();

		object unmarshal(javax.xml.stream.XMLStreamReader reader);
	}
}
