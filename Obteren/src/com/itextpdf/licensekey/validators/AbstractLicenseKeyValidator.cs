/*
 * Keeps the state of one licence kind: the licensee of the last valid load, the products of every
 * valid load merged by name, and two flags. loadLicense reads and verifies the licensee and all
 * products before it changes any state, so a rejected file leaves earlier loads in place.
 * checkLicense, getLicenseeInfo, getProducts and getProductInfo read that state, and unloadLicense
 * resets it. Subclasses supply the field extraction, the signed strings and the hooks called
 * around a successful load.
 */
using com.itextpdf.licensekey.util;
using org.w3c.dom;

namespace com.itextpdf.licensekey.validators
{
	/// <summary>
	/// What the validators of the licence file kinds share: a licence loads only when the signatures of its
	/// licensee and of each product verify against the kind's certificate, when it has not expired, and when it
	/// matches a licence already loaded; a product passes the check only when a loaded, unexpired licence covers
	/// it (name, version, platform, features). The kinds say which fields are read and signed.
	/// </summary>
	public abstract class AbstractLicenseKeyValidator : java.lang.Object, ILicenseKeyValidator
	{
		private const string DATE_PATTERN = "yyyy-MM-dd";

		private readonly CertificateWorker certificateWorker;
		private LicenseKeyLicensee loadedLicensee;
		/// <summary>
		/// Keyed by product name and kept in insertion order, so getProducts lists names in the
		/// order they were first loaded.
		/// </summary>
		private readonly java.util.Map loadedProducts = new java.util.LinkedHashMap();
		private bool validLicenseeWasLoaded;
		/// <summary>
		/// Set when a check finds the loaded licensee expired. Cleared only by the next successful
		/// load or by unloadLicense.
		/// </summary>
		private bool loadedLicenseExpired;

		protected AbstractLicenseKeyValidator(CertificateWorker certificateWorker)
		{
			this.certificateWorker = certificateWorker;
		}

		protected internal abstract LicenseKeyLicensee extractLicensee(Element licenseeElement);

		protected internal abstract string[] getLicenseeInfo(LicenseKeyLicensee loadedLicensee, bool validLicenseeWasLoaded, bool loadedLicenseExpired);

		protected internal abstract void compareLicenseeInfo(LicenseKeyLicensee loadingLicensee, LicenseKeyLicensee loadedLicensee);

		protected internal abstract string[] getProductInfo(LicenseKeyProduct product);

		protected internal abstract string formLicenseeSignatureString(LicenseKeyLicensee licensee);

		protected internal abstract string formProductSignature(LicenseKeyProduct product, LicenseKeyLicensee licensee);

		protected internal abstract void beforeValidLicenseLoaded();

		protected internal abstract void afterValidLicenseLoaded(LicenseKeyLicensee licenseKeyLicensee, java.util.Collection licenseKeyProducts);

		protected internal abstract void checkProductCompatibility(LicenseKeyProduct product, LicenseKeyLicensee licensee);

