namespace TalbeRix.SalesForce
{
    using System.Xml.Serialization;

    /// <summary>A page of a query's records: done when it is the last; queryLocator asks for the next.</summary>
    [XmlType(Namespace = "urn:partner.soap.sforce.com")]
    public class QueryResult
    {
        public bool done;

        [XmlElement(IsNullable = true)]
        public string queryLocator;

        [XmlElement("records")]
        public sObject[] records;

        /// <summary>The number of records of the whole query.</summary>
        public int size;
    }
}
