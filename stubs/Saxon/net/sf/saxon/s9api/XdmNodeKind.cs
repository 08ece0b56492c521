// Replacement for Saxon's API over XPath2: net.sf.saxon.s9api.XdmNodeKind, the seven kinds of node.

namespace net.sf.saxon.s9api
{
	[global::System.Serializable]
	public sealed class XdmNodeKind : java.lang.Enum
	{
		public static readonly XdmNodeKind DOCUMENT = new XdmNodeKind("DOCUMENT", 0);

		public static readonly XdmNodeKind ELEMENT = new XdmNodeKind("ELEMENT", 1);

		public static readonly XdmNodeKind ATTRIBUTE = new XdmNodeKind("ATTRIBUTE", 2);

		public static readonly XdmNodeKind TEXT = new XdmNodeKind("TEXT", 3);

		public static readonly XdmNodeKind COMMENT = new XdmNodeKind("COMMENT", 4);

		public static readonly XdmNodeKind PROCESSING_INSTRUCTION = new XdmNodeKind("PROCESSING_INSTRUCTION", 5);

		public static readonly XdmNodeKind NAMESPACE = new XdmNodeKind("NAMESPACE", 6);

		private XdmNodeKind(string name, int ordinal)
			: base(name, ordinal)
		{
		}

		internal static XdmNodeKind of(System.Xml.XPath.XPathNodeType type)
		{
			switch (type)
			{
				case System.Xml.XPath.XPathNodeType.Root:
					return DOCUMENT;
				case System.Xml.XPath.XPathNodeType.Element:
					return ELEMENT;
				case System.Xml.XPath.XPathNodeType.Attribute:
					return ATTRIBUTE;
				case System.Xml.XPath.XPathNodeType.Comment:
					return COMMENT;
				case System.Xml.XPath.XPathNodeType.ProcessingInstruction:
					return PROCESSING_INSTRUCTION;
				case System.Xml.XPath.XPathNodeType.Namespace:
					return NAMESPACE;
				default:
					return TEXT;
			}
		}
	}
}
