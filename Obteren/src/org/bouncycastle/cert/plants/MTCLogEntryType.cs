/*
 * Names the two log entry type codes, 0 for a null entry and 1 for a TBS certificate entry, as
 * integer constants; the class holds no state.
 */
using System;
using System.Runtime.CompilerServices;
using IKVM.Attributes;
using java = global::java;

namespace org.bouncycastle.cert.plants
{
    public class MTCLogEntryType : java.lang.Object
    {
        public const int NULL_ENTRY = 0;

        public const int TBS_CERT_ENTRY = 1;

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected internal MTCLogEntryType() : base()
        {
        }
    }
}
