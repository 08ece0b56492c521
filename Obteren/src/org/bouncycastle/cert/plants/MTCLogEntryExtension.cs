/*
 * Holds one proof extension as an immutable pair: an extension type that must fit in an unsigned
 * 16-bit value, and a data array of at most 65535 bytes. The constructor rejects out-of-range or
 * null input with IllegalArgumentException. The data is copied on the way in and on the way out,
 * so callers never share the stored array. MTCProof builds its extension wire form from these
 * pairs and creates new ones when parsing.
 */
using System;
using System.Runtime.CompilerServices;
using IKVM.Attributes;
using java = global::java;

namespace org.bouncycastle.cert.plants
{
    public class MTCLogEntryExtension : java.lang.Object
    {
        [Modifiers(Modifiers.Final | Modifiers.Private)]
        private int extensionType;

        [Modifiers(Modifiers.Final | Modifiers.Private)]
        private byte[] extensionData;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public MTCLogEntryExtension(int extensionType, byte[] extensionData) : base()
        {
            // Both limits match the uint16 type and length fields that MTCProof writes for each
            // extension, so a value that passes here always fits its field when encoded.
            if (extensionType < 0 || extensionType > 65535)
            {
                string msg = "extension_type out of uint16 range: " + extensionType;
                throw new java.lang.IllegalArgumentException(msg);
            }
            if (extensionData == null)
            {
                string msg = "extension_data cannot be null";
                throw new java.lang.IllegalArgumentException(msg);
            }
            if (extensionData.Length > 65535)
            {
                string msg = "extension_data exceeds 2^16-1 bytes: " + extensionData.Length;
                throw new java.lang.IllegalArgumentException(msg);
            }
            this.extensionType = extensionType;
            // Copying here, and again in getExtensionData, means that later changes to the
            // caller's array cannot alter the stored bytes.
            this.extensionData = org.bouncycastle.util.Arrays.clone(extensionData);
        }

        public virtual int getExtensionType()
        {
            return extensionType;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual byte[] getExtensionData()
        {
            return org.bouncycastle.util.Arrays.clone(extensionData);
        }
    }
}
