// Replacement for Saxon's API over XPath2: net.sf.saxon.s9api.XPathSelector, the evaluation of a compiled expression with a context item and variables.

using System.Collections.Generic;
using System.Xml;

namespace net.sf.saxon.s9api
{
	public class XPathSelector : java.lang.Object
	{
		private readonly XPathPlan plan;

		private XdmItem contextItem;

		private readonly Dictionary<XmlQualifiedName, XdmValue> variables = new Dictionary<XmlQualifiedName, XdmValue>();

		internal XPathSelector(XPathPlan plan)
		{
			this.plan = plan;
		}

		public virtual void setContextItem(XdmItem item)
		{
			contextItem = item;
		}

		public virtual void setVariable(QName name, XdmValue value)
		{
			variables[new XmlQualifiedName(name.getLocalName(), name.getNamespaceURI())] = value;
		}

		public virtual XdmValue evaluate()
		{
			return XdmValue.wrap(plan.evaluate(contextItem, variables));
		}
	}
}
