/*
 * Wraps a SHAKE instance as a domain-separated hash: input is absorbed, one domain byte is
 * appended, then output is squeezed. A first argument of 128 selects SHAKE128 and any other value
 * SHAKE256. The static H0, H1, H3 and H4 helpers each build a fresh oracle and run that absorb,
 * tag, squeeze sequence. copy clones a partly absorbed state, so a shared prefix need only be
 * absorbed once.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.CompilerServices;
using IKVM.Attributes;
using IKVM.Runtime;
using j = org.bouncycastle.crypto;
using org.bouncycastle.crypto.digests;
using org.bouncycastle.pqc.crypto.faest;
using org.bouncycastle.util;
using Object = java.lang.Object;

namespace org.bouncycastle.pqc.crypto.faest
{
    [SourceFile("RandomOracle.java")]
    internal sealed class RandomOracle : Object
    {
        /// <summary>
        /// Domain tags; the static helpers below append the literal bytes 0, 1, 3 and 4, which
        /// equal DOMAIN_H0, DOMAIN_H1, DOMAIN_H3 and DOMAIN_H4.
        /// </summary>
        internal const byte DOMAIN_H0 = 0;

        internal const byte DOMAIN_H1 = 1;

        internal const byte DOMAIN_H2_0 = 8;

        internal const byte DOMAIN_H2_1 = 9;

        internal const byte DOMAIN_H2_2 = 10;

        internal const byte DOMAIN_H2_3 = 11;

        internal const byte DOMAIN_H3 = 3;

        internal const byte DOMAIN_H4 = 4;

        [Modifiers(Modifiers.Private | Modifiers.Final)]
        private SHAKEDigest shake;

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal void absorbByte(byte b1)
        {
            int n;
            n = b1;
            shake.update((byte)n);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal RandomOracle(int n)
            : base()
        {
            // Any n other than 128, such as 192 or 256, uses SHAKE256.
            shake = new SHAKEDigest((n == 128) ? 128 : 256);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal void absorb(byte[] barr)
        {
            shake.update(barr, 0, barr.Length);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal void absorb(byte[] barr, int off, int n2)
        {
            shake.update(barr, off, n2);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal void squeeze(byte[] out_Renamed, int off, int n2)
        {
            // doOutput on SHAKE continues the output stream, so consecutive squeeze calls return
            // consecutive parts of one stream rather than repeating bytes.
            shake.doOutput(out_Renamed, off, n2);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal RandomOracle copy()
        {
            // Copies the digest state through Memoable, so from this point the clone and this
            // oracle absorb and squeeze independently.
            return new RandomOracle((SHAKEDigest)((Memoable)shake).copy());
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private RandomOracle(SHAKEDigest shakeDigest)
            : base()
        {
            shake = shakeDigest;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void H0(int n, byte[] barr, int off, int n2, byte[] barr2, int off2, int n3, byte[] barr3, int off3, int n4)
        {
            RandomOracle randomOracle;
            randomOracle = new RandomOracle(n);
            randomOracle.absorb(barr, off, n2);
            randomOracle.absorbByte(0);
            // The two squeezes split one output stream: barr2 gets the first n3 bytes and barr3
            // the next n4.
            randomOracle.squeeze(barr2, off2, n3);
            randomOracle.squeeze(barr3, off3, n4);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void H1(int n, byte[] barr, int off, int n2, byte[] barr2, int off2, int n3)
        {
            RandomOracle randomOracle;
            randomOracle = new RandomOracle(n);
            randomOracle.absorb(barr, off, n2);
            randomOracle.absorbByte(1);
            randomOracle.squeeze(barr2, off2, n3);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void H3(int n, byte[] barr, int off, int n2, byte[] barr2, int off2, int n3, byte[] barr3, int off3)
        {
            RandomOracle randomOracle;
            randomOracle = new RandomOracle(n);
            randomOracle.absorb(barr, off, n2);
            randomOracle.absorbByte(3);
            randomOracle.squeeze(barr2, off2, n3);
            // The second output is fixed at 16 bytes and follows the first n3 bytes of the stream.
            randomOracle.squeeze(barr3, off3, 16);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void H4(int n, byte[] barr, int off, byte[] barr2, int off2)
        {
            RandomOracle randomOracle;
            randomOracle = new RandomOracle(n);
            // Input and output are both fixed at 16 bytes, whatever n is.
            randomOracle.absorb(barr, off, 16);
            randomOracle.absorbByte(4);
            randomOracle.squeeze(barr2, off2, 16);
        }
    }
}
