namespace TalbeRix.SalesForce
{
    using System.Xml.Serialization;

    /// <summary>What a login gives: the address of the user's instance and the session.</summary>
    [XmlType(Namespace = "urn:partner.soap.sforce.com")]
    public class LoginResult
    {
        public string serverUrl;

        public string sessionId;
    }
}
