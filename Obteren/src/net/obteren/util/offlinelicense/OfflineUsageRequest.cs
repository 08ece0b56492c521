/*
 * Holds one usage record in plain fields, set all at once by the full constructor or left empty by
 * the no-argument constructor that JAXB needs when reading XML; each getter maps to an element
 * under the Usage root, and only the hash can change later.
 */
namespace net.obteren.util.offlinelicense
{
	/// <summary>
	/// One report's usage as sent to the local report-usage server (and kept in its Usages file):
	/// licence, user, host, pages, time and version, with a hash over them (OfflineUsageHashUtil)
	/// that shows tampering.
	/// </summary>
	[global::javax.xml.bind.annotation.XmlRootElementAttribute(name = "Usage")]
	public class OfflineUsageRequest
	{
		private global::java.lang.Integer licenseID;
		private string username;
		private string version;
		/// <summary>
		/// The report code fills this from part 0 of the host GUID, localIP from part 1 and
		/// username from part 2.
		/// </summary>
		private string macAddress;
		private string localIP;
		/// <summary>
		/// Boxed, so it can be null; the report code passes its numPages here, which is -1 when
		/// layout did not count the pages.
		/// </summary>
		private global::java.lang.Integer numPages;
		/// <summary>
		/// The report code stores an Instant's ISO-8601 text here, not a date type.
		/// </summary>
		private string dateTime;
		private string hash;

		public OfflineUsageRequest(global::java.lang.Integer licenseID, string username, string version, string macAddress, string localIP, global::java.lang.Integer numPages, string dateTime, string hash)
		{
			this.licenseID = licenseID;
			this.username = username;
			this.version = version;
			this.macAddress = macAddress;
			this.localIP = localIP;
			this.numPages = numPages;
			this.dateTime = dateTime;
			this.hash = hash;
		}

		public OfflineUsageRequest()
		{
		}

		[global::javax.xml.bind.annotation.XmlElementAttribute(name = "LicenseID")]
		public virtual global::java.lang.Integer getLicenseID()
		{
			return licenseID;
		}

		[global::javax.xml.bind.annotation.XmlElementAttribute(name = "Username")]
		public virtual string getUsername()
		{
			return username;
		}

		[global::javax.xml.bind.annotation.XmlElementAttribute(name = "Version")]
		public virtual string getVersion()
		{
			return version;
		}

		[global::javax.xml.bind.annotation.XmlElementAttribute(name = "MacAddress")]
		public virtual string getMacAddress()
		{
			return macAddress;
		}

		[global::javax.xml.bind.annotation.XmlElementAttribute(name = "LocalIP")]
		public virtual string getLocalIP()
		{
			return localIP;
		}

		[global::javax.xml.bind.annotation.XmlElementAttribute(name = "NumPages")]
		public virtual global::java.lang.Integer getNumPages()
		{
			return numPages;
		}

		[global::javax.xml.bind.annotation.XmlElementAttribute(name = "DateTime")]
		public virtual string getDateTime()
		{
			return dateTime;
		}

		[global::javax.xml.bind.annotation.XmlElementAttribute(name = "Hash")]
		public virtual string getHash()
		{
			return hash;
		}

		/// <summary>
		/// This is the only setter, so the hash can be stored after it has been computed from the
		/// other filled fields.
		/// </summary>
		public virtual void setHash(string hash)
		{
			this.hash = hash;
		}
	}
}
