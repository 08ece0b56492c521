// Replacement for Saxon's API over XPath2: net.sf.saxon.type.SchemaComponent, the base the SchemaType fragment names; the program calls none of its members.

namespace net.sf.saxon.type
{
	public interface SchemaComponent
	{
	}
}
