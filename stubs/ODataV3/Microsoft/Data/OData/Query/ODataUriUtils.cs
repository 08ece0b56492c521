// Replacement for Microsoft.Data.OData (OData v1-3): Query.ODataUriUtils, a value as a literal of a URI ($filter,
// key, service operation parameter), as the protocol's URI conventions write it.

using System;
using System.Globalization;
using System.Text;
using System.Xml;
using Microsoft.Data.Edm;

namespace Microsoft.Data.OData.Query
{
    public static class ODataUriUtils
    {
        public static string ConvertToUriLiteral(object value, ODataVersion version)
        {
            return ConvertToUriLiteral(value, version, null);
        }

        /// <summary>
        /// null, 'text' (quotes doubled), true/false, 12, 12L, 1.5M, 1.5D, 1.5f, datetime'...', datetimeoffset'...',
        /// time'...', guid'...', X'hex'.
        /// </summary>
        public static string ConvertToUriLiteral(object value, ODataVersion version, IEdmModel model)
        {
            if (value == null)
                return "null";
            if (value is string)
                return "'" + ((string)value).Replace("'", "''") + "'";
            if (value is char)
                return "'" + (value.ToString() == "'" ? "''" : value.ToString()) + "'";
            if (value is bool)
                return (bool)value ? "true" : "false";
            if (value is byte || value is sbyte || value is short || value is int)
                return Convert.ToString(value, CultureInfo.InvariantCulture);
            if (value is long)
                return XmlConvert.ToString((long)value) + "L";
            if (value is decimal)
                return XmlConvert.ToString((decimal)value) + "M";
            if (value is double)
                return XmlConvert.ToString((double)value) + "D";
            if (value is float)
                return XmlConvert.ToString((float)value) + "f";
            if (value is DateTime)
                return "datetime'" + ((DateTime)value).ToString("yyyy-MM-dd'T'HH:mm:ss.FFFFFFF", CultureInfo.InvariantCulture) + "'";
            if (value is DateTimeOffset)
                return "datetimeoffset'" + XmlConvert.ToString((DateTimeOffset)value) + "'";
            if (value is TimeSpan)
                return "time'" + XmlConvert.ToString((TimeSpan)value) + "'";
            if (value is Guid)
                return "guid'" + value + "'";
            if (value is byte[])
            {
                StringBuilder sb = new StringBuilder("X'");
                foreach (byte b in (byte[])value)
                    sb.Append(b.ToString("X2", CultureInfo.InvariantCulture));
                return sb.Append('\'').ToString();
            }
            // Any other type throws here, ODataComplexValue and ODataCollectionValue included. The
            // library writes those two as JSON text with the help of the model, which this stub
            // never reads.
            throw new ODataException("Cannot write a " + value.GetType().FullName + " as a URI literal.");
        }
    }
}
