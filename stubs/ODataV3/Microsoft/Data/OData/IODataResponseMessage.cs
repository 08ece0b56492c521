// Replacement for Microsoft.Data.OData (OData v1-3): IODataResponseMessage, the reply a reader reads.

using System.Collections.Generic;
using System.IO;

namespace Microsoft.Data.OData
{
    public interface IODataResponseMessage
    {
        IEnumerable<KeyValuePair<string, string>> Headers { get; }

        int StatusCode { get; set; }

        string GetHeader(string headerName);

        void SetHeader(string headerName, string headerValue);

        Stream GetStream();
    }
}
