// Replacement for Saxon's API over XPath2: net.sf.saxon.type.SchemaException, a schema that cannot be read or compiled.

using System.Runtime.Serialization;

namespace net.sf.saxon.type
{
	[global::System.Serializable]
	public class SchemaException : java.lang.Exception
	{
		public SchemaException(string message, global::System.Exception cause)
			: base(message, cause)
		{
		}

		protected SchemaException(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
		}
	}
}
