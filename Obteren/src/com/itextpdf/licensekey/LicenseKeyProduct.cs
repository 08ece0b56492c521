/*
 * Holds one product entry as read-only strings plus a feature array. The validator builds one from
 * each product element of a licence file, and callers pass one when they ask whether they are
 * covered. The two are then compared by name, major version, platform and feature names.
 */
namespace com.itextpdf.licensekey
{
	/// <summary>
	/// A product a licence file covers (or a product that asks whether it is covered): its name, version, type,
	/// expiry, platform and features.
	/// </summary>
	public class LicenseKeyProduct : java.lang.Object
	{
		private readonly string productName;
		private readonly string major;
		private readonly string minor;
		private readonly string type;
		private readonly string deploymentType;
		private readonly string expireDate;
		private readonly string platform;
		private readonly LicenseKeyProductFeature[] productFeatures;

		public LicenseKeyProduct(string productName, string major, string minor, string type, string deploymentType, string expireDate, string platform, LicenseKeyProductFeature[] productFeatures)
		{
			this.productName = productName;
			this.major = major;
			this.minor = minor;
			this.type = type;
			this.deploymentType = deploymentType;
			this.expireDate = expireDate;
			this.platform = platform;
			// A null feature list becomes an empty array. Code that loops over getProductFeatures,
			// such as the coverage check and the product signature, therefore never meets null.
			this.productFeatures = productFeatures ?? new LicenseKeyProductFeature[0];
		}

		public virtual string getProductName() { return productName; }
		public virtual string getMajor() { return major; }
		public virtual string getMinor() { return minor; }
		public virtual string getType() { return type; }
		public virtual string getDeploymentType() { return deploymentType; }
		public virtual string getExpireDate() { return expireDate; }
		public virtual string getPlatform() { return platform; }
		public virtual LicenseKeyProductFeature[] getProductFeatures() { return productFeatures; }
	}
}
