/*
 * Implements FAEST signing and verification together with the one-way function that maps a key and
 * an input block to a public output. Signing hashes the OWF input, the OWF output and the message
 * into mu, derives r and iv, and builds a VOLE commitment. It then chains three challenges: chall1
 * over the commitment, chall2 over the VOLE hashes and d, and chall3 over the proof values and a
 * grinding counter. Verification re-derives iv, mu, the commitment and the first two challenges
 * from the signature, recomputes a0 through FaestProof.aesVerify, and accepts only when the
 * recomputed chall3 equals the stored one. Both sides find every signature field through the
 * shared sigOffset helpers, so the byte layout is defined in one place.
 */
using System;
using IKVM.Runtime;
using org.bouncycastle.util;
using Array = System.Array;

namespace org.bouncycastle.pqc.crypto.faest
{
    /// <summary>
    /// Top-level FAEST operations: OWF, sign, verify.
    /// </summary>
    [global::IKVM.Attributes.SourceFile(null)]
    internal sealed class Faest
        : java.lang.Object
    {
        /// <summary>
        /// Returns true only when every bit in the range [start, end) of challenge is zero. Bits
        /// are read little-endian within each byte, so bit index i is bit (i &amp; 7) of byte i
        /// &gt;&gt; 3. For example, start = 120 and end = 128 tests all eight bits of byte 15. Sign
        /// and verify use this to enforce the grinding condition on the last wgrind bits of chall3.
        /// </summary>
        private static bool checkChallenge3(byte[] challenge, int start, int end)
        {
            var num = 0;
            for (var index = start; index < end; ++index)
                num |= (int) (sbyte) challenge[index >> 3] >>> (index & 7) & 1;
            return (num != 0 ? 0 : 1) != 0;
        }

        /// <summary>
        /// Derives the 16-byte iv from the 16-byte iv_pre stored in the signature. The verifier
        /// calls this directly on the signature bytes, so both sides obtain the same iv without iv
        /// itself being transmitted.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private static void hashIv(byte[] output, int outOffset, byte[] input, int inOffset, int lambda)
        {
            var ro = new RandomOracle(lambda);
            ro.absorb(input, inOffset, 16);
            // The trailing byte differs from the one used by every other hash in this class, which
            // keeps this hash's outputs apart from theirs even when the absorbed bytes coincide.
            ro.absorbByte(4);
            ro.squeeze(output, outOffset, 16);
        }

        /// <summary>
        /// Squeezes r (lambdaBytes) and then iv_pre (16 bytes) from one oracle state, in that
        /// order. Swapping the two squeezes would change both values. iv_pre is written straight
        /// into the caller's buffer, which sign passes as the signature at sigOffsetIvPre.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private static void hashRIv(
            byte[] r,
            byte[] ivPreOut,
            int ivPreOffset,
            byte[] iv,
            byte[] sk,
            byte[] mu,
            byte[] rho,
            int lambda)
        {
            var num = lambda / 8;
            var ro = new RandomOracle(lambda);
            ro.absorb(sk);
            // Only the first 2 * lambdaBytes bytes of mu are absorbed, which is the full length
            // hashMu produces.
            ro.absorb(mu, 0, 2 * num);
            // When rho is null or empty nothing is absorbed, so r and iv then depend only on sk
            // and mu.
            if (rho != null && rho.Length != 0)
                ro.absorb(rho);
            ro.absorbByte(3);
            ro.squeeze(r, 0, num);
            ro.squeeze(ivPreOut, ivPreOffset, 16);
            // iv is hashed from the iv_pre bytes just squeezed, the same way the verifier hashes
            // the copy stored in the signature.
            hashIv(iv, 0, ivPreOut, ivPreOffset, lambda);
        }

