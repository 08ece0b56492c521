/*
 * Declares a deprecated parser interface whose readObject returns the next encodable object.
 */
namespace org.bouncycastle.asn1
{
    [System.Obsolete]
    public interface ASN1ApplicationSpecificParser : ASN1TaggedObjectParser, ASN1Encodable, InMemoryRepresentable
    {
        ASN1Encodable readObject();
    }
}
