using System;
using java.io;
using org.w3c.dom;

namespace com.itextpdf.licensekey.util
{
	/// <summary>
	/// Reads a licence file (XML) into its document; a file that is not XML is a corrupted licence.
	/// </summary>
	public class XmlWorker : java.lang.Object
	{
		private readonly Document document;

		public XmlWorker(InputStream stream)
		{
			try
			{
				document = javax.xml.parsers.DocumentBuilderFactory.newInstance().newDocumentBuilder().parse(stream);
			}
			catch (Exception)
			{
				throw new LicenseKeyException(LicenseKeyException.corruptedLicenseFileMessage);
			}
		}

		public virtual Element getDocumentElement()
		{
			return document.getDocumentElement();
		}
	}
}
