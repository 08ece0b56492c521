using System;
using System.Data;

namespace net.obteren.utils.ado
{
    /// <summary>
    /// Additions to IDataReader.
    /// </summary>
    public static class IDataReaderExtensions
    {
        /// <summary>
        /// True if the reader has a column of this name (ignoring case).
        /// </summary>
        public static bool HasColumn(this IDataReader reader, string name)
        {
            for (int i = 0; i < reader.FieldCount; i++)
                if (string.Equals(reader.GetName(i), name, StringComparison.OrdinalIgnoreCase))
                    return true;
            return false;
        }
    }
}
