// Replacement for Microsoft.Data.OData (OData v1-3): ODataFormat, the format of a reply.

namespace Microsoft.Data.OData
{
    /// <summary>
    /// Unlike the library, this stub has no Json, VerboseJson or Batch format.
    /// </summary>
    public sealed class ODataFormat
    {
        public static readonly ODataFormat Atom = new ODataFormat("Atom");
        public static readonly ODataFormat RawValue = new ODataFormat("RawValue");
        public static readonly ODataFormat Metadata = new ODataFormat("Metadata");

        private readonly string name;

        private ODataFormat(string name)
        {
            this.name = name;
        }

        public override string ToString()
        {
            return name;
        }
    }
}
