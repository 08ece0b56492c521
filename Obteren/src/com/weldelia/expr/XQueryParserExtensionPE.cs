/*
 * XQuery syntax extension that uses the 3.1 reserved-namespace rule and parses type alias
 * declarations. A declaration consists of a name, a further expected token and an item type, and
 * it is registered with the package's type alias manager. The name is built with an empty default
 * namespace, matching the lookup in SaxonSyntaxExtension.parseExtendedItemType.
 */
using com.weldelia.pattern;
using IKVM.Attributes;
using IKVM.Runtime;
using net.sf.saxon.expr;
using net.sf.saxon.lib;
using net.sf.saxon.om;
using net.sf.saxon.pattern;
using net.sf.saxon.query;
using net.sf.saxon.type;
using net.sf.saxon.value;
using Sharpen;

namespace com.weldelia.expr
{
	public class XQueryParserExtensionPE : SaxonSyntaxExtension
	{
		[LineNumberTable(new byte[]
		{
			159, 159, 104
		})]
		public XQueryParserExtensionPE()
		{
		}

		[LineNumberTable(36)]
		protected internal virtual bool isReservedInQuery(string uri)
		{
			return NamespaceConstant.isReservedInQuery31(uri);
		}

		[LineNumberTable(new byte[]
		{
			159, 190, 102, 107, 119, 102, 103, 102, 103, 121
		})]
		public override void parseTypeAliasDeclaration(XQueryParser p)
		{
			p.nextToken();
			p.expect(201);
			StructuredQName qName = p.makeStructuredQName(p.getTokenizer().currentTokenValue, "");
			p.nextToken();
			p.expect(6);
			p.nextToken();
			ItemType itemType = p.parseItemType();
			p.getStaticContext().getPackageData().obtainTypeAliasManager()
				.registerTypeAlias(qName, itemType);
		}
	}
}
