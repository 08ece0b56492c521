namespace TalbeRix.SalesForce
{
    using System.Xml;
    using System.Xml.Serialization;

    /// <summary>A record: its object type and its fields as elements (sf:Name, sf:Account...).</summary>
    [XmlType(Namespace = "urn:sobject.partner.soap.sforce.com")]
    public class sObject
    {
        public string type;

        [XmlAnyElement]
        public XmlElement[] Any;
    }
}
