// Replacement for the Java runtime (JDK): javax.xml.bind.Marshaller, which writes objects of the classes of its
// context as XML.

namespace javax.xml.bind
{
	public interface Marshaller
	{
		void marshal(object jaxbElement, java.io.Writer writer);
	}
}
