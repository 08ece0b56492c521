/*
 * Defines a provider whose get method returns a Digest instance for GMSS.
 */
namespace org.bouncycastle.pqc.crypto.gmss
{
    public interface GMSSDigestProvider
    {
        org.bouncycastle.crypto.Digest @get();
    }
}
