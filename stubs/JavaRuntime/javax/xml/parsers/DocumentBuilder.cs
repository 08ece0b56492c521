// Replacement for the Java runtime (JDK): javax.xml.parsers.DocumentBuilder, parsing XML into a DOM tree (a System.Xml.XmlDocument).

using System.Collections.Generic;
using System.Xml;
using SystemXmlReader = org.xml.sax.helpers.SystemXmlReader;

namespace javax.xml.parsers
{
	/// <summary>
	/// Unlike the JDK, only the InputStream parse is public, and comment nodes are dropped from the
	/// tree, which the JDK keeps by default.
	/// </summary>
	public class DocumentBuilder : java.lang.Object
	{
		private readonly Dictionary<string, bool> features;

		internal DocumentBuilder(Dictionary<string, bool> features)
		{
			this.features = features;
		}

		private org.w3c.dom.Document parse(org.xml.sax.InputSource input)
		{
			if (input == null)
			{
				throw new java.lang.IllegalArgumentException("InputSource cannot be null");
			}
			var document = new XmlDocument();
			document.PreserveWhitespace = true;
			try
			{
				using (XmlReader reader = SystemXmlReader.open(input, SystemXmlReader.settings(features)))
				{
					document.Load(reader);
				}
			}
			catch (XmlException e)
			{
				throw SystemXmlReader.parseException(e, input.getSystemId());
			}
			return (org.w3c.dom.Document)org.w3c.dom.DomNode.wrap(document);
		}

		public virtual org.w3c.dom.Document parse(java.io.InputStream @is)
		{
			if (@is == null)
			{
				throw new java.lang.IllegalArgumentException("InputStream cannot be null");
			}
			return parse(new org.xml.sax.InputSource(@is));
		}
	}
}
