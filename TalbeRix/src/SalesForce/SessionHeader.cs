namespace TalbeRix.SalesForce
{
    using System.Web.Services.Protocols;
    using System.Xml.Serialization;

    /// <summary>The SOAP header that names the session of a login.</summary>
    [XmlType(Namespace = "urn:partner.soap.sforce.com")]
    [XmlRoot(Namespace = "urn:partner.soap.sforce.com", IsNullable = false)]
    public class SessionHeader : SoapHeader
    {
        public string sessionId;
    }
}
