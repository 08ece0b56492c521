namespace TalbeRix.SalesForce
{
    using System;
    using System.CodeDom.Compiler;
    using System.Xml.Serialization;

    /// <remarks />
    [GeneratedCode("System.Xml", "4.7.3056.0")]
    [Serializable]
    [XmlType(Namespace = "urn:partner.soap.sforce.com")]
    public enum DebugLevel
    {
        /// <remarks />
        None,

        /// <remarks />
        DebugOnly,

        /// <remarks />
        Db,
    }
}
