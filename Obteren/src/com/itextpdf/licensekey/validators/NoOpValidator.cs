/*
 * Every load, check and licence query throws LicenseKeyException with the not-loaded message, so
 * callers see a state where no licence was ever loaded; unloadLicense is the only method that
 * returns normally.
 */
namespace com.itextpdf.licensekey.validators
{
	/// <summary>
	/// The validator that validates nothing: it loads no licence and no check passes through it.
	/// </summary>
	public class NoOpValidator : java.lang.Object, ILicenseKeyValidator
	{
		public virtual void loadLicense(org.w3c.dom.Element root)
		{
			throw new LicenseKeyException(LicenseKeyException.licenseNotLoadedMessage);
		}

		/// <summary>
		/// The product argument is never read, so every product, null included, fails the same way.
		/// </summary>
		public virtual void checkLicense(LicenseKeyProduct product)
		{
			throw new LicenseKeyException(LicenseKeyException.licenseNotLoadedMessage);
		}

		/// <summary>
		/// There is nothing to release, so repeated calls have no effect.
		/// </summary>
		public virtual void unloadLicense()
		{
		}

		public virtual string[] getLicenseeInfo()
		{
			throw new LicenseKeyException(LicenseKeyException.licenseNotLoadedMessage);
		}

		public virtual string[] getProducts()
		{
			throw new LicenseKeyException(LicenseKeyException.licenseNotLoadedMessage);
		}

		public virtual string[] getProductInfo(string product)
		{
			throw new LicenseKeyException(LicenseKeyException.licenseNotLoadedMessage);
		}
	}
}
