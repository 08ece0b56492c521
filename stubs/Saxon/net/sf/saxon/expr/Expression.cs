// Replacement for Saxon's API over XPath2: net.sf.saxon.expr.Expression, named by the members of the SchemaType fragment; the program calls none of its own.

namespace net.sf.saxon.expr
{
	public abstract class Expression : java.lang.Object
	{
		private Expression()
		{
		}
	}
}
