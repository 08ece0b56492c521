namespace com.itextpdf.licensekey.validators
{
	/// <summary>
	/// Loads and checks the licence files of one kind (LicenseKey keeps one validator a kind).
	/// </summary>
	public interface ILicenseKeyValidator
	{
		/// <summary>Loads the licence of the file's root element; throws LicenseKeyException when it is not valid.</summary>
		void loadLicense(org.w3c.dom.Element root);

		/// <summary>Throws LicenseKeyException unless a loaded licence covers the product (null: any licence).</summary>
		void checkLicense(LicenseKeyProduct product);

		void unloadLicense();

		string[] getLicenseeInfo();

		string[] getProducts();

		string[] getProductInfo(string product);
	}
}
