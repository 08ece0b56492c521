// Replacement for Saxon's API over XPath2: net.sf.saxon.om.AtomicSequence, named by the members of the SchemaType fragment; the program calls none of its own.

namespace net.sf.saxon.om
{
	public interface AtomicSequence
	{
	}
}
