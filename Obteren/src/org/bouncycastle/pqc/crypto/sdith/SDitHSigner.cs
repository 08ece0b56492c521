/*
 * Signs and verifies messages with SDitH keys. init must be called first: it stores either a
 * private key (and a random source) for signing or a public key for verification, and clears the
 * other. Each call builds a fresh engine, choosing SDitHThresholdEngine when the parameters'
 * variant is 1 and SDitHEngine otherwise. It expands the stored key through that engine before
 * signing or verifying.
 */
using System;
using org.bouncycastle.crypto.@params;
using org.bouncycastle.crypto;
using java.security;
using org.bouncycastle.crypto.signers;

#nullable enable

namespace org.bouncycastle.pqc.crypto.sdith;

public class SDitHSigner : java.lang.Object, MessageSigner {
    private SDitHParameters parameters;
    private SDitHPrivateKeyParameters privKey;
    private SDitHPublicKeyParameters pubKey;
    private SecureRandom? random;

    public virtual void init(bool b, org.bouncycastle.crypto.CipherParameters cp) {
        int signing = b ? 1 : 0;
        // Only the wrapped parameters are kept; the context value is not used further.
        if (cp is ParametersWithContext pwc) {
            cp = pwc.getParameters();
        }

        // Clearing pubKey means verifySignature throws until init is called again for
        // verification.
        if (signing != 0) {
            pubKey = null;
            // A caller-supplied random is used when given; otherwise the registrar's default
            // SecureRandom is used.
            if (cp is ParametersWithRandom pwr) {
                privKey = (SDitHPrivateKeyParameters)pwr.getParameters();
                random = pwr.getRandom();
            } else {
                // The cast throws if the parameters are not an SDitH private key.
                privKey = (SDitHPrivateKeyParameters)cp;
                random = CryptoServicesRegistrar.getSecureRandom();
            }

            parameters = privKey.getParameters();
        } else {
            privKey = null;
            // Clearing random here means verification falls back to the registrar's SecureRandom
            // below.
            random = null;
            pubKey = (SDitHPublicKeyParameters)cp;
            parameters = pubKey.getParameters();
        }
    }

    public virtual byte[] generateSignature(byte[] barr) {
        if (privKey == null) {
            throw new java.lang.IllegalStateException("SDitHSigner not initialised for signing");
        }

        if (parameters.getVariant() == 1) {
            SDitHThresholdEngine sDitHThresholdEngine = new SDitHThresholdEngine(parameters, random);
            SDitHExpandedPrivateKey y = sDitHThresholdEngine.expandPrivateKey(
                privKey.getHASeed(), privKey.getY(), privKey.getSA(),
                privKey.getQPoly(), privKey.getPPoly());
            // The whole message array is signed, from offset 0 to its length.
            return sDitHThresholdEngine.sign(y, barr, 0, barr.Length);
        } else {
            SDitHEngine sDitHEngine = new SDitHEngine(parameters, random);
            SDitHExpandedPrivateKey y = sDitHEngine.expandPrivateKey(
                privKey.getHASeed(), privKey.getY(), privKey.getSA(),
                privKey.getQPoly(), privKey.getPPoly());
            return sDitHEngine.sign(y, barr, 0, barr.Length);
        }
    }

    public virtual bool verifySignature(byte[] barr1, byte[] barr2) {
        if(pubKey == null) {
            throw new java.lang.IllegalStateException("SDitHSigner not initialised for verification");
        }
        // The engine constructors require a random source even for verification, so one is
        // supplied when none is held.
        SecureRandom secureRandom = (random != null) ? random : CryptoServicesRegistrar.getSecureRandom();
        if (parameters.getVariant() == 1) {
            SDitHThresholdEngine sDitHThresholdEngine = new SDitHThresholdEngine(parameters, secureRandom);
            SDitHExpandedPublicKey z = sDitHThresholdEngine.expandPublicKey(pubKey.getHASeed(), pubKey.getY());
            // The first argument and then the second are passed to the engine's verify in that
            // order, each as a whole array.
            return sDitHThresholdEngine.verify(z,
                barr1, 0, barr1.Length, barr2, 0, barr2.Length);
        } else {
            SDitHEngine sDitHEngine = new SDitHEngine(parameters, secureRandom);
            SDitHExpandedPublicKey z = sDitHEngine.expandPublicKey(pubKey.getHASeed(), pubKey.getY());
            return sDitHEngine.verify(z,
                barr1, 0, barr1.Length, barr2, 0, barr2.Length);
        }
    }

    public SDitHSigner() { }
}
