// Replacement for Saxon's API over XPath2: net.sf.saxon.Configuration, the settings and schemas a Processor works with.

using System.Xml.Schema;

namespace net.sf.saxon
{
	public class Configuration : java.lang.Object
	{
		private readonly java.util.HashMap properties = new java.util.HashMap();

		// The schemas documents are validated against (those a licensed edition has taken in); empty here.
		internal readonly XmlSchemaSet schemas = new XmlSchemaSet();

		public Configuration()
		{
		}

		// Sets a feature by its URI (http://saxon.sf.net/feature/...). XPath2 reports no warnings, so
		// suppressXPathWarnings holds whatever its value.
		public virtual void setConfigurationProperty(string name, object value)
		{
			if (name == null || !name.StartsWith("http://saxon.sf.net/feature/", global::System.StringComparison.Ordinal))
			{
				throw new java.lang.IllegalArgumentException("Unknown configuration property " + name);
			}
			properties.put(name, value);
		}

		// HE: the edition without schema processing.
		public virtual string getEditionCode()
		{
			return "HE";
		}
	}
}
