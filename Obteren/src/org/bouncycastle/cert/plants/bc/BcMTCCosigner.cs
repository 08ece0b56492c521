/*
 * Cosigns Merkle tree subtrees with a private key. cosignSubtree encodes the log, the subtree
 * bytes and the cosigner ID into one message, signs it with a new signer for the configured
 * algorithm, and returns the signature paired with the cosigner ID.
 */
using System.Runtime.CompilerServices;
using ikvm.@internal;
using IKVM.Attributes;
using IKVM.Runtime;
using org.bouncycastle.crypto;
using org.bouncycastle.crypto.@params;
using org.bouncycastle.util;
using sun.misc;
using java.lang;

namespace org.bouncycastle.cert.plants.bc
{
    [SourceFile(null)]
    public class BcMTCCosigner : MTCCosigner
    {
        [Modifiers(IKVM.Attributes.Modifiers.Private | IKVM.Attributes.Modifiers.Final)]
        private byte[] cosignerId;

        [Modifiers(IKVM.Attributes.Modifiers.Private | IKVM.Attributes.Modifiers.Final)]
        private string algorithm;

        [Modifiers(IKVM.Attributes.Modifiers.Private | IKVM.Attributes.Modifiers.Final)]
        private AsymmetricKeyParameter privateKey;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public BcMTCCosigner(string algorithm, byte[] cosignerId, AsymmetricKeyParameter privateKey)
        {
            // The ID is copied so that later changes to the caller's array do not alter the
            // messages that get signed.
            this.cosignerId = Arrays.clone(cosignerId);
            this.algorithm = algorithm;
            this.privateKey = privateKey;
        }

        /// <summary>
        /// Takes the algorithm name from the key through BcMTCSigners.detectAlgorithm.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public BcMTCCosigner(byte[] cosignerId, AsymmetricKeyParameter privateKey) : this(BcMTCSigners.detectAlgorithm(privateKey), cosignerId, privateKey)
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual byte[] getCosignerId()
        {
            // Returns a copy so that callers cannot change the stored ID.
            return Arrays.clone(cosignerId);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        [Throws(new string[] { "java.io.IOException" })]
        public virtual MTCCosignature cosignSubtree(MTCLog log, byte[] subtree)
        {
            byte[] message = MTCCosignedSubtree.encode(log, subtree, this.cosignerId);
            // A new signer is made on each call, so no signing state carries over between calls;
            // init with true sets it up to sign with the private key.
            org.bouncycastle.crypto.Signer signer = BcMTCSigners.createSigner(this.algorithm);
            signer.init(true, this.privateKey);
            signer.update(message, 0, message.Length);

            try
            {
                return new MTCCosignature(this.cosignerId, signer.generateSignature());
            }
            catch (CryptoException e)
            {
                // A signing failure comes out as an IOException that carries the original message
                // and cause.
                throw Exceptions.ioException(new StringBuilder().append("MTC cosigning failed: ").append(Throwable.instancehelper_getMessage(e))
                    .toString(), e);
            }
        }
    }
}
