/*
 * Builds a PreparedSchema for the XML Schema instance namespace in code, declaring four global
 * attributes with built-in types: a QName, a boolean, an anyURI and a list of anyURI values. Each
 * declaration takes its name from StandardNames by fingerprint and is added to one
 * SingleNamespaceSchema, which is returned.
 */
using System.Runtime.CompilerServices;
using net.sf.saxon.om;
using net.sf.saxon.s9api;
using net.sf.saxon.type;

namespace com.weldelia.ee.schema.sdoc
{
	/// <summary>
	/// This class builds the definitions for the XSI Namespace to save parsing its schema document, often obtained from the W3C over the network.    
	/// </summary>
	public class XSINamespaceSchema : java.lang.Object
	{
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static PreparedSchema buildSchema(com.weldelia.config.EnterpriseConfiguration config)
		{
			SingleNamespaceSchema xsi = new SingleNamespaceSchema(config, "http://www.w3.org/2001/XMLSchema-instance");
			// Each of the four declarations follows the same steps: create it, name it by
			// fingerprint, set its type and add it to the schema.
			AttributeDecl typeAtt = new AttributeDecl(xsi.getConfiguration(), true);
			typeAtt.setAttributeName(StandardNames.getStructuredQName(641));
			typeAtt.setSimpleType(BuiltInAtomicType.QNAME);
			xsi.addAttributeDecl(typeAtt);
			AttributeDecl nilAtt = new AttributeDecl(xsi.getConfiguration(), true);
			nilAtt.setAttributeName(StandardNames.getStructuredQName(642));
			nilAtt.setSimpleType(BuiltInAtomicType.BOOLEAN);
			xsi.addAttributeDecl(nilAtt);
			AttributeDecl locAtt = new AttributeDecl(xsi.getConfiguration(), true);
			locAtt.setAttributeName(StandardNames.getStructuredQName(644));
			locAtt.setSimpleType(BuiltInAtomicType.ANY_URI);
			xsi.addAttributeDecl(locAtt);
			AttributeDecl noNamespaceLocAtt = new AttributeDecl(xsi.getConfiguration(), true);
			noNamespaceLocAtt.setAttributeName(StandardNames.getStructuredQName(643));
			// This attribute uses a list type instead of a single anyURI, so it takes
			// whitespace-separated URIs.
			noNamespaceLocAtt.setSimpleType(BuiltInListType.ANY_URIS);
			xsi.addAttributeDecl(noNamespaceLocAtt);
			return xsi;
		}
	}
}
