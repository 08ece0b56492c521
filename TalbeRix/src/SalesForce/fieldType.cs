/*
 * Lists the value types a field can report, serialized in the partner namespace; the @ prefix lets
 * C# keywords such as string, int and long serve as members that serialize under those exact
 * names.
 */
namespace TalbeRix.SalesForce
{
    using System.Xml.Serialization;

    /// <summary>The type of a field's values.</summary>
    [XmlType(Namespace = "urn:partner.soap.sforce.com")]
    public enum fieldType
    {
        @string,
        picklist,
        multipicklist,
        combobox,
        reference,
        base64,
        @boolean,
        currency,
        textarea,
        @int,
        @double,
        percent,
        phone,
        id,
        date,
        datetime,
        time,
        url,
        email,
        encryptedstring,
        datacategorygroupreference,
        location,
        address,
        anyType,
        complexvalue,
        @long,
    }
}
