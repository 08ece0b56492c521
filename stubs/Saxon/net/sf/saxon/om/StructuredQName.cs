// Replacement for Saxon's API over XPath2: net.sf.saxon.om.StructuredQName, named by the members of the SchemaType fragment; the program calls none of its own.

namespace net.sf.saxon.om
{
	public sealed class StructuredQName : java.lang.Object
	{
		private StructuredQName()
		{
		}
	}
}
