/*
 * Pairs a feature name with a version. The validator's coverage check compares feature names only.
 */
namespace com.itextpdf.licensekey
{
	/// <summary>
	/// A feature of a licensed product.
	/// </summary>
	public class LicenseKeyProductFeature : java.lang.Object
	{
		private readonly string name;
		private readonly string version;

		public LicenseKeyProductFeature(string name, string version)
		{
			this.name = name;
			this.version = version;
		}

		public virtual string getName() { return name; }
		public virtual string getVersion() { return version; }
	}
}
