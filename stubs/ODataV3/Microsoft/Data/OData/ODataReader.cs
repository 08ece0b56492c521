// Replacement for Microsoft.Data.OData (OData v1-3): ODataReader, which steps through a feed or entry reply.

namespace Microsoft.Data.OData
{
    public abstract class ODataReader
    {
        public abstract ODataReaderState State { get; }

        /// <summary>The feed, entry or navigation link of the state (null at Start and Completed).</summary>
        public abstract ODataItem Item { get; }

        /// <summary>Steps to the next state; false when the reply is read.</summary>
        public abstract bool Read();
    }
}
