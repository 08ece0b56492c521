/*
 * Adapts an HttpWebResponse to IODataResponseMessage so an ODataMessageReader can read it. Headers
 * and the body stream come straight from the response, the status values are read-only and their
 * setters throw NotSupportedException, and Dispose disposes the wrapped response.
 */
using System.Collections.Generic;
using System.IO;
using System.Net;
using Microsoft.OData;

namespace LorriNex.net.obteren.odata.version4
{
    public class HTTPClientResponseMessageV4 : IODataResponseMessage, System.IDisposable
    {
        private readonly HttpWebResponse response;
        public HTTPClientResponseMessageV4(HttpWebResponse res)
        {
            response = res;
        }

        public string StatusDescription
        {
            get => response.StatusDescription;
            set => throw new System.NotSupportedException();
        }

        public void Dispose()
        {
            response.Dispose();
        }

        public string GetHeader(string headerName)
        {
            return response.Headers[headerName];
        }

        public IEnumerable<KeyValuePair<string, string>> Headers
        {
            get
            {
                // Yields lazily, reading each header value by its key while the caller enumerates.
                foreach (var key in response.Headers.Keys)
                    yield return new KeyValuePair<string, string>((string)key, response.Headers[(string)key]);
            }
        }

        public void SetHeader(string headerName, string headerValue)
        {
            // Writes into the wrapped response's own header collection.
            response.Headers[headerName] = headerValue;
        }

        public int StatusCode
        {
            get => (int)response.StatusCode;
            set => throw new System.NotSupportedException();
        }

        public Stream GetStream()
        {
            return response.GetResponseStream();
        }
    }
}
