namespace TalbeRix.SalesForce
{
    using System.Xml.Serialization;

    /// <summary>The description of an object type: its fields.</summary>
    [XmlType(Namespace = "urn:partner.soap.sforce.com")]
    public class DescribeSObjectResult
    {
        public string name;

        [XmlElement("fields")]
        public Field[] fields;
    }
}
