/*
 * Obsolete exception kept under the older license namespace; it only forwards its message or
 * serialized state to the licensekey exception type.
 */
using System;
using System.Runtime.Serialization;

namespace com.itextpdf.license
{
    [Serializable]
    [Obsolete]
    public class LicenseKeyException : com.itextpdf.licensekey.LicenseKeyException
    {
        public LicenseKeyException(string message)
          : base(message)
        {
        }

        protected LicenseKeyException(SerializationInfo info, StreamingContext context)
          : base(info, context)
        {
        }
    }
}
