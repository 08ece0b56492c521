// Replacement for Saxon's API over XPath2: net.sf.saxon.s9api.XdmEmptySequence, the sequence of no items.

using System.Collections.Generic;

namespace net.sf.saxon.s9api
{
	public sealed class XdmEmptySequence : XdmValue
	{
		private static readonly XdmEmptySequence instance = new XdmEmptySequence();

		private XdmEmptySequence()
			: base(new List<XdmItem>())
		{
		}

		public static XdmEmptySequence getInstance()
		{
			return instance;
		}
	}
}
