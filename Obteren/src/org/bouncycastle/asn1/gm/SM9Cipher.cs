/*
 * Holds an SM9 ciphertext as an encryption type plus three byte arrays, and converts it to and
 * from a four-element ASN.1 SEQUENCE. getInstance returns an existing SM9Cipher as is, passes any
 * other non-null object through ASN1Sequence.getInstance to the private sequence constructor, and
 * returns null for null. Both constructors reject an unknown type and run checkLengths on C1 and
 * C3, while C2 has no length rule. toASN1Primitive writes the fields in the order type, C1, C3,
 * C2, which is the order the sequence constructor reads them.
 */
using System.Runtime.CompilerServices;
using IKVM.Attributes;
using IKVM.Runtime;
using java.lang;
using org.bouncycastle.util;
namespace org.bouncycastle.asn1.gm
{
    [SourceFile("org/bouncycastle/asn1/gm/SM9Cipher.java")]
    public class SM9Cipher : ASN1Object
    {
        /// <summary>
        /// These are the only accepted type values: isEnType and the decoding constructor each
        /// allow exactly these five, which are zero and distinct powers of two.
        /// </summary>
        public const int EN_TYPE_STREAM = 0;
        public const int EN_TYPE_SM4 = 1;
        public const int EN_TYPE_SM4_CBC = 2;
        public const int EN_TYPE_SM4_OFB = 4;
        public const int EN_TYPE_SM4_CFB = 8;
        [Modifiers(Modifiers.Private | Modifiers.Final)]
        private int enType;
        [Modifiers(Modifiers.Private | Modifiers.Final)]
        private byte[] c1;
        [Modifiers(Modifiers.Private | Modifiers.Final)]
        private byte[] c3;
        [Modifiers(Modifiers.Private | Modifiers.Final)]
        private byte[] c2;
        private static bool isEnType(int a)
        {
            return (((a == 0 || a == 1) || a == 2) || a == 4) || a == 8;
        }
        /// <summary>
        /// Throws IllegalArgumentException unless C1 is exactly 65 bytes and C3 exactly 32. C1 is
        /// checked first, so input with both lengths wrong reports only the C1 message.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static void checkLengths(byte[] a, byte[] b)
        {
            if (a.Length != 65)
            {
                string o = "SM9 ciphertext C1 must be 65 bytes";
                throw new IllegalArgumentException(o);

            }
            if (b.Length != 32)
            {
                string p = "SM9 ciphertext C3 must be 32 bytes";
                throw new IllegalArgumentException(p);
            }
        }
        /// <summary>
        /// Rejects a BIT STRING that has unused pad bits, so C1 is a whole number of bytes before
        /// its octets are taken.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static byte[] octets(ASN1BitString a)
        {
            if (a.getPadBits() != 0)
            {
                string o = "SM9 ciphertext C1 must be an octet-aligned BIT STRING";
                throw new IllegalArgumentException(o);

            }
            return a.getOctets();
        }
        /// <summary>
        /// Decodes a SEQUENCE of exactly four elements in this order: INTEGER type, BIT STRING C1,
        /// OCTET STRING C3 and OCTET STRING C2.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private SM9Cipher(ASN1Sequence a)
        {
            {
                int c = a.size();
                if (c != 4)
                {
                    string q = new StringBuilder().append("Bad sequence size: ").append(c).toString();
                    throw new IllegalArgumentException(q);
                }
                ASN1Integer d = ASN1Integer.getInstance((object)a.getObjectAt(0));
                // The INTEGER is compared with each allowed type through hasValue. An INTEGER
                // holds one value, so at most one entry matches, and f stays -1 when none does; a
                // value of 3, for example, matches nothing and is rejected below.
                int[] e = new int[]{ 0, 1, 2, 4, 8 };
                int f = -1;
                {
                    int g;
                    for (g = 0; g < e.Length; g++)
                    {
                        if (d.hasValue(e[g]))
                        {
                            f = e[g];
                        }
                    }
                }
                if (f < 0)
                {
                    string r = "unknown SM9 encryption type";
                    throw new IllegalArgumentException(r);
                }
                this.enType = f;
                this.c1 = octets(ASN1BitString.getInstance((object)a.getObjectAt(1)));
                this.c3 = ASN1OctetString.getInstance((object)a.getObjectAt(2)).getOctets();
                this.c2 = ASN1OctetString.getInstance((object)a.getObjectAt(3)).getOctets();
                // Lengths are checked only after all four elements are read, so an element of the
                // wrong ASN.1 type fails in its getInstance call before any length error can be
                // raised.
                checkLengths(this.c1, this.c3);
            }
        }
        /// <summary>
        /// Arguments map to fields as barr1 to C1, barr2 to C3 and barr3 to C2, which follows the
        /// encoding order. The type check runs before the null check, so an unknown type passed
        /// with null arrays reports the type error.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public SM9Cipher(int i, byte[] barr1, byte[] barr2, byte[] barr3) : base()
        {
            {
                if (!isEnType(i))
                {
                    string s = new StringBuilder().append("unknown SM9 encryption type: ").append(i).toString();
                    throw new IllegalArgumentException(s);
                }
                if (barr1 == null || barr2 == null || barr3 == null)
                {
                    string t = "SM9Cipher fields cannot be null";
                    throw new NullPointerException(t);
                }
                checkLengths(barr1, barr2);
                this.enType = i;
                this.c1 = Arrays.clone(barr1);
                this.c3 = Arrays.clone(barr2);
                this.c2 = Arrays.clone(barr3);
            }
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static SM9Cipher getInstance(object obj)
        {
            if (obj is SM9Cipher)
            {
                return (SM9Cipher)obj;
            }
            if (obj != null)
            {
                return new SM9Cipher(ASN1Sequence.getInstance(obj));

            }
            return null;
        }
        public virtual int getEnType()
        {
            return this.enType;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual byte[] getC1()
        {
            return Arrays.clone(this.c1);
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual byte[] getC3()
        {
            return Arrays.clone(this.c3);
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual byte[] getC2()
        {
            return Arrays.clone(this.c2);
        }
        /// <summary>
        /// Builds a DER SEQUENCE of type, C1 as a BIT STRING, then C3 and C2 as OCTET STRINGs, so
        /// the result decodes again through the sequence constructor.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override ASN1Primitive toASN1Primitive()
        {
            ASN1EncodableVector a = new ASN1EncodableVector(4);
            ASN1EncodableVector b = a;
            b.add(new ASN1Integer(this.enType));
            ASN1EncodableVector c = a;
            c.add(new DERBitString(this.c1));
            ASN1EncodableVector d = a;
            d.add(new DEROctetString(this.c3));
            ASN1EncodableVector e = a;
            e.add(new DEROctetString(this.c2));
            return new DERSequence(a);
        }
    }

}
