/*
 * Parses the string as HTML by installing the TagSoup parser, loaded by class name through the
 * configuration, as parent of a RepairingContentHandler filter. All other steps are inherited from
 * Parse.call.
 */
using IKVM.Runtime;
using java.lang;
using net.sf.saxon;
using net.sf.saxon.@event;
using net.sf.saxon.lib;
using net.sf.saxon.om;
using net.sf.saxon.trans;
using org.xml.sax;
using IKVM.Attributes;

namespace com.weldelia.functions.extfn
{
	public class ParseHtml : Parse
	{

		[LineNumberTable(16)]
		public ParseHtml()
		{
		}

		[LineNumberTable(new byte[]
	{
		159, 169, 109, 104, 240, 69, 102, 108, 103, 103,
		103, 109
	})]
		[Throws(new string[]
		{
			"net.sf.saxon.trans.XPathException"
		})]
		protected internal override void setXMLReader(Configuration config, ParseOptions options)
		{
			object instance = config.getInstance("org.ccil.cowan.tagsoup.Parser", null);
			// A class that loads but isn't an XMLReader raises an XPathException before any
			// parsing begins.
			if (!(instance is XMLReader))
			{
				string message = "Loaded org.ccil.cowan.tagsoup.Parser, but it is not an XMLReader";
				throw new XPathException(message);

			}
			RepairingContentHandler repairingContentHandler = new RepairingContentHandler();
			((XMLFilter)repairingContentHandler).setParent((XMLReader)instance);
			options.setXMLReader(repairingContentHandler);
			options.setDTDValidationMode(4);
			options.setSchemaValidationMode(4);
			// This runs after Parse.call has set its own rule, so it replaces that rule and no
			// element has whitespace stripped.
			options.setSpaceStrippingRule(NoElementsSpaceStrippingRule.getInstance());
		}
	}
}
