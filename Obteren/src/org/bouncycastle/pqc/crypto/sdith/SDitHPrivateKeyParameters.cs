/*
 * Holds an SDitH private key as separate byte arrays and converts it to and from a flat encoding
 * whose lengths come from SDitHParameters. Both constructors check lengths against those
 * parameters before storing anything. The encoded form is hASeed, y, sA and then the two
 * polynomials, which are interleaved per chunk when the variant is 1. getEncoded writes the same
 * layout the byte-array constructor reads, and getPublicKeyParameters derives the public key from
 * hASeed and y.
 */
using System;
using System.Text;
using org.bouncycastle.crypto.@params;
using IKVM.Attributes;
using org.bouncycastle.util;

#nullable enable

namespace org.bouncycastle.pqc.crypto.sdith;

public class SDitHPrivateKeyParameters : AsymmetricKeyParameter {
    private SDitHParameters parameters;
    /// <summary>
    /// mSeed is set only by the component constructor. The encoded constructor leaves it null and
    /// getEncoded does not write it, so it does not survive an encode and decode round trip.
    /// </summary>
    private byte[] mSeed;
    private byte[] hASeed;
    private byte[] y;
    private byte[] sA;
    private byte[] qPoly;
    private byte[] pPoly;
    public SDitHPrivateKeyParameters(
        SDitHParameters sdhp,
        byte[] barr1,
        byte[] barr2,
        byte[] barr3,
        byte[] barr4,
        byte[] barr5,
        byte[] barr6) : base(true) {
        int b = sdhp.getK();
        int c = sdhp.getYSize();
        // d is the byte length of each polynomial, the product of D and Wd.
        int d = sdhp.getD() * sdhp.getWd();
        if ((barr2.Length != sdhp.getSeedSize()) || (barr3.Length != c)) {
            throw new java.lang.IllegalArgumentException("compressed pubkey component length mismatch");
        }
        if ((((barr4.Length != b) || (barr5.Length != d)) || (barr6.Length != d))) {
             throw new java.lang.IllegalArgumentException("private payload length mismatch");
        }
        parameters = sdhp;
        // Every array is cloned, so later changes to the caller's arrays do not alter this key.
        mSeed = Arrays.clone(barr1);
        hASeed = Arrays.clone(barr2);
        y = Arrays.clone(barr3);
        sA = Arrays.clone(barr4);
        qPoly = Arrays.clone(barr5);
        pPoly = Arrays.clone(barr6);
    }

    public SDitHPrivateKeyParameters(SDitHParameters sdhp, byte[] barr)
       : base(true) {
        int b = sdhp.getSeedSize();
        int c = sdhp.getYSize();
        int d = sdhp.getK();
        int e = sdhp.getD();
        int f = sdhp.getWd();
        int g = e * f;
        // The expected total length is seed + y + K + 2·D·Wd. For example, sizes 16, 32 and 10
        // with D=2 and Wd=3 give 16+32+10+6+6 = 70.
        int h = b + c + d + g + g;
        if (barr.Length != h) {
            throw new java.lang.IllegalArgumentException(
                new java.lang.StringBuilder()
                    .append("encoded length mismatch: expected ")
                    .append(h)
                    .append(", got ")
                    .append(barr.Length)
                    .toString()
            );
        }

        int i = 0;
        parameters = sdhp;
        mSeed = null;
        hASeed = Arrays.copyOfRange(barr, i, i + b);
        i += b;
        y = Arrays.copyOfRange(barr, i, i + c);
        i += c;
        sA = Arrays.copyOfRange(barr, i, i + d);
        i += d;
        // Variant 1 interleaves the polynomials in Wd-byte chunks: q0 p0 q1 p1 and so on. With D=2
        // and Wd=3, bytes 0–2 of the tail go to qPoly[0..3], bytes 3–5 to pPoly[0..3], bytes 6–8
        // to qPoly[3..6], and bytes 9–11 to pPoly[3..6].
        if (sdhp.getVariant() == 1) {
            qPoly = new byte[g];
            pPoly = new byte[g];
            for (int j = 0; j < e; j++) {
                Array.Copy(barr, i, qPoly, j * f, f);
                i += f;
                Array.Copy(barr, i, pPoly, j * f, f);
                i += f;
            }
        } else {
            qPoly = Arrays.copyOfRange(barr, i, i + g);
            i += g;
            pPoly = Arrays.copyOfRange(barr, i, i + g);
        }
    }

    public virtual SDitHParameters getParameters() {
        return parameters;
    }

    public virtual byte[] getEncoded() {
        if (parameters.getVariant() == 1) {
            int d = parameters.getD();
            int wd = parameters.getWd();
            // This rebuilds the chunk interleaving read by the byte-array constructor: three fixed
            // parts plus one qPoly slice and one pPoly slice for each of the D rows.
            byte[][] arrays = new byte[3 + 2 * d][];
            arrays[0] = hASeed;
            arrays[1] = y;
            arrays[2] = sA;
            int offset = 3;
            for (int i = 0; i < d; i++) {
                arrays[offset++] = Arrays.copyOfRange(qPoly, i * wd, (i + 1) * wd);
                arrays[offset++] = Arrays.copyOfRange(pPoly, i * wd, (i + 1) * wd);
            }
            return Arrays.concatenate(arrays);
        } else {
            // Other variants store qPoly followed by pPoly unsplit.
            return Arrays.concatenate(new byte[][] { hASeed, y, sA, qPoly, pPoly });
        }
    }

    public virtual byte[] getSeed() {
        return Arrays.clone(mSeed);
    }

    public virtual byte[] getHASeed() {
        return Arrays.clone(hASeed);
    }

    public virtual byte[] getY() {
        return Arrays.clone(y);
    }

    public virtual byte[] getSA() {
        return Arrays.clone(sA);
    }

    public virtual byte[] getQPoly() {
        return Arrays.clone(qPoly);
    }

    public virtual byte[] getPPoly() {
        return Arrays.clone(pPoly);
    }

    /// <summary>
    /// The public key constructor clones hASeed and y, so the returned key shares no arrays with
    /// this one.
    /// </summary>
    public virtual SDitHPublicKeyParameters getPublicKeyParameters() {
        return new SDitHPublicKeyParameters(parameters, hASeed, y);
    }
}