		public virtual void loadLicense(Element root)
		{
			// Only the first licensee element is used. If there is none, item(0) gives null and
			// loading stops here.
			Element licenseeElement = (Element)root.getElementsByTagName(LicenseKeyTags.LICENSEE_ELEMENT_NAME).item(0);
			if (licenseeElement == null)
				throw new LicenseKeyException(LicenseKeyException.noLicenseeElementMessage);
			LicenseKeyLicensee loading = extractLicensee(licenseeElement);
			string signature = InfoExtraction.getLicenseElementTagValue(licenseeElement, LicenseKeyTags.LICENSEE_SIGNATURE, true);
			// The signature is verified before the expiry date is tested, so the date that is
			// judged is one read from the verified licensee.
			if (!verify(formLicenseeSignatureString(loading), signature))
				throw new LicenseKeyException(LicenseKeyException.corruptedSignatureMessage);
			if (isExpired(loading.getExpireDate()))
				throw new LicenseKeyException(LicenseKeyException.loadingLicenseIsExpiredMessage);
			java.util.List products = new java.util.ArrayList();
			NodeList productElements = root.getElementsByTagName(LicenseKeyTags.PRODUCT_ELEMENT_NAME);
			// Each product must pass the subclass compatibility check and its own signature. Any
			// failure throws before the fields below change.
			for (int i = 0; i < productElements.getLength(); i++)
			{
				Element productElement = (Element)productElements.item(i);
				LicenseKeyProduct product = readProduct(productElement);
				checkProductCompatibility(product, loading);
				string productSignature = InfoExtraction.getProductElementTagValue(productElement, LicenseKeyTags.PRODUCT_SIGNATURE, true);
				if (!verify(formProductSignature(product, loading), productSignature))
					throw new LicenseKeyException(LicenseKeyException.corruptedSignatureMessage);
				products.add(product);
			}
			// A second licence must match the first one's licensee fields, which the subclass
			// compares. The first load skips this.
			if (validLicenseeWasLoaded && loadedLicensee != null)
				compareLicenseeInfo(loading, loadedLicensee);
			beforeValidLicenseLoaded();
			loadedLicensee = loading;
			validLicenseeWasLoaded = true;
			loadedLicenseExpired = false;
			// A product name that is already loaded is replaced, and other names stay. For
			// example, licence A with core and html, then licence B with core, leaves B's core and
			// A's html.
			for (int i = 0; i < products.size(); i++)
			{
				LicenseKeyProduct product = (LicenseKeyProduct)products.get(i);
				loadedProducts.put(product.getProductName(), product);
			}
			afterValidLicenseLoaded(loading, products);
		}

		private static LicenseKeyProduct readProduct(Element element)
		{
			NodeList featureElements = element.getElementsByTagName(LicenseKeyTags.FEATURE_ELEMENT_NAME);
			LicenseKeyProductFeature[] features = new LicenseKeyProductFeature[featureElements.getLength()];
			for (int i = 0; i < features.Length; i++)
			{
				Element feature = (Element)featureElements.item(i);
				features[i] = new LicenseKeyProductFeature(InfoExtraction.getProductAttribute(feature, LicenseKeyTags.FEATURE_NAME), InfoExtraction.getProductAttribute(feature, LicenseKeyTags.FEATURE_VERSION));
			}
			// Arguments follow the LicenseKeyProduct constructor order, so the subtype tag becomes
			// the deployment type.
			return new LicenseKeyProduct(InfoExtraction.getProductAttribute(element, LicenseKeyTags.PRODUCT_NAME, true), InfoExtraction.getProductElementTagValue(element, LicenseKeyTags.PRODUCT_MAJOR), InfoExtraction.getProductElementTagValue(element, LicenseKeyTags.PRODUCT_MINOR), InfoExtraction.getProductElementTagValue(element, LicenseKeyTags.PRODUCT_TYPE), InfoExtraction.getProductElementTagValue(element, LicenseKeyTags.PRODUCT_SUBTYPE), InfoExtraction.getProductElementTagValue(element, LicenseKeyTags.PRODUCT_EXPIRE), InfoExtraction.getProductElementTagValue(element, LicenseKeyTags.PRODUCT_PLATFORM), features);
		}

		/// <summary>Whether the signature (Base64) is the certificate's over the text; a signature that cannot be
		/// read fails.</summary>
		private bool verify(string signed, string signature)
		{
			try
			{
				// A false result is returned, and loadLicense reports it as a corrupted signature.
				// A GeneralSecurityException becomes a decoding error instead.
				return certificateWorker.verify(signed, signature);
			}
			catch (java.security.GeneralSecurityException)
			{
				throw new LicenseKeyException(LicenseKeyException.signatureDecodingErrorMessage);
			}
		}

		/// <summary>An expiry date (yyyy-MM-dd) in the past; no date never expires, an unreadable one has.</summary>
		private static bool isExpired(string date)
		{
			if (date == null || date.Trim().Length == 0)
				return false;
			try
			{
				return DateUtil.isInPast(new DateWorker(DATE_PATTERN).parse(date.Trim()));
			}
			catch (java.text.ParseException)
			{
				return true;
			}
		}

