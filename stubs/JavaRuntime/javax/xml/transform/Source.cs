// Replacement for the Java runtime (JDK): javax.xml.transform.Source, an XML input for a processor.

namespace javax.xml.transform
{
	public interface Source
	{
		string getSystemId();
	}
}
