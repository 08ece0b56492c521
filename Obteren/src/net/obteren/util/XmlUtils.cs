using System;
namespace net.obteren.util
{
    using TinyException = net.obteren.env.xml.TinyException;
    using SystemProperties = net.obteren.xmlreport.SystemProperties;

	using java.lang;
	using java.util.regex;

    using SAXParserFactory = javax.xml.parsers.SAXParserFactory;
    using XMLReader = org.xml.sax.XMLReader;
    using XMLReaderFactory = org.xml.sax.helpers.XMLReaderFactory;
	/**
	 * General purpose XML Utilities
	 */
	public class XmlUtils : java.lang.Object {

		// This is to prevent things like XML parsing bombs. See
		// https://docs.oracle.com/javase/tutorial/jaxp/limits/rules.html

		/**
		 * Creates a new SAXParserFactory with the proper security set.
		 * 
		 * @return the new configured SAXParserFactory
		 * @throws SAXException
		 *             if it can't disable DTD's
		 * @throws ParserConfigurationException
		 *             if it can't disable entities
		 */
		public static SAXParserFactory createSAXParserFactory() {
			SAXParserFactory factory = SAXParserFactory.newInstance();
            factory.setFeature("http://apache.org/xml/features/disallow-doctype-decl", true);
            string readerType = SystemProperties.props.getString("xml-reader-type");
            if (StringUtils.isNullOrEmpty(readerType) || readerType.Equals("xml")) {
                factory.setFeature("http://xml.org/sax/features/external-general-entities", false);
                factory.setFeature("http://xml.org/sax/features/external-parameter-entities", false);
            } else if (readerType.Equals("xerces")) {
                factory.setFeature("http://xerces.apache.org/xerces-j/features.html#external-general-entities", false);
                factory.setFeature("http://xerces.apache.org/xerces-j/features.html#external-parameter-entities", false);
            } else if (readerType.Equals("xerces2")) {
                factory.setFeature("http://xerces.apache.org/xerces2-j/features.html#external-general-entities", false);
                factory.setFeature("http://xerces.apache.org/xerces2-j/features.html#external-parameter-entities", false);
            }
            factory.setFeature("http://apache.org/xml/features/nonvalidating/load-external-dtd", false);
            factory.setXIncludeAware(false);
			return factory;
		}

		/**
		 * Creates a new XMLReader with the proper security set.
		 * 
		 * @return the new configured XMLReader
		 * @throws SAXException
		 *             if it can't disable DTD's or entities
		 */
		public static XMLReader createXMLReader() {
			XMLReader returnVal = XMLReaderFactory.createXMLReader();
			returnVal.setFeature("http://apache.org/xml/features/disallow-doctype-decl", true);
			returnVal.setFeature("http://xml.org/sax/features/external-general-entities", false);
			returnVal.setFeature("http://xml.org/sax/features/external-parameter-entities", false);
			return returnVal;
		}

		private static string invalidXmlChars = "[^\\u0009\\u000A\\u000D\\u0020-\\uD7FF\\uE000-\\uFFFD\\uD800-\\uDBFF\\uDC00-\\uDFFF]";
		private static Pattern patternInvalidXml = Pattern.compile(invalidXmlChars);

		/**
		 * Ensure the text is valid
		 * 
		 * @param text
		 * @throws TinyException
		 *             if the text contains invalid XML chars
		 */
		public static void validateText(string text) {
            if (patternInvalidXml.matcher(text).find())
				throw new TinyException("Invalid XML character(s) in the text " + text);
		}
	}
}
