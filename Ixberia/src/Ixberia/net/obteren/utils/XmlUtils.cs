using System.IO;
using System.Xml;

namespace Ixberia.net.obteren.utils;

public static class XmlUtils
{
    /// <summary>
    /// Create an XmlDocument that will not resolve Urls.
    /// </summary>
    /// <returns>Resultant XmlDocument.</returns>
    public static XmlDocument CreateXmlDocument()
    {
        // With a null resolver, external DTDs and entities are never fetched while loading.
        return new XmlDocument
                   {
                       XmlResolver = null
                   };
    }

    /// <summary>
    /// Create an XmlTextReader that does not allow Dtds to supply entities.
    /// </summary>
    /// <param name="stream">The stream pointing to the XML text.</param>
    /// <returns>The XmlTextReader created.</returns>
    public static XmlTextReader CreateXmlTextReader(Stream stream)
    {
        // Any DOCTYPE in the input makes reading throw an XmlException instead of being processed.
        return new XmlTextReader(stream)
                   {
                       DtdProcessing = DtdProcessing.Prohibit
                   };
    }
}
