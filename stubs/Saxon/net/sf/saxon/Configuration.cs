// Replacement for Saxon's API over XPath2: net.sf.saxon.Configuration, the settings and schemas a Processor works with.

using System.Xml.Schema;

namespace net.sf.saxon
{
	public class Configuration : java.lang.Object
	{
		// The schemas documents are validated against (those a licensed edition has taken in); empty here.
		internal readonly XmlSchemaSet schemas = new XmlSchemaSet();

		public Configuration()
		{
		}

		// Sets a feature by its URI (http://saxon.sf.net/feature/...). The one the engine sets,
		// suppressXPathWarnings, holds whatever its value: XPath2 reports no warnings.
		public virtual void setConfigurationProperty(string name, object value)
		{
			if (name == null || !name.StartsWith("http://saxon.sf.net/feature/", global::System.StringComparison.Ordinal))
			{
				throw new java.lang.IllegalArgumentException("Unknown configuration property " + name);
			}
		}

		// HE: the edition without schema processing.
		public virtual string getEditionCode()
		{
			return "HE";
		}
	}
}
