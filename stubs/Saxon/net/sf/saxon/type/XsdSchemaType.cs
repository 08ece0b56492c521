// Replacement for Saxon's API over XPath2: the SchemaType of a node, from the System.Xml.Schema type its validation gave it.

using System.Xml.Schema;
using System.Xml.XPath;

namespace net.sf.saxon.type
{
	internal sealed class XsdSchemaType : java.lang.Object, SchemaType
	{
		private static readonly XsdSchemaType untyped = new XsdSchemaType(null, "untyped");

		private static readonly XsdSchemaType untypedAtomic = new XsdSchemaType(XmlSchemaType.GetBuiltInSimpleType(XmlTypeCode.UntypedAtomic), null);

		// The System.Xml.Schema type; null for xs:untyped, which System.Xml.Schema does not have.
		private readonly XmlSchemaType type;

		private readonly string name;

		private XsdSchemaType(XmlSchemaType type, string name)
		{
			this.type = type;
			this.name = name;
		}

		// The type of an element or attribute: the one schema validation gave it, else xs:untyped (elements) or
		// xs:untypedAtomic (attributes); null for other nodes.
		internal static XsdSchemaType of(XPathNavigator node)
		{
			if (node.NodeType != XPathNodeType.Element && node.NodeType != XPathNodeType.Attribute)
			{
				return null;
			}
			IXmlSchemaInfo info = node.SchemaInfo;
			if (info != null && info.Validity == XmlSchemaValidity.Valid && info.SchemaType != null)
			{
				return new XsdSchemaType(info.SchemaType, null);
			}
			return node.NodeType == XPathNodeType.Element ? untyped : untypedAtomic;
		}

		// The local name of the type; null for an anonymous type.
		public string getName()
		{
			if (type == null)
			{
				return name;
			}
			return type.QualifiedName.IsEmpty ? null : type.QualifiedName.Name;
		}

		public bool isComplexType()
		{
			return type == null || type is XmlSchemaComplexType;
		}

		// The members below are not called by the program.
		private static java.lang.UnsupportedOperationException notProvided()
		{
			return new java.lang.UnsupportedOperationException("Not provided by the replacement of Saxon's API");
		}

		public int getFingerprint() => throw notProvided();

		public bool isSimpleType() => throw notProvided();

		public SchemaType getBaseType() => throw notProvided();

		public bool isSameType(SchemaType st) => throw notProvided();

		public string getEQName() => throw notProvided();

		public net.sf.saxon.om.StructuredQName getStructuredQName() => throw notProvided();

		public string getDescription() => throw notProvided();

		public net.sf.saxon.om.AtomicSequence atomize(net.sf.saxon.om.NodeInfo ni) => throw notProvided();

		public bool isIdType() => throw notProvided();

		public bool isIdRefType() => throw notProvided();

		public int getBlock() => throw notProvided();

		public void checkTypeDerivationIsOK(SchemaType st, int i) => throw notProvided();

		public int getDerivationMethod() => throw notProvided();

		public string getTargetNamespace() => throw notProvided();

		public string getDisplayName() => throw notProvided();

		public bool isAnonymousType() => throw notProvided();

		public bool isAtomicType() => throw notProvided();

		public SchemaType getNearestNamedType() => throw notProvided();

		public int getFinalProhibitions() => throw notProvided();

		public bool allowsDerivation(int i) => throw notProvided();

		public void analyzeContentExpression(net.sf.saxon.expr.Expression e, int i) => throw notProvided();

		public string getSystemId() => throw notProvided();
	}
}
