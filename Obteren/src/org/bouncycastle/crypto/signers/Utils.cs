/*
 * Builds the service-properties record a signer reports for its key, pairing the algorithm name
 * and key with a security strength and a purpose from getPurpose. The overloads differ only in
 * where that strength comes from: the EC key's curve, the DSA or GOST key's prime p, or a value
 * the caller passes.
 */
using java.lang;
using org.bouncycastle.crypto;
using org.bouncycastle.crypto.constraints;
using org.bouncycastle.crypto.@params;

namespace org.bouncycastle.crypto.signers
{
    internal class Utils
    {
        internal static CryptoServiceProperties getDefaultProperties(string algorithm, ECKeyParameters k, bool forSigning)
        {
            return new DefaultServiceProperties(algorithm, ConstraintUtils.bitsOfSecurityFor(k.getParameters().getCurve()), k, getPurpose(forSigning));
        }

        internal static CryptoServiceProperties getDefaultProperties(string algorithm, DSAKeyParameters k, bool forSigning)
        {
            return new DefaultServiceProperties(algorithm, ConstraintUtils.bitsOfSecurityFor(k.getParameters().getP()), k, getPurpose(forSigning));
        }

        /// <summary>
        /// Covers keys with no curve or prime to measure, so the caller supplies the strength
        /// directly.
        /// </summary>
        internal static CryptoServiceProperties getDefaultProperties(string algorithm, int bitsOfSecurity, CipherParameters k, bool forSigning)
        {
            return new DefaultServiceProperties(algorithm, bitsOfSecurity, k, getPurpose(forSigning));
        }

        internal static CryptoServiceProperties getDefaultProperties(string algorithm, GOST3410KeyParameters k, bool forSigning)
        {
            return new DefaultServiceProperties(algorithm, ConstraintUtils.bitsOfSecurityFor(k.getParameters().getP()), k, getPurpose(forSigning));
        }

        /// <summary>
        /// False maps to VERIFYING, so any non-signing use is reported as verification.
        /// </summary>
        internal static CryptoServicePurpose getPurpose(bool forSigning)
        {
            return forSigning ? CryptoServicePurpose.SIGNING : CryptoServicePurpose.VERIFYING;
        }
    }
}
