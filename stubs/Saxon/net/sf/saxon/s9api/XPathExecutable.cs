// Replacement for Saxon's API over XPath2: net.sf.saxon.s9api.XPathExecutable, a compiled XPath expression.

namespace net.sf.saxon.s9api
{
	public class XPathExecutable : java.lang.Object
	{
		private readonly XPathPlan plan;

		internal XPathExecutable(XPathPlan plan)
		{
			this.plan = plan;
		}

		// A selector to evaluate the expression once or more, each with its own context item and variables.
		public virtual XPathSelector load()
		{
			return new XPathSelector(plan);
		}
	}
}
