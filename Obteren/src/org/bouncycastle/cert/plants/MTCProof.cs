/*
 * Encodes and decodes a proof made of sorted extensions, a start and end position, an inclusion
 * proof, and a sorted list of cosignatures. The convenience constructors all chain into the
 * list-based constructor. That constructor checks ranges and ordering, makes private copies, and
 * encodes the extensions once into extensionsWire. The byte-array constructor parses the same
 * layout that encode writes and applies the same ordering rules, but reports problems as
 * IOException. After construction every field is final and each getter returns either a copy or an
 * unmodifiable list, so an instance cannot be changed.
 */
using System;
using System.Runtime.CompilerServices;
using IKVM.Attributes;
using IKVM.Runtime;
using java = global::java;

namespace org.bouncycastle.cert.plants
{
    public class MTCProof : java.lang.Object
    {
        /// <summary>
        /// 2^48 - 1, the largest value a uint48 field can hold; start and end must lie in
        /// 0..UINT48_MAX.
        /// </summary>
        public const long UINT48_MAX = 281474976710655L;

        [Modifiers(Modifiers.Final | Modifiers.Private)]
        [Signature("Ljava/util/List<Lorg/bouncycastle/cert/plants/MTCLogEntryExtension;>;")]
        private java.util.List extensions;

        /// <summary>
        /// Cached length-prefixed encoding of the extensions. encode writes it verbatim as the
        /// first field. The parsing constructor rebuilds it from the bytes it read, so the
        /// extensions are written back exactly as they arrived.
        /// </summary>
        [Modifiers(Modifiers.Final | Modifiers.Private)]
        private byte[] extensionsWire;

        [Modifiers(Modifiers.Final | Modifiers.Private)]
        private long start;

        [Modifiers(Modifiers.Final | Modifiers.Private)]
        private long end;

        /// <summary>
        /// Raw concatenated hashes; getHashList splits them into fixed-size pieces.
        /// </summary>
        [Modifiers(Modifiers.Final | Modifiers.Private)]
        private byte[] inclusionProof;

        /// <summary>
        /// Kept in strictly ascending order by compareCosignerIds, with no duplicate cosigner ids.
        /// </summary>
        [Modifiers(Modifiers.Final | Modifiers.Private)]
        [Signature("Ljava/util/List<Lorg/bouncycastle/cert/plants/MTCCosignature;>;")]
        private java.util.List signatures;

