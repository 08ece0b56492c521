/*
 * Implements arithmetic on elements re + i·im of a quadratic extension in which multiplication
 * sets i² = −1, with each part an Fp handled by FpLvl5. Linear operations work on each part
 * through FpLvl5. mul and sqr combine base-field products, while inv and isSquare reduce to the
 * norm re² + im², and sqrt builds a root from base-field square roots. Apart from zero, one and
 * encode, results are written into a caller-supplied Fp2. Predicates join FpLvl5 int masks with
 * bitwise &, so both parts are always examined, and batchedInv, powVartime and sqrtVerify are
 * built on this class's own mul, sqr, copy, inv and sqrt.
 */
using System;

namespace org.bouncycastle.pqc.crypto.sqisign
{
    [global::IKVM.Attributes.SourceFileAttribute("Fp2.java")]
    sealed class Fp2Lvl5 : global::java.lang.Object
    {
        /// <summary>
        /// An encoding is two 64-byte base-field encodings with the real part first, which is the
        /// layout encode and decode use.
        /// </summary>
        public const int ENCODED_BYTES = 128;

        /// <summary>
        /// The private constructor leaves the class as a holder of static methods, and every
        /// operand is passed in explicitly.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private Fp2Lvl5()
        {
        }

        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static global::org.bouncycastle.pqc.crypto.sqisign.Fp2 zero()
        {
            
            return new global::org.bouncycastle.pqc.crypto.sqisign.Fp2();
        }
        
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static global::org.bouncycastle.pqc.crypto.sqisign.Fp2 one()
        {
            
            // Only the real part is set. The imaginary part keeps the value a new Fp2 starts with,
            // the same state that zero() returns.
            global::org.bouncycastle.pqc.crypto.sqisign.Fp2 result = new global::org.bouncycastle.pqc.crypto.sqisign.Fp2();
            global::org.bouncycastle.pqc.crypto.sqisign.FpLvl5.setOne(result.re);
            return result;
        }

        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static void setOne(global::org.bouncycastle.pqc.crypto.sqisign.Fp2 result)
        {
            
            global::org.bouncycastle.pqc.crypto.sqisign.FpLvl5.setOne(result.re);
            // Both parts are written, so unlike one() this fully resets an existing element.
            global::org.bouncycastle.pqc.crypto.sqisign.FpLvl5.setZero(result.im);
        }
        
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static void setZero(global::org.bouncycastle.pqc.crypto.sqisign.Fp2 result)
        {
            
            global::org.bouncycastle.pqc.crypto.sqisign.FpLvl5.setZero(result.re);
            global::org.bouncycastle.pqc.crypto.sqisign.FpLvl5.setZero(result.im);
        }
        
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static void setSmall(global::org.bouncycastle.pqc.crypto.sqisign.Fp2 result, long value)
        {
            
            // Embeds a base-field integer as value + 0i by also clearing the imaginary part.
            global::org.bouncycastle.pqc.crypto.sqisign.FpLvl5.setSmall(result.re, value);
            global::org.bouncycastle.pqc.crypto.sqisign.FpLvl5.setZero(result.im);
        }
        
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static void add(global::org.bouncycastle.pqc.crypto.sqisign.Fp2 result, global::org.bouncycastle.pqc.crypto.sqisign.Fp2 x, global::org.bouncycastle.pqc.crypto.sqisign.Fp2 y)
        {
            
            // Each output part reads only the matching input parts, so result may be the same
            // object as x or y.
            global::org.bouncycastle.pqc.crypto.sqisign.FpLvl5.add(result.re, x.re, y.re);
            global::org.bouncycastle.pqc.crypto.sqisign.FpLvl5.add(result.im, x.im, y.im);
        }
        
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static void addOne(global::org.bouncycastle.pqc.crypto.sqisign.Fp2 result, global::org.bouncycastle.pqc.crypto.sqisign.Fp2 value)
        {
            
            // A fresh one is built on every call. Only the real part changes and the imaginary
            // part is copied across, so result may be the same object as value.
            global::org.bouncycastle.pqc.crypto.sqisign.Fp oneValue = global::org.bouncycastle.pqc.crypto.sqisign.FpLvl5.one();
            global::org.bouncycastle.pqc.crypto.sqisign.FpLvl5.add(result.re, value.re, oneValue);
            global::org.bouncycastle.pqc.crypto.sqisign.FpLvl5.copy(result.im, value.im);
        }
        
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static void sub(global::org.bouncycastle.pqc.crypto.sqisign.Fp2 result, global::org.bouncycastle.pqc.crypto.sqisign.Fp2 x, global::org.bouncycastle.pqc.crypto.sqisign.Fp2 y)
        {
            
            global::org.bouncycastle.pqc.crypto.sqisign.FpLvl5.sub(result.re, x.re, y.re);
            global::org.bouncycastle.pqc.crypto.sqisign.FpLvl5.sub(result.im, x.im, y.im);
        }
        
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static void neg(global::org.bouncycastle.pqc.crypto.sqisign.Fp2 result, global::org.bouncycastle.pqc.crypto.sqisign.Fp2 value)
        {
            
            global::org.bouncycastle.pqc.crypto.sqisign.FpLvl5.neg(result.re, value.re);
            global::org.bouncycastle.pqc.crypto.sqisign.FpLvl5.neg(result.im, value.im);
        }
        
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static void mulSmall(global::org.bouncycastle.pqc.crypto.sqisign.Fp2 result, global::org.bouncycastle.pqc.crypto.sqisign.Fp2 value, long factor)
        {
            
            // Scaling by an integer multiplies each part on its own, since (a + bi)·k = ak + bk·i.
            global::org.bouncycastle.pqc.crypto.sqisign.FpLvl5.mulSmall(result.re, value.re, factor);
            global::org.bouncycastle.pqc.crypto.sqisign.FpLvl5.mulSmall(result.im, value.im, factor);
        }
        
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static void half(global::org.bouncycastle.pqc.crypto.sqisign.Fp2 result, global::org.bouncycastle.pqc.crypto.sqisign.Fp2 value)
        {
            
            global::org.bouncycastle.pqc.crypto.sqisign.FpLvl5.half(result.re, value.re);
            global::org.bouncycastle.pqc.crypto.sqisign.FpLvl5.half(result.im, value.im);
        }

        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static void inv(global::org.bouncycastle.pqc.crypto.sqisign.Fp2 value)
        {
            
            // Inverts in place as the conjugate over the norm, 1/(a + bi) = (a − bi)/(a² + b²), so
            // only one base-field inversion is needed. For example, 1 + 2i has norm 5 and becomes
            // (1 − 2i)/5. A zero input gives a zero norm, and the outcome then depends on what
            // FpLvl5.inv does with zero.
            global::org.bouncycastle.pqc.crypto.sqisign.Fp norm = new global::org.bouncycastle.pqc.crypto.sqisign.Fp();
            global::org.bouncycastle.pqc.crypto.sqisign.Fp imSquared = new global::org.bouncycastle.pqc.crypto.sqisign.Fp();
            global::org.bouncycastle.pqc.crypto.sqisign.FpLvl5.sqr(norm, value.re);
            global::org.bouncycastle.pqc.crypto.sqisign.FpLvl5.sqr(imSquared, value.im);
            global::org.bouncycastle.pqc.crypto.sqisign.FpLvl5.add(norm, norm, imSquared);
            global::org.bouncycastle.pqc.crypto.sqisign.FpLvl5.inv(norm);
            global::org.bouncycastle.pqc.crypto.sqisign.FpLvl5.mul(value.re, value.re, norm);
            global::org.bouncycastle.pqc.crypto.sqisign.FpLvl5.mul(value.im, value.im, norm);
            // The conjugate's sign is applied after scaling. Negating before the multiply would
            // give the same value.
            global::org.bouncycastle.pqc.crypto.sqisign.FpLvl5.neg(value.im, value.im);
        }
        
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static void batchedInv(global::org.bouncycastle.pqc.crypto.sqisign.Fp2[] values, int count)
        {
            
            // Returning early for an empty batch keeps values[0] from being read below.
            if (count == 0)
            {
                return ;
            }
            
            // Montgomery's trick inverts count elements with a single inv call plus about three
            // multiplications per element. prefixProducts[i] holds values[0]·…·values[i], and
            // inverses[k] holds the inverse of values[0]·…·values[count−1−k].
            global::org.bouncycastle.pqc.crypto.sqisign.Fp2[] prefixProducts = new global::org.bouncycastle.pqc.crypto.sqisign.Fp2[count];
            global::org.bouncycastle.pqc.crypto.sqisign.Fp2[] inverses = new global::org.bouncycastle.pqc.crypto.sqisign.Fp2[count];
            int index = 0;
            
            while (true)
            {
                if (index >= count)
                {
                    break;
                }
                
                // Every slot gets its own fresh element, because copy and mul write into existing
                // objects.
                prefixProducts[index] = new global::org.bouncycastle.pqc.crypto.sqisign.Fp2();
                inverses[index] = new global::org.bouncycastle.pqc.crypto.sqisign.Fp2();
                index++;
            }
            
            global::org.bouncycastle.pqc.crypto.sqisign.Fp2Lvl5.copy(prefixProducts[0], values[0]);
            index = 1;
            
            while (true)
            {
                if (index >= count)
                {
                    break;
                }
                
                // Each prefix extends the previous one by one factor.
                global::org.bouncycastle.pqc.crypto.sqisign.Fp2Lvl5.mul(prefixProducts[index], prefixProducts[index - 1], values[index]);
                index++;
            }
            
            // One inversion of the full product serves every element. A zero anywhere in values
            // makes this product zero, so all outputs then depend on how inv treats zero.
            global::org.bouncycastle.pqc.crypto.sqisign.Fp2 totalInverse = new global::org.bouncycastle.pqc.crypto.sqisign.Fp2();
            global::org.bouncycastle.pqc.crypto.sqisign.Fp2Lvl5.copy(totalInverse, prefixProducts[count - 1]);
            global::org.bouncycastle.pqc.crypto.sqisign.Fp2Lvl5.inv(totalInverse);
            global::org.bouncycastle.pqc.crypto.sqisign.Fp2Lvl5.copy(inverses[0], totalInverse);
            int step = 1;
            
            while (true)
            {
                if (step >= count)
                {
                    break;
                }
                
                // Multiplying by the last remaining factor removes it: inverses[step] =
                // inverses[step−1]·values[count−step]. For count 3 with values a, b, c, inverses
                // becomes 1/(abc), 1/(ab), 1/a.
                global::org.bouncycastle.pqc.crypto.sqisign.Fp2Lvl5.mul(inverses[step], inverses[step - 1], values[count - step]);
                step++;
            }
            
            // values is only overwritten from here on, after its last read, so the in-place output
            // stays correct. The first slot gets inverses[count−1], which is 1/values[0].
            global::org.bouncycastle.pqc.crypto.sqisign.Fp2Lvl5.copy(values[0], inverses[count - 1]);
            step = 1;
            
            while (true)
            {
                if (step >= count)
                {
                    break;
                }
                
                // The product up to step−1 times the inverse of the product up to step leaves
                // 1/values[step]. Continuing the a, b, c example: values[1] = a·1/(ab) = 1/b, and
                // values[2] = ab·1/(abc) = 1/c.
                global::org.bouncycastle.pqc.crypto.sqisign.Fp2Lvl5.mul(values[step], prefixProducts[step - 1], inverses[count - step - 1]);
                step++;
            }
        }
        
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static void powVartime(global::org.bouncycastle.pqc.crypto.sqisign.Fp2 result, global::org.bouncycastle.pqc.crypto.sqisign.Fp2 baseValue, global::java.math.BigInteger exponent)
        {
            
            // Right-to-left square-and-multiply: power steps through base^(2^bit), and result
            // multiplies in the terms whose exponent bit is set. Because it branches on each bit,
            // the running time depends on the exponent. The base is copied before result is set to
            // one, so result may be the same object as baseValue. Exponent 5 (binary 101)
            // multiplies in base and base^4, and exponent 0 has bit length 0 and yields one.
            global::org.bouncycastle.pqc.crypto.sqisign.Fp2 power = new global::org.bouncycastle.pqc.crypto.sqisign.Fp2();
            global::org.bouncycastle.pqc.crypto.sqisign.Fp2Lvl5.copy(power, baseValue);
            global::org.bouncycastle.pqc.crypto.sqisign.Fp2Lvl5.setOne(result);
            int bitCount = exponent.bitLength();
            int bit = 0;
            
            while (true)
            {
                if (bit >= bitCount)
                {
                    break;
                }
                
                if (exponent.testBit(bit))
                {
                    global::org.bouncycastle.pqc.crypto.sqisign.Fp2Lvl5.mul(result, result, power);
                }
                
                global::org.bouncycastle.pqc.crypto.sqisign.Fp2Lvl5.sqr(power, power);
                bit++;
            }
        }
        
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static int isZero(global::org.bouncycastle.pqc.crypto.sqisign.Fp2 value)
        {
            
            // Both parts are tested with no early exit, and the two masks are joined with bitwise
            // &.
            return global::org.bouncycastle.pqc.crypto.sqisign.FpLvl5.isZero(value.re) & global::org.bouncycastle.pqc.crypto.sqisign.FpLvl5.isZero(value.im);
        }
        
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static int isOne(global::org.bouncycastle.pqc.crypto.sqisign.Fp2 value)
        {
            
            global::org.bouncycastle.pqc.crypto.sqisign.Fp oneValue = global::org.bouncycastle.pqc.crypto.sqisign.FpLvl5.one();
            // True only for exactly 1 + 0i.
            return global::org.bouncycastle.pqc.crypto.sqisign.FpLvl5.isEqual(value.re, oneValue) & global::org.bouncycastle.pqc.crypto.sqisign.FpLvl5.isZero(value.im);
        }
        
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static int isEqual(global::org.bouncycastle.pqc.crypto.sqisign.Fp2 x, global::org.bouncycastle.pqc.crypto.sqisign.Fp2 y)
        {
            
            return global::org.bouncycastle.pqc.crypto.sqisign.FpLvl5.isEqual(x.re, y.re) & global::org.bouncycastle.pqc.crypto.sqisign.FpLvl5.isEqual(x.im, y.im);
        }
        
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static int isSquare(global::org.bouncycastle.pqc.crypto.sqisign.Fp2 value)
        {
            
            // An element of the extension is a square exactly when its norm re² + im² is a square
            // in the base field, so a single base-field test decides.
            global::org.bouncycastle.pqc.crypto.sqisign.Fp norm = new global::org.bouncycastle.pqc.crypto.sqisign.Fp();
            global::org.bouncycastle.pqc.crypto.sqisign.Fp imSquared = new global::org.bouncycastle.pqc.crypto.sqisign.Fp();
            global::org.bouncycastle.pqc.crypto.sqisign.FpLvl5.sqr(norm, value.re);
            global::org.bouncycastle.pqc.crypto.sqisign.FpLvl5.sqr(imSquared, value.im);
            global::org.bouncycastle.pqc.crypto.sqisign.FpLvl5.add(norm, norm, imSquared);
            return global::org.bouncycastle.pqc.crypto.sqisign.FpLvl5.isSquare(norm);
        }
        
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static void sqrt(global::org.bouncycastle.pqc.crypto.sqisign.Fp2 value)
        {
            
            // Overwrites value with a square root built from base-field operations. For a + bi it
            // takes the base-field root of the norm a² + b², or a itself when b is zero, and adds
            // a. It then uses progenitor of twice that sum to form the candidate parts t0 and t1 =
            // b·progenitor. The output is a true root only when value is a square, and sqrtVerify
            // reports whether it is.
            global::org.bouncycastle.pqc.crypto.sqisign.Fp t0 = new global::org.bouncycastle.pqc.crypto.sqisign.Fp();
            global::org.bouncycastle.pqc.crypto.sqisign.Fp t1 = new global::org.bouncycastle.pqc.crypto.sqisign.Fp();
            global::org.bouncycastle.pqc.crypto.sqisign.Fp t2 = new global::org.bouncycastle.pqc.crypto.sqisign.Fp();
            global::org.bouncycastle.pqc.crypto.sqisign.Fp t3 = new global::org.bouncycastle.pqc.crypto.sqisign.Fp();
            global::org.bouncycastle.pqc.crypto.sqisign.FpLvl5.sqr(t0, value.re);
            global::org.bouncycastle.pqc.crypto.sqisign.FpLvl5.sqr(t1, value.im);
            global::org.bouncycastle.pqc.crypto.sqisign.FpLvl5.add(t0, t0, t1);
            global::org.bouncycastle.pqc.crypto.sqisign.FpLvl5.sqrt(t0);
            // The mask from isZero(value.im) switches t0 between the norm's root and re itself.
            global::org.bouncycastle.pqc.crypto.sqisign.FpLvl5.select(t0, t0, value.re, global::org.bouncycastle.pqc.crypto.sqisign.FpLvl5.isZero(value.im));
            global::org.bouncycastle.pqc.crypto.sqisign.FpLvl5.add(t0, t0, value.re);
            global::org.bouncycastle.pqc.crypto.sqisign.FpLvl5.add(t2, t0, t0);
            global::org.bouncycastle.pqc.crypto.sqisign.FpLvl5.progenitor(t1, t2);
            global::org.bouncycastle.pqc.crypto.sqisign.FpLvl5.mul(t0, t0, t1);
            global::org.bouncycastle.pqc.crypto.sqisign.FpLvl5.mul(t1, t1, value.im);
            // rootFound checks whether (2·t0)² equals t2, twice the sum formed above. The two
            // select calls below then pick between the pairs (t0, t1) and (t1, −t0) for the real
            // and imaginary parts.
            global::org.bouncycastle.pqc.crypto.sqisign.FpLvl5.add(t3, t0, t0);
            global::org.bouncycastle.pqc.crypto.sqisign.FpLvl5.sqr(t3, t3);
            global::org.bouncycastle.pqc.crypto.sqisign.FpLvl5.sub(t2, t2, t3);
            int rootFound = global::org.bouncycastle.pqc.crypto.sqisign.FpLvl5.isZero(t2);
            global::org.bouncycastle.pqc.crypto.sqisign.FpLvl5.neg(t3, t0);
            global::org.bouncycastle.pqc.crypto.sqisign.FpLvl5.copy(t2, t1);
            global::org.bouncycastle.pqc.crypto.sqisign.FpLvl5.select(t2, t2, t0, rootFound);
            global::org.bouncycastle.pqc.crypto.sqisign.FpLvl5.select(t3, t3, t1, rootFound);
            // The remaining steps choose one of the two roots ±r in a fixed way. Whether the real
            // part is zero is unaffected by negation, so testing it now is enough.
            int reIsZero = global::org.bouncycastle.pqc.crypto.sqisign.FpLvl5.isZero(t2);
            byte[] encoded = new byte[64];
            global::org.bouncycastle.pqc.crypto.sqisign.FpLvl5.encode(encoded, 0, t2);
            // The low bit of the first encoded byte serves as the parity bit. The sbyte cast then
            // & 1 yields 0 or 1, and negation turns that into a 0 or −1 mask.
            int reOdd = -((int)((sbyte)encoded[0]) & 1);
            global::org.bouncycastle.pqc.crypto.sqisign.FpLvl5.encode(encoded, 0, t3);
            int imOdd = -((int)((sbyte)encoded[0]) & 1);
            // Because & binds tighter than |, this is reOdd | (reIsZero & imOdd). The root is
            // negated when its real part is odd, or when the real part is zero and the imaginary
            // part is odd.
            int negate = reOdd | reIsZero & imOdd;
            global::org.bouncycastle.pqc.crypto.sqisign.FpLvl5.neg(t0, t2);
            // The same mask is applied to both parts, so the whole root is either negated or kept
            // as one.
            global::org.bouncycastle.pqc.crypto.sqisign.FpLvl5.select(value.re, t2, t0, negate);
            global::org.bouncycastle.pqc.crypto.sqisign.FpLvl5.neg(t0, t3);
            global::org.bouncycastle.pqc.crypto.sqisign.FpLvl5.select(value.im, t3, t0, negate);
        }
        
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static int sqrtVerify(global::org.bouncycastle.pqc.crypto.sqisign.Fp2 value)
        {
            
            // value is replaced by sqrt's output whether or not that output is a real root. The
            // returned mask comes from squaring it and comparing against the saved copy, and tells
            // the caller which case occurred.
            global::org.bouncycastle.pqc.crypto.sqisign.Fp2 original = new global::org.bouncycastle.pqc.crypto.sqisign.Fp2();
            global::org.bouncycastle.pqc.crypto.sqisign.Fp2 squared = new global::org.bouncycastle.pqc.crypto.sqisign.Fp2();
            global::org.bouncycastle.pqc.crypto.sqisign.Fp2Lvl5.copy(original, value);
            global::org.bouncycastle.pqc.crypto.sqisign.Fp2Lvl5.sqrt(value);
            global::org.bouncycastle.pqc.crypto.sqisign.Fp2Lvl5.sqr(squared, value);
            return global::org.bouncycastle.pqc.crypto.sqisign.Fp2Lvl5.isEqual(original, squared);
        }
        
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static void select(global::org.bouncycastle.pqc.crypto.sqisign.Fp2 result, global::org.bouncycastle.pqc.crypto.sqisign.Fp2 x, global::org.bouncycastle.pqc.crypto.sqisign.Fp2 y, int mask)
        {
            
            // One mask drives both parts, so the chosen element is taken whole.
            global::org.bouncycastle.pqc.crypto.sqisign.FpLvl5.select(result.re, x.re, y.re, mask);
            global::org.bouncycastle.pqc.crypto.sqisign.FpLvl5.select(result.im, x.im, y.im, mask);
        }
        
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static byte[] encode(global::org.bouncycastle.pqc.crypto.sqisign.Fp2 value)
        {
            
            // 128 bytes, matching ENCODED_BYTES.
            byte[] buffer = new byte[128];
            global::org.bouncycastle.pqc.crypto.sqisign.Fp2Lvl5.encode(buffer, 0, value);
            return buffer;
        }
        
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static void encode(byte[] buffer, int offset, global::org.bouncycastle.pqc.crypto.sqisign.Fp2 value)
        {
            
            // The real part fills offset to offset+63, and the imaginary part follows at
            // offset+64.
            global::org.bouncycastle.pqc.crypto.sqisign.FpLvl5.encode(buffer, offset, value.re);
            global::org.bouncycastle.pqc.crypto.sqisign.FpLvl5.encode(buffer, offset + 64, value.im);
        }
        
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static int decode(global::org.bouncycastle.pqc.crypto.sqisign.Fp2 result, byte[] buffer, int offset)
        {
            
            // Both halves are decoded even if the first one fails, and the masks are joined with
            // &. result is written either way, so callers must check the returned mask.
            int reValid = global::org.bouncycastle.pqc.crypto.sqisign.FpLvl5.decode(result.re, buffer, offset);
            int imValid = global::org.bouncycastle.pqc.crypto.sqisign.FpLvl5.decode(result.im, buffer, offset + 64);
            return reValid & imValid;
        }
        
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static void copy(global::org.bouncycastle.pqc.crypto.sqisign.Fp2 result, global::org.bouncycastle.pqc.crypto.sqisign.Fp2 value)
        {
            
            global::org.bouncycastle.pqc.crypto.sqisign.FpLvl5.copy(result.re, value.re);
            global::org.bouncycastle.pqc.crypto.sqisign.FpLvl5.copy(result.im, value.im);
        }
        
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static void sqr(global::org.bouncycastle.pqc.crypto.sqisign.Fp2 result, global::org.bouncycastle.pqc.crypto.sqisign.Fp2 value)
        {
            
            // Squares with two base-field multiplications: (a + bi)² = (a + b)(a − b) + 2ab·i. For
            // 1 + 2i: sum 3, difference −1, real part −3, imaginary part 4, giving −3 + 4i.
            // Outputs are built in temporaries and copied at the end, so result may be the same
            // object as value.
            global::org.bouncycastle.pqc.crypto.sqisign.Fp sum = new global::org.bouncycastle.pqc.crypto.sqisign.Fp();
            global::org.bouncycastle.pqc.crypto.sqisign.Fp difference = new global::org.bouncycastle.pqc.crypto.sqisign.Fp();
            global::org.bouncycastle.pqc.crypto.sqisign.Fp realPart = new global::org.bouncycastle.pqc.crypto.sqisign.Fp();
            global::org.bouncycastle.pqc.crypto.sqisign.Fp imagPart = new global::org.bouncycastle.pqc.crypto.sqisign.Fp();
            global::org.bouncycastle.pqc.crypto.sqisign.FpLvl5.add(sum, value.re, value.im);
            global::org.bouncycastle.pqc.crypto.sqisign.FpLvl5.sub(difference, value.re, value.im);
            global::org.bouncycastle.pqc.crypto.sqisign.FpLvl5.mul(imagPart, value.re, value.im);
            global::org.bouncycastle.pqc.crypto.sqisign.FpLvl5.add(imagPart, imagPart, imagPart);
            global::org.bouncycastle.pqc.crypto.sqisign.FpLvl5.mul(realPart, sum, difference);
            global::org.bouncycastle.pqc.crypto.sqisign.FpLvl5.copy(result.re, realPart);
            global::org.bouncycastle.pqc.crypto.sqisign.FpLvl5.copy(result.im, imagPart);
        }
        
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static void mul(global::org.bouncycastle.pqc.crypto.sqisign.Fp2 result, global::org.bouncycastle.pqc.crypto.sqisign.Fp2 x, global::org.bouncycastle.pqc.crypto.sqisign.Fp2 y)
        {
            
            // Karatsuba-style product with three base multiplications: real = ac − bd and imag =
            // (a + b)(c + d) − bd − ac. For (1 + 2i)(3 + 4i): the cross product is 21, bd is 8 and
            // ac is 3, so imag = 21 − 8 − 3 = 10 and real = 3 − 8 = −5. Temporaries are copied
            // into result only at the end, so result may alias x or y.
            global::org.bouncycastle.pqc.crypto.sqisign.Fp crossProduct = new global::org.bouncycastle.pqc.crypto.sqisign.Fp();
            global::org.bouncycastle.pqc.crypto.sqisign.Fp imagProduct = new global::org.bouncycastle.pqc.crypto.sqisign.Fp();
            global::org.bouncycastle.pqc.crypto.sqisign.Fp realProduct = new global::org.bouncycastle.pqc.crypto.sqisign.Fp();
            global::org.bouncycastle.pqc.crypto.sqisign.Fp imagPart = new global::org.bouncycastle.pqc.crypto.sqisign.Fp();
            global::org.bouncycastle.pqc.crypto.sqisign.FpLvl5.add(crossProduct, x.re, x.im);
            global::org.bouncycastle.pqc.crypto.sqisign.FpLvl5.add(imagProduct, y.re, y.im);
            global::org.bouncycastle.pqc.crypto.sqisign.FpLvl5.mul(crossProduct, crossProduct, imagProduct);
            // imagProduct is reused here. It held y.re + y.im until the cross product was formed,
            // and from here on it holds x.im·y.im.
            global::org.bouncycastle.pqc.crypto.sqisign.FpLvl5.mul(imagProduct, x.im, y.im);
            global::org.bouncycastle.pqc.crypto.sqisign.FpLvl5.mul(realProduct, x.re, y.re);
            global::org.bouncycastle.pqc.crypto.sqisign.FpLvl5.sub(imagPart, crossProduct, imagProduct);
            global::org.bouncycastle.pqc.crypto.sqisign.FpLvl5.sub(imagPart, imagPart, realProduct);
            // realProduct is updated only after the imaginary part has used its original value ac.
            global::org.bouncycastle.pqc.crypto.sqisign.FpLvl5.sub(realProduct, realProduct, imagProduct);
            global::org.bouncycastle.pqc.crypto.sqisign.FpLvl5.copy(result.re, realProduct);
            global::org.bouncycastle.pqc.crypto.sqisign.FpLvl5.copy(result.im, imagPart);
        }
    }
}
