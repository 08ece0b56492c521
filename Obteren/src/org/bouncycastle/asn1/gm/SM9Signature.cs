/*
 * Holds an SM9 signature as two byte arrays, h and S, and converts it to and from a two-element
 * ASN.1 SEQUENCE: an OCTET STRING h followed by a BIT STRING S. getInstance returns an existing
 * instance unchanged, decodes any other non-null object through ASN1Sequence.getInstance and the
 * private constructor, and returns null for null. Both constructors call checkLengths, so every
 * instance has an h of 32 bytes and an S of 65 bytes.
 */
using System.Runtime.CompilerServices;
using IKVM.Attributes;
using IKVM.Runtime;
using java.lang;
using org.bouncycastle.util;
namespace org.bouncycastle.asn1.gm
{
    [SourceFile("org/bouncycastle/asn1/gm/SM9Signature.java")]
    public class SM9Signature : ASN1Object
    {
        [Modifiers(Modifiers.Private | Modifiers.Final)]
        private byte[] h;
        [Modifiers(Modifiers.Private | Modifiers.Final)]
        private byte[] s;
        /// <summary>
        /// Checks h before S, so input with both lengths wrong reports only the h message.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static void checkLengths(byte[] a, byte[] b)
        {
            if (a.Length != 32)
            {
                string o = "SM9 signature h must be 32 bytes";
                throw new IllegalArgumentException(o);

            }
            if (b.Length != 65)
            {
                string p = "SM9 signature S must be 65 bytes";
                throw new IllegalArgumentException(p);
            }
        }
        /// <summary>
        /// Requires zero pad bits so that S is a whole number of bytes. A BIT STRING with unused
        /// trailing bits is rejected.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static byte[] octets(ASN1BitString a)
        {
            if (a.getPadBits() != 0)
            {
                string o = "SM9 signature S must be an octet-aligned BIT STRING";
                throw new IllegalArgumentException(o);

            }
            return a.getOctets();
        }
        /// <summary>
        /// Expects exactly two elements, an OCTET STRING and then a BIT STRING. The getInstance
        /// calls check the element types before checkLengths checks the sizes.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private SM9Signature(ASN1Sequence a) : base()
        {
            {
                int c = a.size();
                if (c != 2)
                {
                    string q = new StringBuilder().append("Bad sequence size: ").append(c).toString();
                    throw new IllegalArgumentException(q);
                }
                this.h = ASN1OctetString.getInstance((object)a.getObjectAt(0)).getOctets();
                this.s = octets(ASN1BitString.getInstance((object)a.getObjectAt(1)));
                checkLengths(this.h, this.s);
            }
        }
        /// <summary>
        /// Null arrays are rejected with NullPointerException before checkLengths runs, because
        /// checkLengths reads their Length.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public SM9Signature(byte[] barr1, byte[] barr2) : base()
        {
            {
                if (barr1 == null || barr2 == null)
                {
                    string p = "SM9Signature fields cannot be null";
                    throw new NullPointerException(p);
                }
                checkLengths(barr1, barr2);
                this.h = Arrays.clone(barr1);
                this.s = Arrays.clone(barr2);
            }
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static SM9Signature getInstance(object obj)
        {
            if (obj is SM9Signature)
            {
                return (SM9Signature)obj;
            }
            if (obj != null)
            {
                return new SM9Signature(ASN1Sequence.getInstance(obj));

            }
            return null;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual byte[] getH()
        {
            return Arrays.clone(this.h);
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual byte[] getS()
        {
            return Arrays.clone(this.s);
        }
        /// <summary>
        /// Writes h and then S, the same order the sequence constructor reads them, so encoding and
        /// decoding round-trip.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override ASN1Primitive toASN1Primitive()
        {
            DEROctetString a = new DEROctetString(this.h);
            return new DERSequence(a, new DERBitString(this.s));
        }
    }

}