        [Throws(new string[] { "java.io.IOException" })]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual byte[] encode()
        {
            // The output layout is: extensions wire, start, end, a uint16 length plus the
            // inclusion proof, then a uint24 length plus the signatures block. Each limit is
            // checked before its length field is written, because a larger value would not fit
            // that field.
            java.io.ByteArrayOutputStream baos = new java.io.ByteArrayOutputStream();
            baos.write(extensionsWire);
            MTCEncoding.writeUint48((java.io.OutputStream)baos, start);
            MTCEncoding.writeUint48((java.io.OutputStream)baos, end);
            if (inclusionProof.Length > 65535)
            {
                string msg = "inclusion_proof too long: " + inclusionProof.Length;
                throw new java.io.IOException(msg);
            }
            MTCEncoding.writeUint16((java.io.OutputStream)baos, (int)inclusionProof.Length);
            baos.write(inclusionProof);
            // The signatures go into a separate buffer first, because their total length must be
            // written ahead of them and is only known after every entry has been serialised.
            java.io.ByteArrayOutputStream sigBuf = new java.io.ByteArrayOutputStream();
            java.util.Iterator iter = signatures.iterator();
            while (((global::java.util.Iterator)iter).hasNext())
            {
                MTCCosignature sig = (MTCCosignature)iter.next();
                byte[] cosignerId = sig.getCosignerId();
                byte[] signatureBytes = sig.getSignature();
                if (cosignerId.Length < 1 || cosignerId.Length > 255)
                {
                    string msg = "Invalid cosigner_id length: " + cosignerId.Length;
                    throw new java.io.IOException(msg);
                }
                if (signatureBytes.Length > 65535)
                {
                    string msg = "Signature too long: " + signatureBytes.Length;
                    throw new java.io.IOException(msg);
                }
                // Only the low byte of the int is written. The 1..255 check above makes that byte
                // equal the real id length, for example a 32-byte id is written as the single byte
                // 32.
                sigBuf.write(cosignerId.Length);
                sigBuf.write(cosignerId);
                MTCEncoding.writeUint16((java.io.OutputStream)sigBuf, (int)signatureBytes.Length);
                sigBuf.write(signatureBytes);
            }
            byte[] sigComposition = sigBuf.toByteArray();
            if (sigComposition.Length > 16777215)
            {
                string msg = "signatures total length too long: " + sigComposition.Length;
                throw new java.io.IOException(msg);
            }
            MTCEncoding.writeUint24((java.io.OutputStream)baos, (int)sigComposition.Length);
            baos.write(sigComposition);
            return baos.toByteArray();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        [Signature("(JJ[BLjava/util/List<+Lorg/bouncycastle/cert/plants/MTCCosignature;>;)V")]
        public MTCProof(long start, long end, byte[] inclusionProof, java.util.List signatures) : this(java.util.Collections.emptyList(), start, end, inclusionProof, signatures)
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        [Signature("(I)Ljava/util/List<[B>;")]
        public virtual java.util.List getHashList(int hashLength)
        {
            // The proof must divide evenly, for example 96 bytes with hashLength 32 gives three
            // separate 32-byte arrays in order. An empty proof gives an empty list.
            bool flag = inclusionProof.Length % hashLength != 0;
            if (flag)
            {
                string msg = "Inclusion proof length not a multiple of hash size";
                throw new java.lang.IllegalArgumentException(msg);
            }
            java.util.ArrayList hashes = new java.util.ArrayList(inclusionProof.Length / hashLength);
            for (int offset = 0; offset < inclusionProof.Length; offset += hashLength)
            {
                int num = offset;
                byte[] hash = new byte[hashLength];
                ByteCodeHelper.arraycopy_primitive_1(inclusionProof, num, hash, 0, hashLength);
                hashes.add((object)hash);
            }
            return hashes;
        }

        /// <summary>
        /// The varargs overload takes its start and end from the log, then follows the same
        /// validation path as the other constructors.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public MTCProof(MTCLog log, byte[] inclusionProof, params MTCCosignature[] signatures) : this(log.getStart(), log.getEnd(), inclusionProof, signatures)
        {
        }

        /// <summary>
        /// Orders ids first by length and only then by content, so any shorter id sorts before any
        /// longer one. Ids of equal length are compared byte by byte as unsigned values, and the
        /// first difference is returned itself, not just its sign. For example {0x01} against
        /// {0xFF} gives 1 - 255 = -254, and {0x00,0x00} against {0x05} gives 1 because the first id
        /// is longer.
        /// </summary>
        public static int compareCosignerIds(byte[] firstId, byte[] secondId)
        {
            bool flag = firstId.Length != secondId.Length;
            if (flag)
            {
                bool flag2 = firstId.Length >= secondId.Length;
                int result;
                if (flag2)
                {
                    result = 1;
                }
                else
                {
                    result = -1;
                }
                return result;
            }
            for (int i = 0; i < firstId.Length; i++)
            {
                int diff = firstId[i] - secondId[i];
                bool flag3 = diff != 0;
                if (flag3)
                {
                    return diff;
                }
            }
            return 0;
        }

        /// <summary>
        /// Loops because a single read may return fewer bytes than asked. It stops at end of stream
        /// and returns the count actually read, and each caller compares that count with the
        /// expected length to detect truncation.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static int readFully(java.io.ByteArrayInputStream input, byte[] buffer)
        {
            int total = 0;
            int remaining = buffer.Length;
            while (remaining > 0)
            {
                int n = ((java.io.InputStream)input).read(buffer, total, remaining);
                bool flag = n < 0;
                if (flag)
                {
                    break;
                }
                total += n;
                remaining -= n;
            }
            return total;
        }

        /// <summary>
        /// Requires strictly ascending types. Because the previous type starts at -1 and extension
        /// types are never negative, the first entry always passes. An empty list passes.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        [Signature("(Ljava/util/List<+Lorg/bouncycastle/cert/plants/MTCLogEntryExtension;>;)V")]
        private static void checkExtensionOrder(java.util.List extensionList)
        {
            int prevType = -1;
            java.util.Iterator it = extensionList.iterator();
            while (((global::java.util.Iterator)it).hasNext())
            {
                MTCLogEntryExtension ext = (MTCLogEntryExtension)it.next();
                int thisType = ext.getExtensionType();
                bool flag = thisType == prevType;
                bool flag2 = flag;
                if (flag2)
                {
                    string msg = "Duplicate extension_type in MTCProof.extensions: " + thisType;
                    throw new java.lang.IllegalArgumentException(msg);
                }
                bool flag3 = thisType < prevType;
                if (flag3)
                {
                    string msg = "MTCProof.extensions not in ascending order by extension_type";
                    throw new java.lang.IllegalArgumentException(msg);
                }
                prevType = thisType;
            }
        }

        /// <summary>
        /// Applies compareCosignerIds to each adjacent pair and rejects equal or descending ids. A
        /// list with zero or one signature always passes.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        [Signature("(Ljava/util/List<+Lorg/bouncycastle/cert/plants/MTCCosignature;>;)V")]
        private static void checkSignatureOrder(java.util.List signatureList)
        {
            byte[] prevId = null;
            java.util.Iterator it = signatureList.iterator();
            while (((global::java.util.Iterator)it).hasNext())
            {
                MTCCosignature sig = (MTCCosignature)it.next();
                byte[] thisId = sig.getCosignerId();
                bool flag = prevId != null;
                if (flag)
                {
                    int cmp = compareCosignerIds(prevId, thisId);
                    bool flag2 = cmp == 0;
                    if (flag2)
                    {
                        string msg = "Duplicate cosigner_id in MTCProof.signatures";
                        throw new java.lang.IllegalArgumentException(msg);
                    }
                    bool flag3 = cmp > 0;
                    if (flag3)
                    {
                        string msg = "MTCProof.signatures not in canonical order";
                        throw new java.lang.IllegalArgumentException(msg);
                    }
                }
                prevId = thisId;
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        [Throws(new string[] { "java.io.IOException" })]
        [Signature("(Ljava/util/List<Lorg/bouncycastle/cert/plants/MTCLogEntryExtension;>;)[B")]
        private static byte[] encodeExtensionsWire(java.util.List extensionList)
        {
            // Each entry is written as a uint16 type, a uint16 data length, then the data. For
            // example, type 1 with 3 data bytes adds 7 bytes to the body, and the uint16
            // total-length prefix then makes a 9-byte wire form.
            java.io.ByteArrayOutputStream bufData = new java.io.ByteArrayOutputStream();
            java.util.Iterator iter = extensionList.iterator();
            while (((global::java.util.Iterator)iter).hasNext())
            {
                MTCLogEntryExtension ext = (MTCLogEntryExtension)iter.next();
                MTCEncoding.writeUint16((java.io.OutputStream)bufData, ext.getExtensionType());
                byte[] extData = ext.getExtensionData();
                MTCEncoding.writeUint16((java.io.OutputStream)bufData, (int)extData.Length);
                bufData.write(extData);
            }
            byte[] data = bufData.toByteArray();
            // The total is checked only after the body is built, because it has to fit the uint16
            // prefix even though each entry was within limits on its own.
            bool flag = data.Length > 65535;
            if (flag)
            {
                string msg = "extensions total length too long: " + data.Length;
                throw new java.io.IOException(msg);
            }
            java.io.ByteArrayOutputStream bufFull = new java.io.ByteArrayOutputStream();
            MTCEncoding.writeUint16((java.io.OutputStream)bufFull, (int)data.Length);
            bufFull.write(data);
            return bufFull.toByteArray();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        [Throws(new string[] { "java.io.IOException" })]
        [Signature("([B)Ljava/util/List<Lorg/bouncycastle/cert/plants/MTCLogEntryExtension;>;")]
        private static java.util.List parseExtensions(byte[] encoded)
        {
            // Reads entries until the extension bytes run out. The decoded MTCLogEntryExtension
            // constructor validates each pair again, and the ordering rules are the same as in
            // checkExtensionOrder but fail with IOException.
            java.io.ByteArrayInputStream @is = new java.io.ByteArrayInputStream(encoded);
            java.util.ArrayList result = new java.util.ArrayList();
            int prevType = -1;
            while (@is.available() > 0)
            {
                // Four bytes is the size of the two uint16 header fields. Any smaller remainder is
                // a truncated header, not a clean end.
                bool flag = @is.available() < 4;
                if (flag)
                {
                    string msg = "Truncated MTCLogEntryExtension header";
                    throw new java.io.IOException(msg);
                }
                int type = MTCEncoding.readUint16((java.io.InputStream)@is);
                int length = MTCEncoding.readUint16((java.io.InputStream)@is);
                byte[] data = new byte[length];
                int r = readFully(@is, data);
                bool flag2 = r != length;
                if (flag2)
                {
                    string msg = "Truncated extension_data";
                    throw new java.io.IOException(msg);
                }
                bool flag3 = type == prevType;
                bool flag4 = flag3;
                if (flag4)
                {
                    string msg = "Duplicate extension_type in MTCProof.extensions: " + type;
                    throw new java.io.IOException(msg);
                }
                bool flag5 = type < prevType;
                if (flag5)
                {
                    string msg = "MTCProof.extensions not in ascending order by extension_type";
                    throw new java.io.IOException(msg);
                }
                result.add((object)new MTCLogEntryExtension(type, data));
                prevType = type;
            }
            return result;
        }

        /// <summary>
        /// Wraps the array as a list and chains on, which in turn supplies an empty extension list.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public MTCProof(long start, long end, byte[] inclusionProof, params MTCCosignature[] signatures) : this(start, end, inclusionProof, java.util.Arrays.asList((object[])signatures))
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        [Throws(new string[] { "java.io.IOException" })]
        [Signature("(Ljava/util/List<+Lorg/bouncycastle/cert/plants/MTCLogEntryExtension;>;JJ[BLjava/util/List<+Lorg/bouncycastle/cert/plants/MTCCosignature;>;)V")]
        public MTCProof(java.util.List extensions, long start, long end, byte[] inclusionProof, java.util.List signatures) : base()
        {
            // Each bound is only range-checked here, and both checks run before any field is
            // assigned.
            bool flag = start < 0L || start > UINT48_MAX;
            if (flag)
            {
                string msg = "start out of uint48 range: " + start;
                throw new java.lang.IllegalArgumentException(msg);
            }
            bool flag2 = end < 0L || end > UINT48_MAX;
            if (flag2)
            {
                string msg = "end out of uint48 range: " + end;
                throw new java.lang.IllegalArgumentException(msg);
            }
            // The ordering checks run on the caller's lists before they are copied, so an invalid
            // list fails before any copying or encoding is done.
            checkExtensionOrder((java.util.List)extensions);
            checkSignatureOrder((java.util.List)signatures);
            // Copying into a new ArrayList before wrapping it means later changes to the caller's
            // list do not reach this instance.
            this.extensions = java.util.Collections.unmodifiableList((java.util.List)new java.util.ArrayList((java.util.Collection)extensions));
            try
            {
                // encodeExtensionsWire declares IOException for an oversized extension block. Here
                // that becomes an unchecked IllegalStateException that keeps the original as its
                // cause.
                this.extensionsWire = encodeExtensionsWire(this.extensions);
            }
            catch (java.io.IOException e)
            {
                string msg = "unable to encode extensions: " + e.getMessage();
                throw new java.lang.IllegalStateException(msg, e);
            }
            this.start = start;
            this.end = end;
            this.inclusionProof = (byte[])inclusionProof.Clone();
            this.signatures = global::java.util.Collections.unmodifiableList((java.util.List)new global::java.util.ArrayList((global::java.util.Collection)signatures));
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        [Throws(new string[] { "java.io.IOException" })]
        public MTCProof(byte[] encoded) : base()
        {
            // Fields are read in the same order encode writes them. Each variable-length field is
            // read in full and its byte count checked before the next field is read.
            java.io.ByteArrayInputStream @is = new java.io.ByteArrayInputStream(encoded);
            int extLen = MTCEncoding.readUint16((java.io.InputStream)@is);
            byte[] extData = new byte[extLen];
            bool flag = readFully(@is, extData) != extLen;
            if (flag)
            {
                string msg = "Truncated extensions";
                throw new java.io.IOException(msg);
            }
            this.extensions = java.util.Collections.unmodifiableList((java.util.List)parseExtensions(extData));
            // Re-adding the uint16 prefix to the raw bytes rebuilds the exact wire form that was
            // read, without encoding the parsed list again.
            java.io.ByteArrayOutputStream bufFull = new java.io.ByteArrayOutputStream();
            MTCEncoding.writeUint16((java.io.OutputStream)bufFull, extLen);
            bufFull.write(extData);
            this.extensionsWire = bufFull.toByteArray();
            this.start = MTCEncoding.readUint48((java.io.InputStream)@is);
            this.end = MTCEncoding.readUint48((java.io.InputStream)@is);
            int inclusionLen = MTCEncoding.readUint16((java.io.InputStream)@is);
            this.inclusionProof = new byte[inclusionLen];
            bool flag2 = readFully(@is, this.inclusionProof) != inclusionLen;
            if (flag2)
            {
                string msg = "Truncated inclusion_proof";
                throw new java.io.IOException(msg);
            }
            int sigLen = MTCEncoding.readUint24((java.io.InputStream)@is);
            byte[] sigData = new byte[sigLen];
            bool flag3 = readFully(@is, sigData) != sigLen;
            if (flag3)
            {
                string msg = "Truncated signatures data";
                throw new java.io.IOException(msg);
            }
            // Leftover input is rejected before the signatures are parsed, so the encoding must
            // contain exactly one proof with nothing after it.
            bool flag4 = @is.available() != 0;
            if (flag4)
            {
                string msg = "Trailing bytes after MTCProof";
                throw new java.io.IOException(msg);
            }
            java.util.List sigList = new java.util.ArrayList();
            java.io.ByteArrayInputStream sigIs = new java.io.ByteArrayInputStream(sigData);
            byte[] prevId = null;
            while (sigIs.available() > 0)
            {
                // The loop condition ensures a byte is available, so read returns 0..255 here.
                // Zero is rejected, which mirrors the 1..255 rule in encode.
                int idLen = sigIs.read();
                bool flag5 = idLen < 1;
                if (flag5)
                {
                    string msg = "Invalid cosigner_id length: " + idLen;
                    throw new java.io.IOException(msg);
                }
                byte[] cosignerId = new byte[idLen];
                bool flag6 = readFully(sigIs, cosignerId) != idLen;
                if (flag6)
                {
                    string msg = "Truncated cosigner_id";
                    throw new java.io.IOException(msg);
                }
                bool flag7 = sigIs.available() < 2;
                if (flag7)
                {
                    string msg = "Truncated signature length";
                    throw new java.io.IOException(msg);
                }
                // Builds the signature length big-endian from two bytes, for example 0x01 then
                // 0x00 gives 256. The availability check above makes sure both reads return real
                // bytes.
                int sigSigLen = (sigIs.read() & 255) << 8 | (sigIs.read() & 255);
                byte[] sigBytes = new byte[sigSigLen];
                bool flag8 = readFully(sigIs, sigBytes) != sigSigLen;
                if (flag8)
                {
                    string msg = "Truncated signature";
                    throw new java.io.IOException(msg);
                }
                // Repeats checkSignatureOrder's rules during parsing, so a decoded proof meets the
                // same canonical-order rule as one built directly.
                bool flag9 = prevId != null;
                if (flag9)
                {
                    int cmp = compareCosignerIds(prevId, cosignerId);
                    bool flag10 = cmp == 0;
                    if (flag10)
                    {
                        string msg = "Duplicate cosigner_id in MTCProof.signatures";
                        throw new java.io.IOException(msg);
                    }
                    bool flag11 = cmp > 0;
                    if (flag11)
                    {
                        string msg = "MTCProof.signatures not in canonical order";
                        throw new java.io.IOException(msg);
                    }
                }
                sigList.add((object)new MTCCosignature(cosignerId, sigBytes));
                prevId = cosignerId;
            }
            this.signatures = java.util.Collections.unmodifiableList((java.util.List)sigList);
        }

        public virtual long getStart()
        {
            return start;
        }

        public virtual long getEnd()
        {
            return end;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual byte[] getInclusionProof()
        {
            // Returns a copy so callers cannot change the stored proof bytes.
            return (byte[])inclusionProof.Clone();
        }

        [Signature("()Ljava/util/List<Lorg/bouncycastle/cert/plants/MTCCosignature;>;")]
        public virtual java.util.List getSignatures()
        {
            // The list is unmodifiable, so callers can read it but not add or remove entries.
            return signatures;
        }

        [Signature("()Ljava/util/List<Lorg/bouncycastle/cert/plants/MTCLogEntryExtension;>;")]
        public virtual java.util.List getExtensions()
        {
            return extensions;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual byte[] getExtensionsWire()
        {
            // A copy of the exact bytes encode writes at the start of the proof.
            return (byte[])extensionsWire.Clone();
        }
    }
}
