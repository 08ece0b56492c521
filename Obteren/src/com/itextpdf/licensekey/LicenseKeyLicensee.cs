/*
 * Holds one licensee entry of a licence file as read-only strings. A constructor sets every field
 * once, and the getters return them unchanged. Nothing here checks or parses a value.
 */
namespace com.itextpdf.licensekey
{
	/// <summary>
	/// The licensee of a licence file, as its validator reads it.
	/// </summary>
	public class LicenseKeyLicensee : java.lang.Object
	{
		private readonly string name;
		private readonly string email;
		private readonly string company;
		private readonly string comment;
		private readonly string expireDate;
		private readonly string key;
		private readonly string producerLine;
		private readonly string signature;
		private readonly string type;
		private readonly string deploymentType;
		private readonly string version;
		private readonly string access;
		private readonly string secret;

		/// <summary>
		/// Chains to the full constructor with a null signature and empty strings for type,
		/// deployment type, version, access and secret. For a licensee made this way, those getters
		/// give "" rather than null.
		/// </summary>
		public LicenseKeyLicensee(string name, string email, string company, string comment, string expireDate, string key, string producerLine)
			: this(name, email, company, comment, expireDate, key, producerLine, null, "", "", "", "", "")
		{
		}

		/// <summary>
		/// Stores each argument exactly as given, with no null or format checks. expireDate stays
		/// text and is not parsed as a date here.
		/// </summary>
		public LicenseKeyLicensee(string name, string email, string company, string comment, string expireDate, string key, string producerLine, string signature, string type, string deploymentType, string version, string access, string secret)
		{
			this.name = name;
			this.email = email;
			this.company = company;
			this.comment = comment;
			this.expireDate = expireDate;
			this.key = key;
			this.producerLine = producerLine;
			this.signature = signature;
			this.type = type;
			this.deploymentType = deploymentType;
			this.version = version;
			this.access = access;
			this.secret = secret;
		}

		public virtual string getName() { return name; }
		public virtual string getEmail() { return email; }
		public virtual string getCompany() { return company; }
		public virtual string getComment() { return comment; }
		public virtual string getExpireDate() { return expireDate; }
		public virtual string getKey() { return key; }
		public virtual string getProducerLine() { return producerLine; }
		public virtual string getType() { return type; }
		public virtual string getDeploymentType() { return deploymentType; }
		public virtual string getVersion() { return version; }
		public virtual string getAccess() { return access; }
		public virtual string getSecret() { return secret; }
	}
}
