/*
 * Wraps one field element modulo Q as an 8-limb array in the Montgomery form used by
 * SM9P256V1Field, and exposes it through the ECFieldElement operations. Each operation allocates a
 * fresh result array, calls the matching SM9P256V1Field routine and wraps the result. Operand
 * limbs are never modified. Conversions to and from BigInteger go through the field's Montgomery
 * conversion.
 */
using org.bouncycastle.math.raw;
using org.bouncycastle.util;
using org.bouncycastle.util.encoders;

namespace org.bouncycastle.math.ec.custom.gm
{
    /// <summary>
    /// SM9P256V1 field element — values mod q.
    /// </summary>
    public class SM9P256V1FieldElement
        : ECFieldElement.AbstractFp
    {
        public static readonly java.math.BigInteger Q = new java.math.BigInteger(1, Hex.decodeStrict("B640000002A3A6F1D603AB4FF58EC74521F2934B1A7AEEDBE56F9B27E351457D"));

        protected internal int[] x;

        /// <summary>
        /// Takes ownership of the array without copying or range checking, so callers must pass
        /// limbs already in stored form.
        /// </summary>
        protected internal SM9P256V1FieldElement(int[] x)
        {
            this.x = x;
        }

        /// <summary>
        /// Accepts only 0 ≤ x &lt; Q and rejects null, then converts x to stored form.
        /// </summary>
        public SM9P256V1FieldElement(java.math.BigInteger x)
        {
            if (x == null || x.signum() < 0 || x.compareTo(Q) >= 0)
                throw new java.lang.IllegalArgumentException("x value invalid for SM9P256V1FieldElement");

            this.x = SM9P256V1Field.fromBigInteger(x);
        }

        public override java.math.BigInteger toBigInteger()
        {
            return SM9P256V1Field.toBigInteger(x);
        }

        /// <summary>
        /// All-zero limbs are the stored form of zero.
        /// </summary>
        public SM9P256V1FieldElement()
        {
            this.x = Nat256.create();
        }

        public override bool isZero()
        {
            return Nat256.isZero(x);
        }

        public override bool isOne()
        {
            // SM9P256V1Field.ONE is the stored form of 1, not the integer 1.
            return Nat256.eq(x, SM9P256V1Field.ONE);
        }

        public override bool testBitZero()
        {
            // The parity of the stored limbs differs from the parity of the value, so the element
            // is converted out of Montgomery form first.
            return toBigInteger().testBit(0);
        }

        public override string getFieldName()
        {
            return "SM9P256V1Field";
        }

        public override int getFieldSize()
        {
            return Q.bitLength();
        }

        public override ECFieldElement add(ECFieldElement b)
        {
            int[] z = Nat256.create();
            // Both operands must be SM9P256V1FieldElement. The cast throws for any other element
            // type.
            SM9P256V1Field.add(x, ((SM9P256V1FieldElement)b).x, z);
            return new SM9P256V1FieldElement(z);
        }

        public override ECFieldElement addOne()
        {
            int[] z = Nat256.create();
            SM9P256V1Field.add(x, SM9P256V1Field.ONE, z);
            return new SM9P256V1FieldElement(z);
        }

        public override ECFieldElement subtract(ECFieldElement b)
        {
            int[] z = Nat256.create();
            SM9P256V1Field.subtract(x, ((SM9P256V1FieldElement)b).x, z);
            return new SM9P256V1FieldElement(z);
        }

        public override ECFieldElement multiply(ECFieldElement b)
        {
            int[] z = Nat256.create();
            SM9P256V1Field.multiply(x, ((SM9P256V1FieldElement)b).x, z);
            return new SM9P256V1FieldElement(z);
        }

        public override ECFieldElement divide(ECFieldElement b)
        {
            int[] z = Nat256.create();
            // Computes x·b^−1: b is inverted into z first, then z is multiplied by x in place.
            SM9P256V1Field.inv(((SM9P256V1FieldElement)b).x, z);
            SM9P256V1Field.multiply(z, x, z);
            return new SM9P256V1FieldElement(z);
        }

        public override ECFieldElement negate()
        {
            int[] z = Nat256.create();
            SM9P256V1Field.negate(x, z);
            return new SM9P256V1FieldElement(z);
        }

        public override ECFieldElement square()
        {
            int[] z = Nat256.create();
            SM9P256V1Field.square(x, z);
            return new SM9P256V1FieldElement(z);
        }

        public override ECFieldElement invert()
        {
            int[] z = Nat256.create();
            SM9P256V1Field.inv(x, z);
            return new SM9P256V1FieldElement(z);
        }

        public override ECFieldElement sqrt()
        {
            return null;
        }

        public override bool equals(object obj)
        {
            if (obj == this)
                return true;

            SM9P256V1FieldElement other = obj as SM9P256V1FieldElement;
            if (other == null)
                return false;

            // Limb equality matches value equality because arithmetic results are kept below q, so
            // each value has exactly one stored form.
            return Nat256.eq(x, other.x);
        }

        public override int hashCode()
        {
            // Equal elements have equal limbs and therefore equal hashes.
            return Q.hashCode() ^ Arrays.hashCode(x, 0, 8);
        }
    }
}
