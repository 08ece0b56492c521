/*
 * Builds trust anchor identifiers as the content bytes of a relative OID. Each is a CA ID followed
 * by base-128 components: arc 0 for logs, 1 for landmarks or 2 for landmark groups, then a log
 * number and, for the last two, a landmark number. Every built or parsed ID goes through
 * requireValidId, which holds it to 1..32 bytes. Dotted-decimal text converts both ways through
 * ASN1RelativeOID, and stripDerHeader removes tag and length so only content bytes remain.
 * certSerial packs a log number and an entry index into one serial number, and issuerName wraps an
 * ID string in a one-attribute X500Name.
 */
using System;
using System.Runtime.CompilerServices;
using ikvm.@internal;
using IKVM.Attributes;
using IKVM.Runtime;
using org.bouncycastle.asn1;
using org.bouncycastle.asn1.x500;
using org.bouncycastle.asn1.plants;
using org.bouncycastle.util;
using sun.misc;
using java.io;
using java.lang;
using java.math;
using java.text;
using java.util;

namespace org.bouncycastle.cert.plants
{
    [SourceFile(null)]
    public sealed class TrustAnchorIDs
    {
        /// <summary>
        /// These arc values and this byte limit are the same numbers that the builders below use as
        /// literals.
        /// </summary>
        public const int LOGS_ARC = 0;
        public const int LANDMARKS_ARC = 1;
        public const int LANDMARK_GROUPS_ARC = 2;
        public const int MAX_ID_LENGTH = 32;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string toDottedDecimal(byte[] id)
        {
            // Expects raw content bytes without a DER header, the form that fromDottedDecimal
            // returns.
            return ASN1RelativeOID.fromContents(id).getId();
        }

