// Replacement for the Java runtime (JDK): javax.xml.parsers.SAXParserFactory, making SAX parsers (over System.Xml) with the features set on it.

using System.Collections.Generic;
using SystemXmlReader = org.xml.sax.helpers.SystemXmlReader;

namespace javax.xml.parsers
{
	public class SAXParserFactory : java.lang.Object
	{
		private readonly Dictionary<string, bool> features = new Dictionary<string, bool>();

		private bool namespaceAware;

		protected SAXParserFactory()
		{
		}

		public static SAXParserFactory newInstance()
		{
			return new SAXParserFactory();
		}

		public virtual void setNamespaceAware(bool awareness)
		{
			namespaceAware = awareness;
		}

		// Only false can be had: System.Xml does not process XInclude.
		public virtual void setXIncludeAware(bool state)
		{
			if (state)
			{
				throw new java.lang.UnsupportedOperationException("XInclude is not supported");
			}
		}

		public virtual void setFeature(string name, bool value)
		{
			SystemXmlReader.checkFeature(name, value);
			features[name] = value;
		}

		public virtual SAXParser newSAXParser()
		{
			Dictionary<string, bool> parserFeatures = SystemXmlReader.defaultFeatures(namespaceAware);
			foreach (KeyValuePair<string, bool> feature in features)
			{
				parserFeatures[feature.Key] = feature.Value;
			}
			return new SAXParser(new SystemXmlReader(parserFeatures));
		}
	}
}
