// Replacement for Jayway JsonPath: com.jayway.jsonpath.PathNotFoundException, a definite path that matches nothing.

using System.Runtime.Serialization;

namespace com.jayway.jsonpath
{
	[global::System.Serializable]
	public class PathNotFoundException : InvalidPathException
	{
		public PathNotFoundException(string message)
			: base(message)
		{
		}

		protected PathNotFoundException(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
		}
	}
}
