// Replacement for the Java runtime (JDK): javax.xml.parsers.DocumentBuilderFactory, making DOM parsers (over System.Xml.XmlDocument).

using System.Collections.Generic;
using SystemXmlReader = org.xml.sax.helpers.SystemXmlReader;

namespace javax.xml.parsers
{
	public class DocumentBuilderFactory : java.lang.Object
	{
		private readonly Dictionary<string, bool> features = new Dictionary<string, bool>();

		private bool namespaceAware;

		protected DocumentBuilderFactory()
		{
		}

		public static DocumentBuilderFactory newInstance()
		{
			return new DocumentBuilderFactory();
		}

		public virtual void setNamespaceAware(bool awareness)
		{
			namespaceAware = awareness;
		}

		public virtual void setFeature(string name, bool value)
		{
			try
			{
				SystemXmlReader.checkFeature(name, value);
			}
			catch (org.xml.sax.SAXException e)
			{
				throw new ParserConfigurationException(e.getMessage());
			}
			features[name] = value;
		}

		public virtual DocumentBuilder newDocumentBuilder()
		{
			Dictionary<string, bool> parserFeatures = SystemXmlReader.defaultFeatures(namespaceAware);
			foreach (KeyValuePair<string, bool> feature in features)
			{
				parserFeatures[feature.Key] = feature.Value;
			}
			return new DocumentBuilder(parserFeatures);
		}
	}
}
