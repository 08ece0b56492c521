/*
 * Implements prime-field arithmetic modulo P = 5·2^248 − 1, with each element held as a BigInteger
 * in the v field of Fp and kept reduced to [0, P). Sums and differences are corrected by at most
 * one P, while products go through a Barrett reduction with precomputed constants. Inversion,
 * square roots and the quadratic-residue test use BigInteger modular routines. Computed results
 * are stored through writeV, and masks use −1 for true and 0 for false. The static constructor
 * sets P before the other constants because each of them is derived from it.
 */
using System;

namespace org.bouncycastle.pqc.crypto.sqisign
{
    [global::IKVM.Attributes.SourceFileAttribute("Fp.java")]
    sealed class FpLvl1 : global::java.lang.Object
    {
        
        /// <summary>
        /// P is 251 bits long and is congruent to 3 mod 4, because 5·2^248 is a multiple of 4.
        /// </summary>
        [global::IKVM.Attributes.ModifiersAttribute((global::IKVM.Attributes.Modifiers)25)]
        public static global::java.math.BigInteger P;
        
        /// <summary>
        /// 32 bytes hold 256 bits, enough for any value below P.
        /// </summary>
        public const int ENCODED_BYTES = 32;
        
        /// <summary>
        /// Used only to derive TWO_INV.
        /// </summary>
        [global::IKVM.Attributes.ModifiersAttribute((global::IKVM.Attributes.Modifiers)26)]
        private static global::java.math.BigInteger TWO;
        
        /// <summary>
        /// Multiplying by this inverse of 2 halves a value mod P.
        /// </summary>
        [global::IKVM.Attributes.ModifiersAttribute((global::IKVM.Attributes.Modifiers)26)]
        private static global::java.math.BigInteger TWO_INV;
        
        /// <summary>
        /// Multiplying by this inverse of 3 is how div3 divides by 3.
        /// </summary>
        [global::IKVM.Attributes.ModifiersAttribute((global::IKVM.Attributes.Modifiers)26)]
        private static global::java.math.BigInteger THREE_INV;
        
        /// <summary>
        /// Exponent for sqrt. It is exact because P + 1 is a multiple of 4.
        /// </summary>
        [global::IKVM.Attributes.ModifiersAttribute((global::IKVM.Attributes.Modifiers)26)]
        private static global::java.math.BigInteger P_PLUS_1_DIV_4;
        
        /// <summary>
        /// Exponent for Euler's criterion in isSquare.
        /// </summary>
        [global::IKVM.Attributes.ModifiersAttribute((global::IKVM.Attributes.Modifiers)26)]
        private static global::java.math.BigInteger P_MINUS_1_DIV_2;
        
        /// <summary>
        /// Exponent for progenitor. P − 3 is a multiple of 4, so the shift loses nothing.
        /// </summary>
        [global::IKVM.Attributes.ModifiersAttribute((global::IKVM.Attributes.Modifiers)26)]
        private static global::java.math.BigInteger P_MINUS_3_DIV_4;
        
        /// <summary>
        /// Bit length of P, 251.
        /// </summary>
        [global::IKVM.Attributes.ModifiersAttribute((global::IKVM.Attributes.Modifiers)26)]
        private static int BARRETT_K;
        
        /// <summary>
        /// Twice the bit length, 502, which covers any product of two reduced values.
        /// </summary>
        [global::IKVM.Attributes.ModifiersAttribute((global::IKVM.Attributes.Modifiers)26)]
        private static int BARRETT_SHIFT;
        
        /// <summary>
        /// mu = floor(2^502 / P), the precomputed reciprocal used by the Barrett reduction.
        /// </summary>
        [global::IKVM.Attributes.ModifiersAttribute((global::IKVM.Attributes.Modifiers)26)]
        private static global::java.math.BigInteger BARRETT_MU;

