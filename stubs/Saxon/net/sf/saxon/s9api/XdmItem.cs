// Replacement for Saxon's API over XPath2: net.sf.saxon.s9api.XdmItem, one node or atomic value (a sequence of one).

using System.Collections.Generic;

namespace net.sf.saxon.s9api
{
	public abstract class XdmItem : XdmValue
	{
		internal XdmItem()
		{
		}

		internal override List<XdmItem> toList()
		{
			return new List<XdmItem> { this };
		}

		public override int size()
		{
			return 1;
		}

		public abstract string getStringValue();

		public virtual bool isAtomicValue()
		{
			return false;
		}

		// The item as XPath2 takes it: a navigator for a node, an XPath2 item for an atomic value.
		internal abstract System.Xml.XPath.XPathItem toXPathItem();
	}
}
