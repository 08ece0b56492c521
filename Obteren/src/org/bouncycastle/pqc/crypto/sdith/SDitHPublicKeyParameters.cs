/*
 * Holds an SDitH public key, the pair hASeed and y. It is either split from an encoding of exactly
 * SeedSize + YSize bytes or built from the two parts after their lengths are checked. getEncoded
 * concatenates them back in the same order.
 */
using org.bouncycastle.crypto.@params;
using IKVM.Attributes;
using org.bouncycastle.util;

#nullable enable

namespace org.bouncycastle.pqc.crypto.sdith;

public class SDitHPublicKeyParameters : AsymmetricKeyParameter {
    private SDitHParameters parameters;
    private byte[] hASeed;
    private byte[] y;

    public SDitHPublicKeyParameters(SDitHParameters sdhp, byte[] barr)
        : base(false) {
        int b = sdhp.getSeedSize();
        int c = sdhp.getYSize();
        if (barr.Length != b + c) {
            throw new java.lang.IllegalArgumentException("encoded length mismatch");
        }

        parameters = sdhp;
        hASeed = Arrays.copyOfRange(barr, 0, b);
        // After the length check, the remainder is exactly YSize bytes.
        y = Arrays.copyOfRange(barr, b, barr.Length);
    }

    public SDitHPublicKeyParameters(SDitHParameters sdhp, byte[] barr1, byte[] barr2)
       :  base(false) {
        // Null parts are rejected before their lengths are read.
        if ((barr1 == null) || (barr2 == null)) {
            throw new java.lang.NullPointerException("hASeed and y must not be null");
        }

        if (barr1.Length != sdhp.getSeedSize()) {
            throw new java.lang.IllegalArgumentException("hASeed length mismatch");
        }

        if (barr2.Length != sdhp.getYSize()) {
            throw new java.lang.IllegalArgumentException("y length mismatch");
        }

        parameters = sdhp;
        hASeed = Arrays.clone(barr1);
        y = Arrays.clone(barr2);
    }

    public virtual SDitHParameters getParameters() {
        return parameters;
    }

    public virtual byte[] getHASeed() {
        return Arrays.clone(hASeed);
    }

    public virtual byte[] getY() {
        return Arrays.clone(y);
    }

    public virtual byte[] getEncoded() {
        // The layout is hASeed followed by y, which the single-array constructor splits again.
        return Arrays.concatenate(hASeed, y);
    }
}
