// Replacement for Saxon's API over XPath2: net.sf.saxon.s9api.QName, a name with its namespace URI and prefix.

namespace net.sf.saxon.s9api
{
	public class QName : java.lang.Object
	{
		internal const string XS = "http://www.w3.org/2001/XMLSchema";

		public static readonly QName XS_STRING = new QName("xs", XS, "string");

		public static readonly QName XS_DATE = new QName("xs", XS, "date");

		public static readonly QName XS_DATE_TIME = new QName("xs", XS, "dateTime");

		private readonly string prefix;

		private readonly string uri;

		private readonly string localName;

		public QName(string prefix, string uri, string localName)
		{
			this.prefix = prefix ?? "";
			this.uri = uri ?? "";
			this.localName = localName;
		}

		// A name in no namespace.
		public QName(string localName)
			: this("", "", localName)
		{
		}

		// A lexical name whose prefix (or, unprefixed, the default namespace) is resolved against the namespaces in
		// scope on the element.
		public QName(string lexicalQName, XdmNode element)
		{
			int colon = lexicalQName.IndexOf(':');
			prefix = colon < 0 ? "" : lexicalQName.Substring(0, colon);
			localName = lexicalQName.Substring(colon + 1);
			uri = element.lookupNamespace(prefix);
			if (uri == null)
			{
				if (prefix.Length > 0)
				{
					throw new java.lang.IllegalArgumentException("Prefix '" + prefix + "' is not bound on the element");
				}
				uri = "";
			}
		}

		public virtual string getLocalName()
		{
			return localName;
		}

		public virtual string getPrefix()
		{
			return prefix;
		}

		public virtual string getNamespaceURI()
		{
			return uri;
		}

		// Equal names have the same namespace URI and local name, whatever their prefixes.
		public override bool equals(object obj)
		{
			return obj is QName other && other.uri == uri && other.localName == localName;
		}

		public override int hashCode()
		{
			return java.lang.String.instancehelper_hashCode(uri) ^ java.lang.String.instancehelper_hashCode(localName);
		}

		// The lexical form: prefix:local, or the local name alone.
		public override string toString()
		{
			return prefix.Length == 0 ? localName : prefix + ":" + localName;
		}
	}
}