		/// <summary>Throws incompatibleLicenses when the entries of two licences differ.</summary>
		protected internal virtual void compareLicenseInfoEntry(string loading, string loaded)
		{
			// Null and empty count as equal. Otherwise the comparison is ordinal, so "a" and "A"
			// differ.
			if (!string.Equals(loading ?? "", loaded ?? ""))
				throw new LicenseKeyException(LicenseKeyException.incompatibleLicenses);
		}

		public virtual void checkLicense(LicenseKeyProduct product)
		{
			// Checks run in order: a licence is loaded, the licensee has not expired, then, only
			// for a non-null product, the product's own entry is checked.
			if (!validLicenseeWasLoaded || loadedLicensee == null)
				throw new LicenseKeyException(LicenseKeyException.licenseNotLoadedMessage);
			if (isExpired(loadedLicensee.getExpireDate()))
			{
				loadedLicenseExpired = true;
				throw new LicenseKeyException(LicenseKeyException.licenseExpiredMessage);
			}
			if (product == null)
				return;
			LicenseKeyProduct loaded = (LicenseKeyProduct)loadedProducts.get(product.getProductName());
			if (loaded == null)
				throw new LicenseKeyException(LicenseKeyException.productNotFoundMessage);
			if (isExpired(loaded.getExpireDate()))
				throw new LicenseKeyException(LicenseKeyException.productLicenseExpiredMessage);
			// Major version and platform are compared only when both sides are non-empty. Asking
			// for "7" against a loaded "" passes, while "7" against "8" fails. The minor version
			// is not compared.
			if (!string.IsNullOrEmpty(product.getMajor()) && !string.IsNullOrEmpty(loaded.getMajor()) && product.getMajor() != loaded.getMajor())
				throw new LicenseKeyException(LicenseKeyException.wrongVersionMessage);
			if (!string.IsNullOrEmpty(product.getPlatform()) && !string.IsNullOrEmpty(loaded.getPlatform()) && product.getPlatform() != loaded.getPlatform())
				throw new LicenseKeyException(LicenseKeyException.wrongPlatformMessage);
			// Every requested feature name must appear among the loaded product's feature names.
			// An empty request passes.
			foreach (LicenseKeyProductFeature wanted in product.getProductFeatures())
			{
				bool found = false;
				foreach (LicenseKeyProductFeature has in loaded.getProductFeatures())
					found |= has.getName() == wanted.getName();
				if (!found)
					throw new LicenseKeyException(LicenseKeyException.featureNotFoundMessage);
			}
		}

		public virtual void unloadLicense()
		{
			loadedLicensee = null;
			loadedProducts.clear();
			validLicenseeWasLoaded = false;
			loadedLicenseExpired = false;
		}

		public virtual string[] getLicenseeInfo()
		{
			// Expiry is re-evaluated on each call, so the info reflects the current date. An
			// expired licence is reported as not valid.
			if (loadedLicensee != null && isExpired(loadedLicensee.getExpireDate()))
				loadedLicenseExpired = true;
			return getLicenseeInfo(loadedLicensee, validLicenseeWasLoaded && !loadedLicenseExpired, loadedLicenseExpired);
		}

		public virtual string[] getProducts()
		{
			// Order follows first insertion, because replacing a key in a LinkedHashMap keeps its
			// position.
			if (!validLicenseeWasLoaded)
				throw new LicenseKeyException(LicenseKeyException.licenseNotLoadedMessage);
			java.util.Set names = loadedProducts.keySet();
			string[] result = new string[names.size()];
			java.util.Iterator it = names.iterator();
			for (int i = 0; it.hasNext(); i++)
				result[i] = (string)it.next();
			return result;
		}

		public virtual string[] getProductInfo(string product)
		{
			// No loaded-licence check is made here. After unloadLicense the map is empty, so any
			// name, including null, gives productNotFound.
			LicenseKeyProduct loaded = (LicenseKeyProduct)loadedProducts.get(product);
			if (loaded == null)
				throw new LicenseKeyException(LicenseKeyException.productNotFoundMessage);
			return getProductInfo(loaded);
		}
	}
}
