namespace TalbeRix.SalesForce
{
    using System.Xml.Serialization;

    /// <summary>A field of an object type: its name and its type.</summary>
    [XmlType(Namespace = "urn:partner.soap.sforce.com")]
    public class Field
    {
        public string name;

        public fieldType type;
    }
}
