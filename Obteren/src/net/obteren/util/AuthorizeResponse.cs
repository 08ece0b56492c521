/*
 * Holds the four fields of a licence server answer, read once from the XML root by parse and
 * returned unchanged by the getters; the constructor is private, so parse is the only way to build
 * one.
 */
namespace net.obteren.util
{
	/// <summary>
	/// The licence server's answer to an authorize or usage request:
	/// &lt;AuthorizeResponse&gt;&lt;Success&gt;true|false&lt;/Success&gt;&lt;Message/&gt;&lt;MessageGuid/&gt;&lt;LicenseKey/&gt;&lt;/AuthorizeResponse&gt;.
	/// </summary>
	public class AuthorizeResponse : java.lang.Object
	{
		private readonly bool success;
		private readonly string message;
		private readonly string messageGuid;
		private readonly string licenseKey;

		private AuthorizeResponse(bool success, string message, string messageGuid, string licenseKey)
		{
			this.success = success;
			this.message = message;
			this.messageGuid = messageGuid;
			this.licenseKey = licenseKey;
		}

		/// <summary>Reads the answer; one without Success true is a refusal.</summary>
		public static AuthorizeResponse parse(net.obteren.env.xml.TinyDocument doc)
		{
			net.obteren.env.xml.TinyElement root = doc.getRootElement();
			// Success is compared ignoring case, so "TRUE" or "True" also counts as success, while
			// any other value gives false; the other three values are stored as valueOf returns
			// them.
			return new AuthorizeResponse(string.Equals(root.valueOf("Success"), "true", System.StringComparison.OrdinalIgnoreCase), root.valueOf("Message"), root.valueOf("MessageGuid"), root.valueOf("LicenseKey"));
		}

		public virtual bool isSuccess()
		{
			return success;
		}

		public virtual string getMessage()
		{
			return message;
		}

		public virtual string getMessageGuid()
		{
			return messageGuid;
		}

		public virtual string getLicenseKey()
		{
			return licenseKey;
		}
	}
}
