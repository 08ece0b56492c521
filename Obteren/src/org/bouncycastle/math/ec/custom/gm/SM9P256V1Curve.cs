/*
 * Defines a prime-field elliptic curve whose field elements are SM9P256V1FieldElement values. The
 * constructor fixes the coefficients, the group order and the one supported coordinate system.
 * Points are built through createRawPoint, which the base curve machinery and the nested lookup
 * table both use. Each curve instance creates its shared infinity point once. The lookup table
 * packs point coordinates into one flat int array, so scalar-multiplication code can fetch
 * precomputed points either in constant time or by direct index.
 */
using org.bouncycastle.math.raw;
using org.bouncycastle.util.encoders;

namespace org.bouncycastle.math.ec.custom.gm
{
    /// <summary>
    /// SM9P256V1 curve — y^2 = x^3 + 5 over the SM9 256-bit prime, cofactor 1.
    /// </summary>
    public class SM9P256V1Curve : ECCurve.AbstractFp
    {
        public static readonly java.math.BigInteger q = SM9P256V1FieldElement.Q;

        private const int SM9P256V1_DEFAULT_COORDS = 2;
        /// <summary>
        /// Shared Z array for table lookups. It holds the field element for one, which the element
        /// constructor stores in Montgomery form, so looked-up points come back with Z equal to
        /// one.
        /// </summary>
        private static ECFieldElement[] SM9P256V1_AFFINE_ZS = new ECFieldElement[] { new SM9P256V1FieldElement(ECConstants.ONE) };

        protected internal SM9P256V1Point infinity;

        public SM9P256V1Curve()
            : base(q)
        {
            // Infinity has null coordinates, and getInfinity returns this same instance on every
            // call.
            this.infinity = new SM9P256V1Point(this, null, null);

            // fromBigInteger converts to the Montgomery form used by the field arithmetic, so a
            // and b hold converted limbs, not the plain integers 0 and 5.
            this.a = fromBigInteger(ECConstants.ZERO);
            this.b = fromBigInteger(java.math.BigInteger.valueOf(5L));
            this.order = new java.math.BigInteger(1, Hex.decodeStrict("B640000002A3A6F1D603AB4FF58EC74449F2934B18EA8BEEE56EE19CD69ECF25"));
            this.cofactor = java.math.BigInteger.valueOf(1L);

            this.coord = SM9P256V1_DEFAULT_COORDS;
        }

        public override ECFieldElement fromBigInteger(java.math.BigInteger x)
        {
            return new SM9P256V1FieldElement(x);
        }

        /// <summary>
        /// Returns a fresh instance. Because every parameter is fixed in the constructor, the copy
        /// has the same a, b, order and coordinate system.
        /// </summary>
        protected internal override ECCurve cloneCurve()
        {
            return new SM9P256V1Curve();
        }

        /// <summary>
        /// Only the default coordinate value set in the constructor is accepted, and every other
        /// value reports unsupported.
        /// </summary>
        public override bool supportsCoordinateSystem(int coord)
        {
            switch (coord)
            {
            case SM9P256V1_DEFAULT_COORDS:
                return true;
            default:
                return false;
            }
        }

        public override java.math.BigInteger getQ()
        {
            return q;
        }

        public override int getFieldSize()
        {
            return q.bitLength();
        }

        protected internal override ECPoint createRawPoint(ECFieldElement x, ECFieldElement y)
        {
            return new SM9P256V1Point(this, x, y);
        }

        protected internal override ECPoint createRawPoint(ECFieldElement x, ECFieldElement y, ECFieldElement[] zs)
        {
            return new SM9P256V1Point(this, x, y, zs);
        }

        public override ECPoint getInfinity()
        {
            return infinity;
        }

        /// <summary>
        /// Point i occupies ints 16*i through 16*i+15: 8 limbs of raw x, then 8 of raw y, still in
        /// Montgomery form. Z is not stored. Example: len = 3 gives a 48-int table, and point 2
        /// starts at 32.
        /// </summary>
        public override ECLookupTable createCacheSafeLookupTable(ECPoint[] points, int off, int len)
        {
            int FE_INTS = 8;
            int[] table = new int[len * FE_INTS * 2];
            {
                int pos = 0;
                for (int i = 0; i < len; ++i)
                {
                    ECPoint p = points[off + i];
                    Nat256.copy(((SM9P256V1FieldElement)p.getRawXCoord()).x, 0, table, pos); pos += FE_INTS;
                    Nat256.copy(((SM9P256V1FieldElement)p.getRawYCoord()).x, 0, table, pos); pos += FE_INTS;
                }
            }

            return new SM9P256V1LookupTable(this, len, table);
        }

        public override ECFieldElement randomFieldElement(java.security.SecureRandom r)
        {
            int[] x = Nat256.create();
            SM9P256V1Field.random(r, x);
            return new SM9P256V1FieldElement(x);
        }

        public override ECFieldElement randomFieldElementMult(java.security.SecureRandom r)
        {
            int[] x = Nat256.create();
            SM9P256V1Field.randomMult(r, x);
            return new SM9P256V1FieldElement(x);
        }

        private class SM9P256V1LookupTable : AbstractECLookupTable
        {
            private readonly SM9P256V1Curve m_outer;
            private readonly int[] m_table;
            private readonly int m_size;

            /// <summary>
            /// Takes the packed array without copying it. size counts 16-int entries.
            /// </summary>
            internal SM9P256V1LookupTable(SM9P256V1Curve outer, int size, int[] table)
            {
                this.m_size = size;
                this.m_table = table;
                this.m_outer = outer;
            }

            public override int getSize()
            {
                return m_size;
            }

            /// <summary>
            /// Reads every entry whatever the index, so the memory access pattern does not depend
            /// on which point is wanted.
            /// </summary>
            public override ECPoint lookup(int index)
            {
                int[] x = Nat256.create();
                int[] y = Nat256.create();
                int pos = 0;

                for (int i = 0; i < m_size; ++i)
                {
                    // MASK is all ones only when i equals index. For i = index = 3, (0 - 1) >> 31
                    // = -1. For i = 2 and index = 3, (1 - 1) >> 31 = 0. An index outside 0..size-1
                    // never matches and yields all-zero coordinates.
                    int MASK = ((i ^ index) - 1) >> 31;

                    for (int j = 0; j < 8; ++j)
                    {
                        // XOR into the zeroed arrays picks up only the matching entry, because
                        // every other entry is masked to zero.
                        x[j] ^= m_table[pos + j] & MASK;
                        y[j] ^= m_table[pos + 8 + j] & MASK;
                    }

                    pos += 16;
                }

                return createPoint(x, y);
            }

            /// <summary>
            /// Reads entry index directly at offset index * 16. This is cheaper than lookup, but
            /// the access pattern depends on index.
            /// </summary>
            public override ECPoint lookupVar(int index)
            {
                int[] x = Nat256.create();
                int[] y = Nat256.create();
                int pos = index * 8 * 2;

                for (int j = 0; j < 8; ++j)
                {
                    x[j] = m_table[pos + j];
                    y[j] = m_table[pos + 8 + j];
                }

                return createPoint(x, y);
            }

            /// <summary>
            /// Wraps the limbs without conversion, since the table already holds Montgomery-form
            /// values.
            /// </summary>
            private ECPoint createPoint(int[] x, int[] y)
            {
                return m_outer.createRawPoint(new SM9P256V1FieldElement(x), new SM9P256V1FieldElement(y), SM9P256V1_AFFINE_ZS);
            }
        }
    }
}
