// Replacement for Microsoft.Data.OData (OData v1-3): ODataUtils, the protocol version as its headers write it.

namespace Microsoft.Data.OData
{
    public static class ODataUtils
    {
        /// <summary>"1.0", "2.0" or "3.0" (DataServiceVersion, MaxDataServiceVersion).</summary>
        public static string ODataVersionToString(ODataVersion version)
        {
            return ((int)version + 1) + ".0";
        }
    }
}
