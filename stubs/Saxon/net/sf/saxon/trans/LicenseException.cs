// Replacement for Saxon's API over XPath2: net.sf.saxon.trans.LicenseException, the refusal of a feature that needs a licence.

using System.Runtime.Serialization;

namespace net.sf.saxon.trans
{
	[global::System.Serializable]
	public class LicenseException : java.lang.RuntimeException
	{
		public LicenseException(string message)
			: base(message)
		{
		}

		protected LicenseException(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
		}
	}
}
