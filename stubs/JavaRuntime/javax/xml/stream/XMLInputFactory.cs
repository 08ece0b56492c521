// Replacement for the Java runtime (JDK): javax.xml.stream.XMLInputFactory, making pull parsers (over System.Xml.XmlReader).

using System.Xml;

namespace javax.xml.stream
{
	/// <summary>
	/// Only the DTD and external-entity properties are taken, while the JDK also takes
	/// IS_NAMESPACE_AWARE, IS_COALESCING and more; the readers made here skip comments, which JDK
	/// readers report as COMMENT events.
	/// </summary>
	public class XMLInputFactory : java.lang.Object
	{
		public const string SUPPORT_DTD = "javax.xml.stream.supportDTD";

		public const string IS_SUPPORTING_EXTERNAL_ENTITIES = "javax.xml.stream.isSupportingExternalEntities";

		private bool supportDtd = true;

		private bool externalEntities = false;

		protected XMLInputFactory()
		{
		}

		public static XMLInputFactory newInstance()
		{
			return new XMLInputFactory();
		}

		public virtual void setProperty(string name, object value)
		{
			bool flag = value is java.lang.Boolean b ? b.booleanValue() : value is bool v && v;
			switch (name)
			{
				case SUPPORT_DTD:
					supportDtd = flag;
					break;
				case IS_SUPPORTING_EXTERNAL_ENTITIES:
					externalEntities = flag;
					break;
				default:
					throw new java.lang.IllegalArgumentException("Property " + name + " is not supported");
			}
		}

		public virtual XMLStreamReader createXMLStreamReader(javax.xml.transform.Source source)
		{
			var settings = new XmlReaderSettings();
			settings.DtdProcessing = supportDtd ? DtdProcessing.Parse : DtdProcessing.Prohibit;
			settings.XmlResolver = externalEntities ? new XmlUrlResolver() : null;
			settings.IgnoreComments = true;
			org.xml.sax.InputSource input;
			if (source is javax.xml.transform.stream.StreamSource streamSource)
			{
				if (streamSource.getInputStream() != null)
				{
					input = new org.xml.sax.InputSource(streamSource.getInputStream());
				}
				else
				{
					input = new org.xml.sax.InputSource(streamSource.getSystemId());
				}
			}
			else if (source is javax.xml.transform.sax.SAXSource saxSource && saxSource.getInputSource() != null)
			{
				input = saxSource.getInputSource();
			}
			else
			{
				throw new java.lang.UnsupportedOperationException("Source type not supported: " + (source == null ? "null" : source.GetType().FullName));
			}
			try
			{
				return new SystemXmlStreamReader(org.xml.sax.helpers.SystemXmlReader.open(input, settings));
			}
			catch (java.io.IOException e)
			{
				throw new XMLStreamException(e.getMessage(), e);
			}
		}
	}
}
