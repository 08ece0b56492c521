// Replacement for Saxon's API over XPath2: stands in for com.weldelia.config.EnterpriseConfiguration, the configuration of
// the enterprise edition, with the members the engine calls (its copy in Obteren/src/com/weldelia needs the whole
// XSLT/XQuery processor and stays out of the build). Schema processing stays behind its licence check.

using System.IO;
using System.Xml;
using System.Xml.Schema;

namespace com.weldelia.config
{
	public sealed class EnterpriseConfiguration : net.sf.saxon.Configuration
	{
		// Schema processing: the licensed feature that taking in a schema needs.
		private const int SchemaProcessing = 1;

		// The features a verified licence grants; this replacement holds no means to verify a licence, so none.
		private int licensedFeatures;

		public EnterpriseConfiguration()
		{
		}

		// Takes the licence text; nothing here can verify it, so it is not read and grants no feature.
		public void supplyLicenseKey(java.io.BufferedReader reader)
		{
		}

		public override string getEditionCode()
		{
			return "EE";
		}

		// Reads and compiles the schema document (SchemaException if it is not a valid schema), then takes it in,
		// which needs the licence's schema processing feature.
		public void addSchemaSource(javax.xml.transform.Source source)
		{
			var schema = new XmlSchemaSet();
			try
			{
				using (XmlReader reader = XmlReader.Create(open(source), new XmlReaderSettings { DtdProcessing = DtdProcessing.Ignore }, source.getSystemId()))
				{
					schema.Add(null, reader);
				}
				schema.Compile();
			}
			catch (System.Exception e) when (e is XmlException || e is XmlSchemaException)
			{
				throw new net.sf.saxon.type.SchemaException("Invalid schema: " + e.Message, e);
			}
			addSchema(schema);
		}

		private void addSchema(XmlSchemaSet schema)
		{
			checkLicensedFeature(SchemaProcessing, "schema processing");
			schemas.Add(schema);
			schemas.Compile();
		}

		private void checkLicensedFeature(int feature, string name)
		{
			if ((licensedFeatures & feature) == 0)
			{
				throw new net.sf.saxon.trans.LicenseException("No license has been verified. A license is needed to use " + name);
			}
		}

		// The bytes of a stream source or a SAX source's input (its stream, else the file or URL of its system id).
		private static Stream open(javax.xml.transform.Source source)
		{
			java.io.InputStream input = (source as javax.xml.transform.stream.StreamSource)?.getInputStream() ?? (source as javax.xml.transform.sax.SAXSource)?.getInputSource()?.getByteStream();
			if (input == null)
			{
				string systemId = source.getSystemId();
				input = systemId.IndexOf(':') > 1 ? new java.net.URL(systemId).openStream() : (java.io.InputStream)new java.io.FileInputStream(systemId);
			}
			var bytes = new MemoryStream();
			var buffer = new byte[8192];
			for (int n; (n = input.read(buffer, 0, buffer.Length)) > 0;)
			{
				bytes.Write(buffer, 0, n);
			}
			bytes.Position = 0;
			return bytes;
		}
	}
}