        /// <summary>
        /// Puts the log number in bits 48 and up and the index in the low 48 bits. Example: log 1
        /// and index 5 give 2^48 + 5 = 281474976710661. The range checks keep the two fields from
        /// overlapping.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static BigInteger certSerial(long logNumber, long index)
        {
            if (logNumber < 1L || logNumber > 65535L)
            {
                string message = new StringBuilder().append("log_number out of range [1, 65535]: ").append(logNumber)
                    .toString();
                throw new IllegalArgumentException(message);
            }
            if (index < 0L || index > 281474976710655L)
            {
                string message2 = new StringBuilder().append("index out of uint48 range: ").append(index).toString();
                throw new IllegalArgumentException(message2);
            }
            return BigInteger.valueOf(logNumber).shiftLeft(48).or(BigInteger.valueOf(index));
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static byte[] logId(byte[] caId, long logNumber)
        {
            requireValidId(caId, "caId");
            if (logNumber < 1L || logNumber > 65535L)
            {
                string message = new StringBuilder().append("log_number out of range [1, 65535]: ").append(logNumber)
                    .toString();
                throw new IllegalArgumentException(message);
            }
            // The joined result is checked again, because a long caId plus its components can go
            // past 32 bytes.
            return requireValidId(TrustAnchorIDs.concat(new byte[][]
            {
                caId,
                TrustAnchorIDs.encodeComponent(0L),
                TrustAnchorIDs.encodeComponent(logNumber)
            }), "log ID");
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static byte[] fromDottedDecimal(string dottedDecimal)
        {
            ASN1RelativeOID relativeOid = new ASN1RelativeOID(dottedDecimal);
            byte[] encoded;
            try
            {
                // getEncoded gives a full DER encoding, so the header is stripped below to leave
                // the same content-only form the builders produce.
                encoded = relativeOid.getEncoded();
            }
            catch (IOException e)
            {
                throw Exceptions.illegalStateException(new StringBuilder().append("unable to encode RELATIVE-OID for ").append(dottedDecimal)
                    .toString(), e);
            }
            return TrustAnchorIDs.requireValidId(TrustAnchorIDs.stripDerHeader(encoded), "trust anchor ID");
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static BigInteger certSerial(MTCLog log, long index)
        {
            return TrustAnchorIDs.certSerial(log.getLogNumber(), index);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static X500Name issuerName(string trustAnchorId)
        {
            // The name has a single RDN holding one attribute, of type id_rdna_trustAnchorID,
            // whose value is the relative OID parsed from the dotted string.
            AttributeTypeAndValue attribute = new AttributeTypeAndValue(MTCObjectIdentifiers.id_rdna_trustAnchorID, new ASN1RelativeOID(trustAnchorId));
            return new X500Name(new org.bouncycastle.asn1.x500.RDN[1]
            {
                new org.bouncycastle.asn1.x500.RDN(attribute)
            });
        }

        /// <summary>
        /// Base-128, most significant group first, with the high bit set on every byte but the
        /// last. Example: 300 is 2 * 128 + 44, so the length is 2 and the bytes are 0x82, 0x2C.
        /// Zero needs its own branch because the counting loop would give length 0.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static byte[] encodeComponent(long value)
        {
            if (value < 0L)
            {
                throw new IllegalArgumentException("OID component cannot be negative");
            }
            if (value == 0L)
            {
                return new byte[1] { 0 };
            }
            int length = 0;
            long remaining = value;
            while (remaining > 0L)
            {
                length++;
                remaining = (long)((ulong)remaining >> 7);
            }
            byte[] encoded = new byte[length];
            for (int group = length - 1; group >= 0; group--)
            {
                int octet = (int)(value >> 7 * group & 127L);
                if (group > 0)
                {
                    octet |= 128;
                }
                encoded[length - 1 - group] = (byte)octet;
            }
            return encoded;
        }

        /// <summary>
        /// Assumes a one-byte tag at der[0]. A length byte below 128 is the content length itself;
        /// otherwise its low seven bits count the big-endian length octets that follow. Example:
        /// 0x81 then 0x90 gives length 144 at offset 3. The content must end exactly at the end of
        /// the array.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static byte[] stripDerHeader(byte[] der)
        {
            if (der.Length < 2)
            {
                throw new IllegalArgumentException("DER encoding too short");
            }
            int lengthByte = der[1];
            int contentLength;
            int offset;
            if ((lengthByte & 128) == 0)
            {
                contentLength = lengthByte;
                offset = 2;
            }
            else
            {
                int lengthOctets = lengthByte & 127;
                if (lengthOctets == 0 || der.Length < 2 + lengthOctets)
                {
                    throw new IllegalArgumentException("Invalid DER length encoding");
                }
                contentLength = 0;
                for (int i = 0; i < lengthOctets; i++)
                {
                    contentLength = contentLength << 8 | der[2 + i];
                }
                offset = 2 + lengthOctets;
            }
            if (offset + contentLength != der.Length)
            {
                throw new IllegalArgumentException("DER content length does not match");
            }
            byte[] content = new byte[contentLength];
            Array.Copy(der, offset, content, 0, contentLength);
            return content;
        }

        /// <summary>
        /// Copies the parts back to back in argument order into one array of their total length.
        /// </summary>
        private static byte[] concat(params byte[][] parts)
        {
            int total = 0;
            foreach (byte[] part in parts)
            {
                total += part.Length;
            }
            byte[] result = new byte[total];
            int offset = 0;
            foreach (byte[] part in parts)
            {
                Array.Copy(part, 0, result, offset, part.Length);
                offset += part.Length;
            }
            return result;
        }

        /// <summary>
        /// Returns the same array so that calls can be chained; null raises NullPointerException,
        /// and any length outside 1..32 raises IllegalArgumentException.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static byte[] requireValidId(byte[] id, string name)
        {
            if (id == null)
            {
                string message = new StringBuilder().append(name).append(" cannot be null")
                    .toString();
                throw new NullPointerException(message);
            }
            if (id.Length < 1 || id.Length > 32)
            {
                string message2 = new StringBuilder().append(name).append(" binary length must be 1..")
                    .append(32)
                    .append(" bytes (draft-ietf-tls-trust-anchor-ids sec. 4), got ")
                    .append(id.Length)
                    .toString();
                throw new IllegalArgumentException(message2);
            }
            return id;
        }

        /// <summary>
        /// A private constructor, because the class has only static members.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private TrustAnchorIDs()
        {
        }

        /// <summary>
        /// Layout is caId, arc 1, log number, landmark number. landmarkNumber has only a lower
        /// bound, so an oversized result is caught by the final length check.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static byte[] landmarkId(byte[] caId, long logNumber, long landmarkNumber)
        {
            TrustAnchorIDs.requireValidId(caId, "caId");
            if (logNumber < 1L || logNumber > 65535L)
            {
                string message = new StringBuilder().append("log_number out of range: ").append(logNumber).toString();
                throw new IllegalArgumentException(message);
            }
            if (landmarkNumber < 1L)
            {
                string message2 = new StringBuilder().append("landmark_number must be positive: ").append(landmarkNumber)
                    .toString();
                throw new IllegalArgumentException(message2);
            }
            return requireValidId(concat(new byte[][]
            {
                caId,
                TrustAnchorIDs.encodeComponent(1L),
                TrustAnchorIDs.encodeComponent(logNumber),
                TrustAnchorIDs.encodeComponent(landmarkNumber)
            }), "landmark ID");
        }

        /// <summary>
        /// Same layout and checks as landmarkId, but under arc 2.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static byte[] landmarkGroupId(byte[] caId, long logNumber, long landmarkNumber)
        {
            TrustAnchorIDs.requireValidId(caId, "caId");
            if (logNumber < 1L || logNumber > 65535L)
            {
                string message = new StringBuilder().append("log_number out of range: ").append(logNumber).toString();
                throw new IllegalArgumentException(message);
            }
            if (landmarkNumber < 1L)
            {
                string message2 = new StringBuilder().append("landmark_number must be positive: ").append(landmarkNumber)
                    .toString();
                throw new IllegalArgumentException(message2);
            }
            return TrustAnchorIDs.requireValidId(TrustAnchorIDs.concat(new byte[][]
            {
                caId,
                TrustAnchorIDs.encodeComponent(2L),
                TrustAnchorIDs.encodeComponent(logNumber),
                TrustAnchorIDs.encodeComponent(landmarkNumber)
            }), "landmark group ID");
        }
    }
}
