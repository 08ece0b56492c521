/*
 * Immutable pairing of an XPath namespace prefix with its URL; a null prefix becomes an empty
 * string.
 */
using Ixberia.net.obteren.utils;

namespace OblaLor.net.obteren.datasource.xml
{
    public class XPathNamespace
    {
        public XPathNamespace(string prefix, string url)
        {
            Prefix = prefix ?? "";
            Url = url;
        }

        public string Prefix { get; }

        public string Url { get; }
    }
}
