/*
 * Signs and verifies messages with FAEST by handing the key's OWF parts to the Faest routines.
 * init must run first and sets the mode. Signing keeps a private key and a random source, and
 * verification keeps only a public key. Each mode clears the other's fields, so calling the wrong
 * operation throws IllegalStateException. The parameter set, taken from whichever key was given,
 * sizes the random rho and the signature buffer.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.CompilerServices;
using IKVM.Attributes;
using IKVM.Runtime;
using java.lang;
using j = org.bouncycastle.crypto;
using org.bouncycastle.crypto;
using org.bouncycastle.crypto.@params;
using org.bouncycastle.pqc.crypto;
using org.bouncycastle.pqc.crypto.faest;
using Object = java.lang.Object;

namespace org.bouncycastle.pqc.crypto.faest
{
    [SourceFile("FaestSigner.java")]
    public class FaestSigner : Object, MessageSigner
    {
        private FaestParameters @params;

        private FaestPublicKeyParameters pubKey;

        private FaestPrivateKeyParameters privKey;

        private java.security.SecureRandom random;

        /// <summary>
        /// Rebuilds the public OWF output by running Faest.owf on the private key's OWF key and
        /// input, so signing needs no public key object. The output buffer is sized by the
        /// parameter set.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static byte[] pubKeyOwfOutputFromPrivate(FaestPrivateKeyParameters faestPrivateKeyParameters)
        {
            FaestParameters parameters;
            byte[] owfOutput;
            parameters = faestPrivateKeyParameters.getParameters();
            owfOutput = new byte[parameters.getOwfOutputSize()];
            Faest.owf(faestPrivateKeyParameters.getOwfKey(), faestPrivateKeyParameters.getOwfInput(), owfOutput, parameters
                );
            return owfOutput;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public FaestSigner()
            : base()
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual void init(bool b, CipherParameters cp)
        {
            if (b)
            {
                pubKey = null;
                // A ParametersWithRandom wrapper supplies the random source for rho; a bare
                // private key falls back to the registrar's default SecureRandom.
                if (cp is ParametersWithRandom)
                {
                    ParametersWithRandom parametersWithRandom;
                    parametersWithRandom = (ParametersWithRandom)cp;
                    privKey = (FaestPrivateKeyParameters)parametersWithRandom.getParameters();
                    random = parametersWithRandom.getRandom();
                }
                else
                {
                    privKey = (FaestPrivateKeyParameters)cp;
                    random = CryptoServicesRegistrar.getSecureRandom();
                }
                @params = privKey.getParameters();
            }
            else
            {
                pubKey = (FaestPublicKeyParameters)cp;
                @params = pubKey.getParameters();
                privKey = null;
                random = null;
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual byte[] generateSignature(byte[] barr)
        {
            byte[] rho;
            byte[] signature;
            if (privKey == null)
            {
                string text;
                text = "FaestSigner not initialized for signing";
                throw new IllegalStateException(text);
            }
            // rho takes lambdaBytes fresh bytes from the source chosen in init. It is passed to
            // Faest.sign with the OWF key, the OWF input and the recomputed OWF output, and the
            // signature buffer is sized from the parameters.
            rho = new byte[@params.getLambdaBytes()];
            random.nextBytes(rho);
            signature = new byte[@params.getSigSize()];
            Faest.sign(signature, barr, privKey.getOwfKey(), privKey.getOwfInput(), pubKeyOwfOutputFromPrivate(privKey),
                rho, @params);
            return signature;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual bool verifySignature(byte[] barr1, byte[] barr2)
        {
            if (pubKey == null)
            {
                string text;
                text = "FaestSigner not initialized for verification";
                throw new IllegalStateException(text);
            }
            // A signature of the wrong length gets false before any verification work is done;
            // Faest.verify signals acceptance by returning 0.
            if (barr2.Length != @params.getSigSize())
            {
                return false;
            }
            return Faest.verify(barr1, barr2, pubKey.getOwfInput(), pubKey.getOwfOutput(), @params) == 0;
        }
    }
}
