// Replacement for Saxon's API over XPath2: the NodeInfo of a node held as a System.Xml XPathNavigator.

using System.Xml.XPath;

namespace net.sf.saxon.om
{
	internal sealed class NavigatorNodeInfo : java.lang.Object, NodeInfo
	{
		internal readonly XPathNavigator navigator;

		internal NavigatorNodeInfo(XPathNavigator navigator)
		{
			this.navigator = navigator.Clone();
		}

		public net.sf.saxon.type.SchemaType getSchemaType()
		{
			return net.sf.saxon.type.XsdSchemaType.of(navigator);
		}
	}
}