        /// <summary>
        /// Computes mu, 2 * lambdaBytes bytes, over the OWF input, the OWF output and a slice of
        /// the message. Sign passes akey as the OWF input, so verification matches only when its
        /// owfInput equals that akey.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private static void hashMu(
            byte[] mu,
            byte[] owfInput,
            byte[] owfOutput,
            byte[] msg,
            int msgOffset,
            int msgLength,
            int lambda)
        {
            var num = lambda / 8;
            var ro = new RandomOracle(lambda);
            ro.absorb(owfInput);
            ro.absorb(owfOutput);
            ro.absorb(msg, msgOffset, msgLength);
            ro.absorbByte(8);
            ro.squeeze(mu, 0, 2 * num);
        }

        /// <summary>
        /// Computes the same value that hashChallenge3Init followed by hashChallenge3Final gives,
        /// in a single pass without copying the oracle. The verifier uses it because it tests only
        /// the one counter read from the signature.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private static void hashChallenge3OneShot(
            byte[] output,
            byte[] hashPoly,
            byte[] a0Tilde,
            byte[] sig,
            int a1Offset,
            int a2Offset,
            int ctr,
            int lambda)
        {
            var num = lambda / 8;
            var ro = hashChallenge3Init(hashPoly, a0Tilde, sig, a1Offset, a2Offset, lambda);
            // The counter is serialized little-endian. For example, ctr = 0x0102 gives the bytes
            // 02 01 00 00, matching how sign stores it and how verify reads it back.
            var ctrBytes = new byte[4]
            {
                (byte) (sbyte) ctr,
                (byte) (sbyte) (ctr >>> 8),
                (byte) (sbyte) (ctr >>> 16),
                (byte) (sbyte) (ctr >>> 24)
            };
            ro.absorb(ctrBytes);
            ro.absorbByte(11);
            ro.squeeze(output, 0, num);
        }

        /// <summary>
        /// Produces chall1, 5 * lambdaBytes + 8 bytes, from mu, the commitment hash, the tau - 1
        /// correction rows c and iv.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private static void hashChallenge1(
            byte[] output,
            byte[] mu,
            byte[] hCom,
            byte[] sig,
            int cOffset,
            byte[] iv,
            int lambda,
            int ell,
            int tau)
        {
            var num1 = lambda / 8;
            // The row length is ell / 8 + 3 * lambdaBytes + 2, the same value as ellHatBytes. With
            // lambdaBytes = 16, for instance, each row is ell / 8 + 50 bytes.
            var num2 = ell / 8 + 3 * num1 + 2;
            var ro = new RandomOracle(lambda);
            ro.absorb(mu, 0, 2 * num1);
            ro.absorb(hCom, 0, 2 * num1);
            // The c rows start at cOffset and span (tau - 1) rows, which ends exactly where
            // sigOffsetUTilde begins when cOffset is 0.
            ro.absorb(sig, cOffset, num2 * (tau - 1));
            ro.absorb(iv, 0, 16);
            ro.absorbByte(9);
            ro.squeeze(output, 0, 5 * num1 + 8);
        }
        
        /// <summary>
        /// Byte offset of correction row index. Rows sit back to back from the start of the
        /// signature, so row 0 is at 0 and row 2 is at 2 * ellHatBytes.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static int sigOffsetC(int index, FaestParameters parameters)
        {
            return index * ellHatBytes(parameters);
        }

        /// <summary>
        /// Byte length of one correction row: the witness bytes plus 3 * lambdaBytes + 2.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private static int ellHatBytes(FaestParameters parameters)
        {
            return parameters.getEll() / 8 + 3 * parameters.getLambdaBytes() + 2;
        }

        /// <summary>
        /// a1_tilde follows the ell / 8 bytes of d.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static int sigOffsetA1Tilde(FaestParameters faestParameters)
        {
            return sigOffsetD(faestParameters) + faestParameters.getEll() / 8;
        }

        /// <summary>
        /// a2_tilde follows a1_tilde, which is lambdaBytes long.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static int sigOffsetA2Tilde(FaestParameters faestParameters)
        {
            return sigOffsetA1Tilde(faestParameters) + faestParameters.getLambdaBytes();
        }

        /// <summary>
        /// chall3 is placed from the end of the signature backwards: the 4 counter bytes are last,
        /// the 16 iv_pre bytes come before them, and the lambdaBytes of chall3 come before those.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static int sigOffsetChall3(FaestParameters faestParameters)
        {
            return faestParameters.getSigSize() - 4 - 16 - faestParameters.getLambdaBytes();
        }

        /// <summary>
        /// The grinding counter occupies the final 4 bytes.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static int sigOffsetCtr(FaestParameters faestParameters)
        {
            return faestParameters.getSigSize() - 4;
        }

        /// <summary>
        /// d follows tilde_u.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static int sigOffsetD(FaestParameters parameters)
        {
            return sigOffsetUTilde(parameters) + utildeBytes(parameters);
        }

        /// <summary>
        /// The BAVC opening starts right after a2_tilde.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static int sigOffsetDecomI(FaestParameters faestParameters)
        {
            return sigOffsetA2Tilde(faestParameters) + faestParameters.getLambdaBytes();
        }

        /// <summary>
        /// iv_pre sits between chall3 and the counter.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static int sigOffsetIvPre(FaestParameters faestParameters)
        {
            return faestParameters.getSigSize() - 4 - 16;
        }

        /// <summary>
        /// tilde_u follows the tau - 1 correction rows.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static int sigOffsetUTilde(FaestParameters parameters)
        {
            return (parameters.getTau() - 1) * ellHatBytes(parameters);
        }

        /// <summary>
        /// The opening fills whatever space lies between its start and chall3, so its size follows
        /// from getSigSize and the other field widths.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static int sigSizeDecomI(FaestParameters faestParameters)
        {
            return sigOffsetChall3(faestParameters) - sigOffsetDecomI(faestParameters);
        }

        /// <summary>
        /// Length of tilde_u: lambdaBytes + 2, the same length that hashChallenge2Init absorbs from
        /// the signature.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private static int utildeBytes(FaestParameters parameters)
        {
            return parameters.getLambdaBytes() + 2;
        }

        /// <summary>
        /// Decodes τ per-tree challenge indices from challenge-3 byte array.
        /// Returns null if any decoded index exceeds the tree's leaf bound (invalid encoding).
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private static int[] decodeAllChall3(byte[] chall3, FaestParameters parameters)
        {
            var tau = parameters.getTau();
            var tau1 = parameters.getTau1();
            var k = parameters.getK();
            var result = new int[tau];
            var anyAbortBits = 0;
            for (int i = 0; i < tau; i++)
            {
                int start, end;
                // The first tau1 trees take k bits each and the rest take k - 1 bits, packed
                // contiguously. For example, with tau1 = 2 and k = 8, tree 0 reads bits 0..7, tree
                // 1 reads bits 8..15 and tree 2 reads bits 16..22.
                if (i < tau1)
                {
                    start = i * k;
                    end = (i + 1) * k;
                }
                else
                {
                    int j = i - tau1;
                    start = tau1 * k + j * (k - 1);
                    end = tau1 * k + (j + 1) * (k - 1);
                }

                int index = 0;
                for (int j = start; j < end; j++)
                {
                    var bit = ((sbyte)chall3[j >> 3] >>> (j & 7)) & 1;
                    // Bit j - start of the index is bit j of chall3, so the index is read
                    // little-endian from its bit range.
                    index |= (bit << (j - start));
                }

                // Reject the signature if this tree's leaf index is out of range.
                // Branchless: abortBit becomes 1 when index >= leafBound.
                var leafBound = BAVC.maxNodeIndex(i, tau1, k);
                // leafBound - 1 - index is negative exactly when index >= leafBound, and the
                // unsigned shift moves its sign bit into bit 0. For example, with leafBound 8,
                // index 8 gives -1 and therefore 1, while index 7 gives 0 and therefore 0.
                var abortBit = (leafBound - 1 - index) >>> 31;
                anyAbortBits |= abortBit;
                result[i] = index;
            }

            // Every tree is decoded before the result is chosen, so the loop runs its full tau
            // iterations whether or not an index is out of range.
            return anyAbortBits == 0 ? result : null;
        }

        /// <summary>
        /// Challenge-2 update: absorb one VOLE hash.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private static void hashChallenge2UpdateVTilde(
            RandomOracle ro,
            byte[] tmp,
            int lambda)
        {
            var lambdaBytes = lambda / 8;
            // Absorbs lambdaBytes + 2 bytes, the length of one VOLE hash. Callers must absorb the
            // lambda hashes in row order 0 to lambda - 1 so that the signer and the verifier reach
            // the same state.
            ro.absorb(tmp, 0, lambdaBytes + 2);
        }

        /// <summary>
        /// Challenge 3 finalization: inject counter, absorb domain separator 11, squeeze.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private static void hashChallenge3Final(byte[] output, int outOffset, RandomOracle ro, int ctr, int lambda)
        {
            var lambdaBytes = lambda / 8;
            // Works on a copy so that the shared state from hashChallenge3Init stays unchanged.
            // Sign's grinding loop can then try each counter from the same starting state.
            var clone = ro.copy();
            var ctrBytes = new byte[4]
            {
                (byte) (sbyte) ctr,
                (byte) (sbyte) (ctr >>> 8),
                (byte) (sbyte) (ctr >>> 16),
                (byte) (sbyte) (ctr >>> 24)
            };
            clone.absorb(ctrBytes);
            clone.absorbByte(11);
            clone.squeeze(output, outOffset, lambdaBytes);
        }

        /// <summary>
        /// Consumes ro: it absorbs the ell / 8 bytes of d, then squeezes hashPoly of 3 *
        /// lambdaBytes + 8 bytes. ro must not be reused afterwards.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private static void hashChallenge2Finalize(
            byte[] output,
            RandomOracle ro,
            byte[] sig,
            int dOffset,
            int lambda,
            int ell)
        {
            var num = lambda / 8;
            ro.absorb(sig, dOffset, ell / 8);
            ro.absorbByte(10);
            ro.squeeze(output, 0, 3 * num + 8);
        }

        /// <summary>
        /// Challenge-2 init: absorb chall1 and tilde_u.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private static RandomOracle hashChallenge2Init(
            byte[] chall1,
            byte[] sig,
            int uTildeOffset,
            int lambda)
        {
            var num = lambda / 8;
            var ro = new RandomOracle(lambda);
            // The 5 * lambdaBytes + 8 bytes absorbed here are the full chall1 that hashChallenge1
            // produces.
            ro.absorb(chall1, 0, 5 * num + 8);
            ro.absorb(sig, uTildeOffset, num + 2);
            return ro;
        }

        /// <summary>
        /// Challenge-3 init: absorb hash_poly, a0, a1 and a2.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private static RandomOracle hashChallenge3Init(
            byte[] hashPoly,
            byte[] a0Tilde,
            byte[] sig,
            int a1Offset,
            int a2Offset,
            int lambda)
        {
            var num = lambda / 8;
            var ro = new RandomOracle(lambda);
            // hashPoly is absorbed at its full 3 * lambdaBytes + 8 bytes. a0Tilde is absorbed
            // whole, while a1 and a2 are read from the signature at the given offsets.
            ro.absorb(hashPoly, 0, 3 * num + 8);
            ro.absorb(a0Tilde);
            ro.absorb(sig, a1Offset, num);
            ro.absorb(sig, a2Offset, num);
            return ro;
        }

        /// <summary>
        /// Only static members exist, so instances are prevented.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private Faest()
            : base()
        {
        }

        /// <summary>One-way function</summary>
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void owf(byte[] key, byte[] input, byte[] output, FaestParameters parameters)
        {
            var lambda = parameters.getLambda();
            // In the EM branch the argument order of the block call is swapped relative to the
            // non-EM branch, and any lambda other than 128 or 192 falls through to the 256-bit
            // variant.
            if (parameters.isEm())
            {
                if (lambda == 128)
                    FaestAES.aes128EncryptBlock(input, 0, key, 0, output, 0);
                else if (lambda == 192)
                    FaestAES.rijndael192EncryptBlock(input, 0, key, 0, output, 0);
                else
                    FaestAES.rijndael256EncryptBlock(input, 0, key, 0, output, 0);
                // XORs the key into the whole output, so key must be at least output.Length bytes
                // long.
                for(var index = 0; index < output.Length; ++index)
                {
                    output[index] = (byte) (output[index] ^ key[index]);
                }
            }
            else if (lambda == 128)
                FaestAES.aes128EncryptBlock(key, 0, input, 0, output, 0);
            else if (lambda == 192)
            {
                // For lambda 192 and 256 a single 16-byte block is too short, so a second block is
                // encrypted into output bytes 16..31. It uses a copy of input with the low bit of
                // byte 0 flipped, which leaves the caller's input unchanged.
                FaestAES.aes192EncryptBlock(key, 0, input, 0, output, 0);
                var numArray = (byte[]) input.Clone();
                numArray[0] = (byte) (numArray[0] ^ 1);
                FaestAES.aes192EncryptBlock(key, 0, numArray, 0, output, 16);
            }
            else
            {
                FaestAES.aes256EncryptBlock(key, 0, input, 0, output, 0);
                var numArray = (byte[]) input.Clone();
                numArray[0] = (byte) (numArray[0] ^ 1);
                FaestAES.aes256EncryptBlock(key, 0, numArray, 0, output, 16);
            }
        }

        /// <summary>signature</summary>
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void sign(
            byte[] sig,
            byte[] msg,
            byte[] skey,
            byte[] akey,
            byte[] owfOutput,
            byte[] rho,
            FaestParameters parameters)
        {
            var ell = parameters.getEll();
            var k = ell / 8;
            var lambda = parameters.getLambda();
            var kappa = parameters.getLambdaBytes();
            var tau = parameters.getTau();
            var witnessBits = ell + 3 * lambda + 16;
            _ = witnessBits / 8;
            var wgrind = parameters.getWGrind();

            // Compute μ := H₂(owf input ‖ owf output ‖ message)
            var mu = new byte[2 * kappa];
            // Sign uses akey as the OWF input, so verify must receive that same value as owfInput
            // for mu to match.
            hashMu(mu, akey, owfOutput, msg, 0, msg.Length, lambda);

            // Compute r, iv_pre and iv from H₃(key ‖ μ ‖ rand)
            var r = new byte[kappa];
            var iv = new byte[16];
            // iv_pre is squeezed directly into the signature, and only the derived iv is used for
            // the commitment.
            hashRIv(r, sig, sigOffsetIvPre(parameters), iv, skey, mu, rho, lambda);

            // VOLE commitment
            var commit = VOLE.commit(r, iv, witnessBits, parameters);
            // Write c[0..tau-2] to signature
            Array.Copy(commit.c, 0, sig, Faest.sigOffsetC(0, parameters), commit.c.Length);

            // chall1 = H₁(μ‖hCom‖c‖iv)
            var chall1 = new byte[(5 * kappa + 8)];
            hashChallenge1(chall1, mu, commit.bavc.h, sig, sigOffsetC(0, parameters), iv, lambda, ell, tau);

            // tilde_u = VOLE hash of u (written at sigOffsetUTilde)
            UniversalHashing.voleHash(sig, sigOffsetUTilde(parameters), chall1, 0, commit.u, 0, ell, lambda);

            // Challenge 2: absorb the VOLE hashes of v
            var ro = hashChallenge2Init(chall1, sig, sigOffsetUTilde(parameters), lambda);
            var tmp = new byte[kappa + 2];
            // Absorbs one VOLE hash for each of the lambda rows of v, in row order, which is the
            // same count and order that verify uses for the rows of q.
            for (var i = 0; i < lambda; ++i)
            {
                UniversalHashing.voleHash(tmp, 0, chall1, 0, commit.v[i], 0, ell, lambda);
                hashChallenge2UpdateVTilde(ro, tmp, lambda);
            }

            // d = witness ⊕ u
            var extWitness = AesWitnessExtension.extendWitness(skey, akey, parameters);
            // The local k here is ell / 8, the number of witness bytes, not parameters.getK(). d
            // is the first ell / 8 bytes of the extended witness XOR u.
            var index = 0;
            while (index < k)
            {
                sig[sigOffsetD(parameters) + index] = (byte) ((int) (sbyte) extWitness[index] ^ (int) (sbyte) commit.u[index]);
                ++index;
            }

            // Complete Challenge 2: gamma = H₁(H₂(tilde_v)||d)
            var hashPoly = new byte[3 * kappa + 8];
            hashChallenge2Finalize(hashPoly, ro, sig, sigOffsetD(parameters), lambda, ell);

            // Expand extended witness bits for circuit prover
            var extendedKey = new byte[ell];
            // Unpacks the witness to one bit per byte, little-endian within each byte, as
            // FaestProof.aesProve receives it.
            for (var i = 0; i < ell; ++i)
                extendedKey[i] = (byte) ((int) (sbyte) extWitness[i >> 3] >>> (i & 7) & 1);

            // Bits of u following the witness
            var wTau = new byte[2 * lambda];
            // Takes the 2 * lambda bits of u that follow the first ell witness bits. For example,
            // g = 0 reads bit ell.
            for (var g = 0; g < 2 * lambda; ++g)
            {
                var bitPos = ell + g;
                wTau[g] = (byte) (((sbyte) commit.u[bitPos >> 3] >>> (bitPos & 7)) & 1);
            }

            // QuickSilver proof
            var a0Tilde = new byte[kappa];
            var a1Tilde = new byte[kappa];
            var a2Tilde = new byte[kappa];
            // a0Tilde is not stored in the signature. It is only absorbed into challenge 3, and
            // the verifier recomputes it from aesVerify.
            FaestProof.aesProve(a0Tilde, a1Tilde, a2Tilde, extendedKey, wTau,
                commit.v, akey, owfOutput, hashPoly, parameters);
            Array.Copy(a1Tilde, 0, sig, sigOffsetA1Tilde(parameters), kappa);
            Array.Copy(a2Tilde, 0, sig, sigOffsetA2Tilde(parameters), kappa);

            // Challenge 3: derive challenge bits with grinding counter
            var ro3 = hashChallenge3Init(hashPoly, a0Tilde, sig,
                sigOffsetA1Tilde(parameters),
                sigOffsetA2Tilde(parameters), lambda);

            // Grinding: the counter increases until chall3 has its last wgrind bits zero, every
            // decoded index is below its leaf bound and BAVC.open returns a proof. Each attempt
            // overwrites chall3 in the signature, so the stored chall3 always matches the stored
            // counter.
            int ctr = 0;
            for (;;)
            {
                hashChallenge3Final(sig, sigOffsetChall3(parameters), ro3, ctr, lambda);
                var ch3 = Arrays.copyOfRange(sig, sigOffsetChall3(parameters), sigOffsetChall3(parameters) + kappa);

                // Check that last wgrind bits are zero
                if (!checkChallenge3(ch3, lambda - wgrind, lambda))
                { 
                    ctr++;
                    continue;
                }

                // Decode all τ per-tree challenge indices; reject if any index exceeds
                // its tree's leaf bound (invalid encoding per spec).
                var allChall3 = decodeAllChall3(ch3, parameters);
                if (allChall3 == null)
                {
                    ctr++;
                    continue;
                }

                var proof = BAVC.open(commit.bavc, allChall3, parameters);
                if (proof == null)
                {
                    ctr++;
                    continue;
                }

                // The opening is copied to its fixed offset, and the counter is then stored
                // little-endian in the final 4 bytes.
                Array.Copy(proof, 0, sig, sigOffsetDecomI(parameters), proof.Length);
                sig[sigOffsetCtr(parameters)] = (byte) (sbyte) ctr;
                sig[sigOffsetCtr(parameters) + 1] = (byte) (sbyte) (ctr >>> 8);
                sig[sigOffsetCtr(parameters) + 2] = (byte) (sbyte) (ctr >>> 16);
                sig[sigOffsetCtr(parameters) + 3] = (byte) (sbyte) (ctr >>> 24);
                break;
            }
        }

        /// <summary>Verification: 0 when valid, negative otherwise</summary>
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static int verify(
            byte[] msg,
            byte[] sig,
            byte[] owfInput,
            byte[] owfOutput,
            FaestParameters parameters)
        {
            var ell = parameters.getEll();
            var lambda = parameters.getLambda();
            var kappa = parameters.getLambdaBytes();
            var tau = parameters.getTau();
            var witnessBits = ell + 3 * lambda + 16;
            var witnessBytes = witnessBits / 8;
            var tildeUBytes = kappa + 2;

            // Extract challenge-3 hash bits ch₃
            var ch3 = Arrays.copyOfRange(sig, sigOffsetChall3(parameters), sigOffsetChall3(parameters) + kappa);
            // The cheap grinding-bit test runs before any hashing, and a failure returns -2, the
            // same code used for an out-of-range index.
            if(!checkChallenge3(ch3, lambda - parameters.getWGrind(), lambda))
            { return -2; }

            // Compute μ := H₂(owf input ‖ owf output ‖ message)
            var mu = new byte[2 * kappa];
            hashMu(mu, owfInput, owfOutput, msg, 0, msg.Length, lambda);

            // Compute iv
            var iv = new byte[16];
            // iv is rebuilt from the iv_pre stored in the signature, mirroring hashRIv on the
            // signing side.
            hashIv(iv, 0, sig, sigOffsetIvPre(parameters), lambda);

            // Decode all τ per-tree challenge indices; a null here means some
            // decoded index exceeds its tree's leaf bound and the signature is
            // rejected as specified.
            var unpackedAllChal3 = decodeAllChall3(ch3, parameters);
            if (unpackedAllChal3 == null)
            { return -2; }

            // Extract decomi (BAVC batch opening data)
            var decomi = Arrays.copyOfRange(sig, sigOffsetDecomI(parameters), sigOffsetDecomI(parameters) + sigSizeDecomI(parameters));

            // Extract c[0..tau-2] from signature
            var c = Arrays.copyOfRange(sig, sigOffsetC(0, parameters), sigOffsetC(0, parameters) + (tau - 1) * witnessBytes);

            // VOLE reconstruction
            var recon = VOLE.reconstruct(decomi, unpackedAllChal3, iv, c, witnessBits, parameters);
            // A null reconstruction is reported as -3, separately from the challenge failures.
            if (recon == null)
            { return -3; }

            // Challenge 1
            var chall1 = new byte[5 * kappa + 8];
            hashChallenge1(chall1, mu, recon.com, sig, sigOffsetC(0, parameters), iv, lambda, ell, tau);

            // Challenge 2: VOLE uncompression consistency check
            var ro = hashChallenge2Init(chall1, sig, sigOffsetUTilde(parameters), lambda);
            var tmp = new byte[kappa + 2];
            for (var i = 0; i < lambda; ++i)
            {
                UniversalHashing.voleHash(tmp, 0, chall1, 0, recon.q[i], 0, ell, lambda);
                // When bit i of chall3 is set, tilde_u from the signature is XORed into the hash
                // of row i before it is absorbed. The lambda absorbs keep the same order as in
                // sign's loop, so both sides feed challenge 2 the same number of values.
                if (((sbyte) ch3[i >> 3] >>> (i & 7) & 1) != 0)
                {
                    for (var j = 0; j < tildeUBytes; ++j)
                    {
                        tmp[j] = (byte) (tmp[j] ^ sig[sigOffsetUTilde(parameters) + j]);
                    }
                }

                hashChallenge2UpdateVTilde(ro, tmp, lambda);
            }

            // Challenge 2 finalization
            var hashPoly = new byte[3 * kappa + 8];
            hashChallenge2Finalize(hashPoly, ro, sig, sigOffsetD(parameters), lambda, ell);

            // Expand d into ell bits (little-endian: bit i at byte[i/8] >> (i%8))
            var dBits = new byte[ell];
            // Unpacks d little-endian in the same way that sign unpacks the extended witness.
            for (var i = 0; i < ell; ++i)
                dBits[i] = (byte) ((int) (sbyte) sig[sigOffsetD(parameters) + (i >> 3)] >>> (i & 7) & 1);

            // Extract a1/a2 from signature
            var a1Tilde = Arrays.copyOfRange(sig, sigOffsetA1Tilde(parameters), sigOffsetA1Tilde(parameters) + kappa);
            var a2Tilde = Arrays.copyOfRange(sig, sigOffsetA2Tilde(parameters), sigOffsetA2Tilde(parameters) + kappa);

            // Constraint verification
            var a0Tilde = FaestProof.aesVerify(dBits, recon.q, hashPoly, ch3,
                a1Tilde, a2Tilde, owfInput, owfOutput, parameters);

            // Challenge 3 verification
            var ctr = (sig[sigOffsetCtr(parameters)] & 255) | ((sig[sigOffsetCtr(parameters) + 1] & 255) << 8)
                      | ((sig[sigOffsetCtr(parameters) + 2] & 255) << 16)
                      | ((sig[sigOffsetCtr(parameters) + 3] & 255) << 24);
            var recomputedChall3 = new byte[kappa];
            hashChallenge3OneShot(recomputedChall3, hashPoly, a0Tilde, sig,
                sigOffsetA1Tilde(parameters),
                sigOffsetA2Tilde(parameters), ctr, lambda);

            // A constant-time comparison over the lambdaBytes of chall3 decides the result: 0 on a
            // match, -1 otherwise.
            return !Arrays.constantTimeAreEqual(recomputedChall3, ch3) ? -1 : 0;
        }
    }

}