        static FpLvl1()
        {
            
            // Order matters here: every later constant reads P, BARRETT_SHIFT reads BARRETT_K, and
            // BARRETT_MU reads BARRETT_SHIFT.
            global::org.bouncycastle.pqc.crypto.sqisign.FpLvl1.P = global::java.math.BigInteger.valueOf(5L).shiftLeft(248).subtract(global::java.math.BigInteger.ONE);
            global::org.bouncycastle.pqc.crypto.sqisign.FpLvl1.TWO = global::java.math.BigInteger.valueOf(2L);
            global::org.bouncycastle.pqc.crypto.sqisign.FpLvl1.TWO_INV = global::org.bouncycastle.pqc.crypto.sqisign.FpLvl1.TWO.modInverse(global::org.bouncycastle.pqc.crypto.sqisign.FpLvl1.P);
            global::org.bouncycastle.pqc.crypto.sqisign.FpLvl1.THREE_INV = global::java.math.BigInteger.valueOf(3L).modInverse(global::org.bouncycastle.pqc.crypto.sqisign.FpLvl1.P);
            global::org.bouncycastle.pqc.crypto.sqisign.FpLvl1.P_PLUS_1_DIV_4 = global::org.bouncycastle.pqc.crypto.sqisign.FpLvl1.P.add(global::java.math.BigInteger.ONE).shiftRight(2);
            global::org.bouncycastle.pqc.crypto.sqisign.FpLvl1.P_MINUS_1_DIV_2 = global::org.bouncycastle.pqc.crypto.sqisign.FpLvl1.P.subtract(global::java.math.BigInteger.ONE).shiftRight(1);
            global::org.bouncycastle.pqc.crypto.sqisign.FpLvl1.P_MINUS_3_DIV_4 = global::org.bouncycastle.pqc.crypto.sqisign.FpLvl1.P.subtract(global::java.math.BigInteger.valueOf(3L)).shiftRight(2);
            global::org.bouncycastle.pqc.crypto.sqisign.FpLvl1.BARRETT_K = global::org.bouncycastle.pqc.crypto.sqisign.FpLvl1.P.bitLength();
            global::org.bouncycastle.pqc.crypto.sqisign.FpLvl1.BARRETT_SHIFT = 2 * global::org.bouncycastle.pqc.crypto.sqisign.FpLvl1.BARRETT_K;
            global::org.bouncycastle.pqc.crypto.sqisign.FpLvl1.BARRETT_MU = global::java.math.BigInteger.ONE.shiftLeft(global::org.bouncycastle.pqc.crypto.sqisign.FpLvl1.BARRETT_SHIFT).divide(global::org.bouncycastle.pqc.crypto.sqisign.FpLvl1.P);
        }

        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private FpLvl1()
        {
        }
        
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static global::org.bouncycastle.pqc.crypto.sqisign.Fp zero()
        {
            
            return new global::org.bouncycastle.pqc.crypto.sqisign.Fp();
        }
        
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static global::org.bouncycastle.pqc.crypto.sqisign.Fp one()
        {
            
            global::org.bouncycastle.pqc.crypto.sqisign.Fp result = new global::org.bouncycastle.pqc.crypto.sqisign.Fp();
            global::org.bouncycastle.pqc.crypto.sqisign.Fp.setOne(result);
            return result;
        }
        
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static int isSquare(global::org.bouncycastle.pqc.crypto.sqisign.Fp value)
        {
            
            // Zero counts as a square and gives −1.
            if (value.v.signum() == 0)
            {
                return -1;
            }
            
            // By Euler's criterion, v^((P−1)/2) is 1 for a nonzero square and P − 1 otherwise, and
            // only 1 maps to −1.
            global::java.math.BigInteger legendre = value.v.modPow(global::org.bouncycastle.pqc.crypto.sqisign.FpLvl1.P_MINUS_1_DIV_2, global::org.bouncycastle.pqc.crypto.sqisign.FpLvl1.P);
            return !legendre.equals(global::java.math.BigInteger.ONE) ? 0 : -1;
        }
        
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static int isZero(global::org.bouncycastle.pqc.crypto.sqisign.Fp value)
        {
            
            return global::org.bouncycastle.pqc.crypto.sqisign.Fp.isZero(value);
        }
        
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static void inv(global::org.bouncycastle.pqc.crypto.sqisign.Fp value)
        {
            
            // BigInteger.modInverse throws for zero, so zero returns early and inv(0) leaves zero
            // in place.
            if (value.v.signum() == 0)
            {
                return ;
            }
            
            global::org.bouncycastle.pqc.crypto.sqisign.FpLvl1.writeV(value, value.v.modInverse(global::org.bouncycastle.pqc.crypto.sqisign.FpLvl1.P));
        }
        
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static void setOne(global::org.bouncycastle.pqc.crypto.sqisign.Fp value)
        {
            
            global::org.bouncycastle.pqc.crypto.sqisign.Fp.setOne(value);
        }
        
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static void setZero(global::org.bouncycastle.pqc.crypto.sqisign.Fp value)
        {
            
            global::org.bouncycastle.pqc.crypto.sqisign.Fp.setZero(value);
        }
        
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static void sqrt(global::org.bouncycastle.pqc.crypto.sqisign.Fp value)
        {
            
            // Computes v^((P+1)/4). For a square v the result r satisfies r² = v, and for a
            // non-square r² = −v, since v^((P−1)/2) = −1. Which of ±r comes out is not normalised.
            global::org.bouncycastle.pqc.crypto.sqisign.FpLvl1.writeV(value, value.v.modPow(global::org.bouncycastle.pqc.crypto.sqisign.FpLvl1.P_PLUS_1_DIV_4, global::org.bouncycastle.pqc.crypto.sqisign.FpLvl1.P));
        }
        
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static void setSmall(global::org.bouncycastle.pqc.crypto.sqisign.Fp result, long value)
        {
            
            global::org.bouncycastle.pqc.crypto.sqisign.Fp.setSmall(result, value);
        }
        
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static int decode(global::org.bouncycastle.pqc.crypto.sqisign.Fp result, byte[] buffer, int offset)
        {
            
            // Reads little-endian. index runs from 31 down to 0, shifting each byte in, so
            // buffer[offset] ends up least significant. C# byte is unsigned, so each byte adds 0
            // to 255 with no sign extension.
            global::java.math.BigInteger accumulated = global::java.math.BigInteger.ZERO;
            int index = 31;
            
            while (true)
            {
                if (index < 0)
                {
                    break;
                }
                
                accumulated = accumulated.shiftLeft(8).or(global::java.math.BigInteger.valueOf((long)((int)buffer[offset + index])));
                index += -1;
            }
            
            // Only canonical encodings below P are accepted and return −1. Anything larger sets
            // result to zero and returns 0.
            if (accumulated.compareTo(global::org.bouncycastle.pqc.crypto.sqisign.FpLvl1.P) < 0)
            {
                global::org.bouncycastle.pqc.crypto.sqisign.FpLvl1.writeV(result, accumulated);
                return -1;
            }
            
            global::org.bouncycastle.pqc.crypto.sqisign.Fp.setZero(result);
            return 0;
        }
        
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static void encode(byte[] buffer, int offset, global::org.bouncycastle.pqc.crypto.sqisign.Fp value)
        {
            
            // Writes 32 bytes with the lowest first, matching decode. intValue() & 255 takes the
            // low 8 bits on each pass, which is correct for nonnegative values below 2^256.
            global::java.math.BigInteger remaining = value.v;
            int index = 0;
            
            while (true)
            {
                if (index >= 32)
                {
                    break;
                }
                
                buffer[offset + index] = (byte)(remaining.intValue() & 255);
                remaining = remaining.shiftRight(8);
                index++;
            }
        }
        
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static int isEqual(global::org.bouncycastle.pqc.crypto.sqisign.Fp x, global::org.bouncycastle.pqc.crypto.sqisign.Fp y)
        {
            
            return global::org.bouncycastle.pqc.crypto.sqisign.Fp.isEqual(x, y);
        }
        
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static void copy(global::org.bouncycastle.pqc.crypto.sqisign.Fp result, global::org.bouncycastle.pqc.crypto.sqisign.Fp value)
        {
            
            global::org.bouncycastle.pqc.crypto.sqisign.Fp.copy(result, value);
        }
        
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static void half(global::org.bouncycastle.pqc.crypto.sqisign.Fp result, global::org.bouncycastle.pqc.crypto.sqisign.Fp value)
        {
            
            // Multiplies by the inverse of 2 and then reduces. For example, half of 1 is (P +
            // 1)/2.
            global::org.bouncycastle.pqc.crypto.sqisign.FpLvl1.writeV(result, global::org.bouncycastle.pqc.crypto.sqisign.FpLvl1.barrettMod(value.v.multiply(global::org.bouncycastle.pqc.crypto.sqisign.FpLvl1.TWO_INV)));
        }
        
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static void neg(global::org.bouncycastle.pqc.crypto.sqisign.Fp result, global::org.bouncycastle.pqc.crypto.sqisign.Fp value)
        {
            
            // Zero maps to zero rather than to P, which keeps the result inside [0, P).
            global::org.bouncycastle.pqc.crypto.sqisign.FpLvl1.writeV(result, value.v.signum() != 0 ? global::org.bouncycastle.pqc.crypto.sqisign.FpLvl1.P.subtract(value.v) : global::java.math.BigInteger.ZERO);
        }
        
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static void progenitor(global::org.bouncycastle.pqc.crypto.sqisign.Fp result, global::org.bouncycastle.pqc.crypto.sqisign.Fp value)
        {
            
            // Computes v^((P−3)/4). Multiplying the result by v gives v^((P+1)/4), the sqrt
            // exponent. v times its square gives v^((P−1)/2), the Euler value, so one
            // exponentiation can supply both a root and a residue test.
            global::org.bouncycastle.pqc.crypto.sqisign.FpLvl1.writeV(result, value.v.modPow(global::org.bouncycastle.pqc.crypto.sqisign.FpLvl1.P_MINUS_3_DIV_4, global::org.bouncycastle.pqc.crypto.sqisign.FpLvl1.P));
        }
        
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static void sqr(global::org.bouncycastle.pqc.crypto.sqisign.Fp result, global::org.bouncycastle.pqc.crypto.sqisign.Fp value)
        {
            
            global::org.bouncycastle.pqc.crypto.sqisign.FpLvl1.writeV(result, global::org.bouncycastle.pqc.crypto.sqisign.FpLvl1.barrettMod(value.v.multiply(value.v)));
        }
        
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static void cswap(global::org.bouncycastle.pqc.crypto.sqisign.Fp x, global::org.bouncycastle.pqc.crypto.sqisign.Fp y, int swap)
        {
            
            // Only the low bit of swap is passed on, so a −1 mask arrives as 1.
            global::org.bouncycastle.pqc.crypto.sqisign.Fp.cswap(x, y, swap & 1);
        }
        
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static void mulSmall(global::org.bouncycastle.pqc.crypto.sqisign.Fp result, global::org.bouncycastle.pqc.crypto.sqisign.Fp value, long factor)
        {
            
            // factor may be negative or large, in which case the product lies outside the usual
            // Barrett range. The final mod in barrettMod still brings it into [0, P).
            global::org.bouncycastle.pqc.crypto.sqisign.FpLvl1.writeV(result, global::org.bouncycastle.pqc.crypto.sqisign.FpLvl1.barrettMod(value.v.multiply(global::java.math.BigInteger.valueOf(factor))));
        }
        
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static void add(global::org.bouncycastle.pqc.crypto.sqisign.Fp result, global::org.bouncycastle.pqc.crypto.sqisign.Fp x, global::org.bouncycastle.pqc.crypto.sqisign.Fp y)
        {
            
            // With both inputs in [0, P) the sum is below 2P, so one subtraction is enough.
            global::java.math.BigInteger sum = x.v.add(y.v);
            
            if (sum.compareTo(global::org.bouncycastle.pqc.crypto.sqisign.FpLvl1.P) >= 0)
            {
                sum = sum.subtract(global::org.bouncycastle.pqc.crypto.sqisign.FpLvl1.P);
            }
            
            global::org.bouncycastle.pqc.crypto.sqisign.FpLvl1.writeV(result, sum);
        }
        
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static void mul(global::org.bouncycastle.pqc.crypto.sqisign.Fp result, global::org.bouncycastle.pqc.crypto.sqisign.Fp x, global::org.bouncycastle.pqc.crypto.sqisign.Fp y)
        {
            
            // The product of two reduced values is below P² < 2^502, within the range
            // BARRETT_SHIFT was sized for.
            global::org.bouncycastle.pqc.crypto.sqisign.FpLvl1.writeV(result, global::org.bouncycastle.pqc.crypto.sqisign.FpLvl1.barrettMod(x.v.multiply(y.v)));
        }
        
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static void sub(global::org.bouncycastle.pqc.crypto.sqisign.Fp result, global::org.bouncycastle.pqc.crypto.sqisign.Fp x, global::org.bouncycastle.pqc.crypto.sqisign.Fp y)
        {
            
            // The difference is above −P, so one addition of P restores the range.
            global::java.math.BigInteger difference = x.v.subtract(y.v);
            
            if (difference.signum() < 0)
            {
                difference = difference.add(global::org.bouncycastle.pqc.crypto.sqisign.FpLvl1.P);
            }
            
            global::org.bouncycastle.pqc.crypto.sqisign.FpLvl1.writeV(result, difference);
        }
        
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static void select(global::org.bouncycastle.pqc.crypto.sqisign.Fp result, global::org.bouncycastle.pqc.crypto.sqisign.Fp x, global::org.bouncycastle.pqc.crypto.sqisign.Fp y, int mask)
        {
            
            global::org.bouncycastle.pqc.crypto.sqisign.Fp.select(result, x, y, mask);
        }
        
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static void div3(global::org.bouncycastle.pqc.crypto.sqisign.Fp result, global::org.bouncycastle.pqc.crypto.sqisign.Fp value)
        {
            
            // Dividing by 3 is done as multiplying by its precomputed inverse and reducing.
            global::org.bouncycastle.pqc.crypto.sqisign.FpLvl1.writeV(result, global::org.bouncycastle.pqc.crypto.sqisign.FpLvl1.barrettMod(value.v.multiply(global::org.bouncycastle.pqc.crypto.sqisign.FpLvl1.THREE_INV)));
        }
        
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static byte[] encode(global::org.bouncycastle.pqc.crypto.sqisign.Fp value)
        {
            
            // 32 bytes, matching ENCODED_BYTES.
            byte[] buffer = new byte[32];
            global::org.bouncycastle.pqc.crypto.sqisign.FpLvl1.encode(buffer, 0, value);
            return buffer;
        }
        
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private static global::java.math.BigInteger barrettMod(global::java.math.BigInteger value)
        {
            
            // Since mu ≤ 2^502/P, the quotient floor(x·mu / 2^502) never exceeds floor(x / P) for
            // nonnegative x. The remainder x − qP is therefore nonnegative and at most a few
            // multiples of P too large, and for x below 2^502 the two conditional subtractions
            // cover that.
            global::java.math.BigInteger quotient = value.multiply(global::org.bouncycastle.pqc.crypto.sqisign.FpLvl1.BARRETT_MU).shiftRight(global::org.bouncycastle.pqc.crypto.sqisign.FpLvl1.BARRETT_SHIFT);
            global::java.math.BigInteger remainder = value.subtract(quotient.multiply(global::org.bouncycastle.pqc.crypto.sqisign.FpLvl1.P));
            
            if (remainder.compareTo(global::org.bouncycastle.pqc.crypto.sqisign.FpLvl1.P) >= 0)
            {
                remainder = remainder.subtract(global::org.bouncycastle.pqc.crypto.sqisign.FpLvl1.P);
            }
            
            if (remainder.compareTo(global::org.bouncycastle.pqc.crypto.sqisign.FpLvl1.P) >= 0)
            {
                remainder = remainder.subtract(global::org.bouncycastle.pqc.crypto.sqisign.FpLvl1.P);
            }
            
            // This fallback handles negative inputs, such as those from a negative mulSmall
            // factor, and inputs at or beyond 2^502, where the estimate can be further off.
            if (remainder.signum() < 0 || remainder.compareTo(global::org.bouncycastle.pqc.crypto.sqisign.FpLvl1.P) >= 0)
            {
                remainder = remainder.mod(global::org.bouncycastle.pqc.crypto.sqisign.FpLvl1.P);
            }
            
            return remainder;
        }

        /// <summary>
        /// Computed results are stored into Fp through this single assignment.
        /// </summary>
        private static void writeV(global::org.bouncycastle.pqc.crypto.sqisign.Fp target, global::java.math.BigInteger value)
        {
            
            target.v = value;
        }
    }
}
