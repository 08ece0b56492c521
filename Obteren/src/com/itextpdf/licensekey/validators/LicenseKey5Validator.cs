/*
 * Checks license keys of the older format by supplying the format-specific hooks that
 * AbstractLicenseKeyValidator calls. extractLicensee reads the licensee from an XML element.
 * getLicenseeInfo and getProductInfo flatten the loaded data into fixed-order string arrays, and
 * compareLicenseeInfo checks a new licensee against the loaded one field by field. The two
 * form...Signature methods concatenate a fixed prefix with licensee and product fields into a
 * single string. beforeValidLicenseLoaded clears the version state held by
 * com.itextpdf.text.Version through reflection, and every reflective call passes the single
 * CallerID from getCallerId.
 */
using System;
using com.itextpdf.licensekey.util;
using java.lang;
using org.slf4j;
using org.w3c.dom;
namespace com.itextpdf.licensekey.validators
{
	public class LicenseKey5Validator : AbstractLicenseKeyValidator
	{
		/// <summary>
		/// Filled on the first call to getCallerId and null until then.
		/// </summary>
		private static global::ikvm.@internal.CallerID callerId;

		/// <summary>
		/// Tries the static atomicSetVersion method of the version class first, then falls back to
		/// writing null into its static field version, returning after whichever succeeds. Only
		/// java.lang.Exception failures are absorbed; any other exception is rethrown.
		/// </summary>
		private void resetKernelVersion()
		{
			string text = "com.itextpdf.text.Version";
			global::java.lang.Class @class = null;
			try
			{
				// If this class cannot be loaded, @class stays null and the method ends after the
				// catch without attempting the fallback or logging.
				@class = global::java.lang.Class.forName(text, global::com.itextpdf.licensekey.validators.LicenseKey5Validator.getCallerId());
				string text4 = "atomic";
				string str = "SetVersion";
				// The method is looked up with exactly one parameter, whose type is the version
				// class itself.
				global::java.lang.Class[] parameterTypes = new global::java.lang.Class[]
				{
					@class
				};
				global::java.lang.reflect.Method method = @class.getDeclaredMethod(global::java.lang.String.instancehelper_concat(text4, str), parameterTypes, global::com.itextpdf.licensekey.validators.LicenseKey5Validator.getCallerId());
				method.setAccessible(true);
				// Invoked as a static method (null target) with a null argument array.
				method.invoke(null, null, global::com.itextpdf.licensekey.validators.LicenseKey5Validator.getCallerId());
				return;
			}
			catch (global::System.Exception ex)
			{
				if (global::IKVM.Runtime.ByteCodeHelper.MapException<global::java.lang.Exception>(ex, global::IKVM.Runtime.ByteCodeHelper.MapFlags.NoRemapping) == null)
				{
					throw;
				}
			}
			// Reached only when the method path failed; a class that never loaded skips both the
			// fallback and the log.
			if (@class != null)
			{
				try
				{
					global::java.lang.reflect.Field declaredField = @class.getDeclaredField("version", global::com.itextpdf.licensekey.validators.LicenseKey5Validator.getCallerId());
					declaredField.setAccessible(true);
					// Static field, so the target is null; the value stored is null.
					declaredField.set(null, null, global::com.itextpdf.licensekey.validators.LicenseKey5Validator.getCallerId());
					return;
				}
				catch (global::System.Exception ex)
				{
					if (global::IKVM.Runtime.ByteCodeHelper.MapException<global::java.lang.Exception>(ex, global::IKVM.Runtime.ByteCodeHelper.MapFlags.NoRemapping) == null)
					{
						throw;
					}
				}
				// Logged only when both the method call and the field write failed.
				global::org.slf4j.Logger logger = global::org.slf4j.LoggerFactory.getLogger(global::java.lang.Object.instancehelper_getClass(this));
				string s = "Unable to reset kernel version in iText 5. The information in it may not represent actual info of load license.";
				logger.error(s);
			}
		}

		public LicenseKey5Validator(global::com.itextpdf.licensekey.util.CertificateWorker certificateWorker) : base(certificateWorker)
		{
		}

		protected internal override global::com.itextpdf.licensekey.LicenseKeyLicensee extractLicensee(global::org.w3c.dom.Element licenseeElement)
		{
			// Constructor positions: name, email, company, null, the expire attribute, key,
			// producer; only email and expire are read with the extra true flag.
			return new global::com.itextpdf.licensekey.LicenseKeyLicensee(global::com.itextpdf.licensekey.util.InfoExtraction.getLicenseElementTagValue(licenseeElement, "name"), global::com.itextpdf.licensekey.util.InfoExtraction.getLicenseElementTagValue(licenseeElement, "email", true), global::com.itextpdf.licensekey.util.InfoExtraction.getLicenseElementTagValue(licenseeElement, "company"), null, global::com.itextpdf.licensekey.util.InfoExtraction.getLicenseAttribute(licenseeElement, "expire", true), global::com.itextpdf.licensekey.util.InfoExtraction.getLicenseElementTagValue(licenseeElement, "key"), global::com.itextpdf.licensekey.util.InfoExtraction.getLicenseElementTagValue(licenseeElement, "producer"));
		}

		/// <summary>
		/// Returns data when either flag is set, so an expired license still yields its info. When
		/// both flags are false, it throws a LicenseKeyException instead.
		/// </summary>
		protected internal override string[] getLicenseeInfo(global::com.itextpdf.licensekey.LicenseKeyLicensee loadedLicensee, bool validLicenseeWasLoaded, bool loadedLicenseExpired)
		{
			int num = validLicenseeWasLoaded ? 1 : 0;
			int num2 = loadedLicenseExpired ? 1 : 0;
			if (num != 0 || num2 != 0)
			{
				string text = null;
				if (loadedLicensee.getEmail() != null && global::java.lang.String.instancehelper_length(global::java.lang.String.instancehelper_trim(loadedLicensee.getEmail())) > 0)
				{
					text = global::java.lang.String.instancehelper_concat(global::java.lang.String.instancehelper_substring(loadedLicensee.getEmail(), 0, 1), global::com.itextpdf.licensekey.util.Base64.encodeBytes(global::com.itextpdf.licensekey.util.UTF8.getBytes(loadedLicensee.getEmail())));
				}
				string text2 = loadedLicensee.getCompany();
				string text3 = loadedLicensee.getKey();
				string text4 = loadedLicensee.getProducerLine();
				string name = loadedLicensee.getName();
				string email = loadedLicensee.getEmail();
				// Order is name, email, company, key, producer line, encoded email.
				return new string[]
				{
					name,
					email,
					text2,
					text3,
					text4,
					text
				};
			}
			string text5 = "Loaded License has expired.";
			throw new global::com.itextpdf.licensekey.LicenseKeyException(text5);
		}

		/// <summary>
		/// Only name, email, company and producer line are compared, so expire date and key may
		/// differ between the two licensees.
		/// </summary>
		protected internal override void compareLicenseeInfo(global::com.itextpdf.licensekey.LicenseKeyLicensee loadingLicensee, global::com.itextpdf.licensekey.LicenseKeyLicensee loadedLicensee)
		{
			base.compareLicenseInfoEntry(loadingLicensee.getName(), loadedLicensee.getName());
			base.compareLicenseInfoEntry(loadingLicensee.getEmail(), loadedLicensee.getEmail());
			base.compareLicenseInfoEntry(loadingLicensee.getCompany(), loadedLicensee.getCompany());
			base.compareLicenseInfoEntry(loadingLicensee.getProducerLine(), loadedLicensee.getProducerLine());
		}

		protected internal override string[] getProductInfo(global::com.itextpdf.licensekey.LicenseKeyProduct product)
		{
			string productName = product.getProductName();
			string major = product.getMajor();
			string minor = product.getMinor();
			string type = product.getType();
			string expireDate = product.getExpireDate();
			// Order is name, major, minor, type, expire date, platform.
			return new string[]
			{
				productName,
				major,
				minor,
				type,
				expireDate,
				product.getPlatform()
			};
		}

		/// <summary>
		/// Concatenates the fixed prefix and six licensee fields with no separators, and a null
		/// field is appended by Java's StringBuilder as "null". The order of appends defines the
		/// result, so reordering them changes every string produced.
		/// </summary>
		protected internal override string formLicenseeSignatureString(global::com.itextpdf.licensekey.LicenseKeyLicensee licensee)
		{
			global::java.lang.StringBuilder builder = new global::java.lang.StringBuilder();
			builder.append("iTextRulez");
			builder.append(licensee.getName());
			builder.append(licensee.getEmail());
			builder.append(licensee.getCompany());
			builder.append(licensee.getExpireDate());
			builder.append(licensee.getKey());
			builder.append(licensee.getProducerLine());
			return builder.toString();
		}

		/// <summary>
		/// Same prefix, then the licensee email, the six product fields and each feature name in
		/// array order. An empty feature array adds nothing.
		/// </summary>
		protected internal override string formProductSignature(global::com.itextpdf.licensekey.LicenseKeyProduct product, global::com.itextpdf.licensekey.LicenseKeyLicensee licensee)
		{
			global::java.lang.StringBuilder builder = new global::java.lang.StringBuilder();
			builder.append("iTextRulez");
			builder.append(licensee.getEmail());
			builder.append(product.getProductName());
			builder.append(product.getMajor());
			builder.append(product.getMinor());
			builder.append(product.getType());
			builder.append(product.getExpireDate());
			builder.append(product.getPlatform());
			string text8 = builder.toString();
			global::com.itextpdf.licensekey.LicenseKeyProductFeature[] productFeatures = product.getProductFeatures();
			int num = productFeatures.Length;
			for (int i = 0; i < num; i++)
			{
				global::com.itextpdf.licensekey.LicenseKeyProductFeature productFeature = productFeatures[i];
				string name = productFeature.getName();
				// Each name is appended directly, so features "A" then "B" end the string with
				// "AB".
				text8 = new global::java.lang.StringBuilder().append(text8).append(name).toString();
			}
			return text8;
		}

		protected internal override void beforeValidLicenseLoaded()
		{
			this.resetKernelVersion();
		}

		protected internal override void afterValidLicenseLoaded(global::com.itextpdf.licensekey.LicenseKeyLicensee licenseKeyLicensee, global::java.util.Collection licenseKeyProducts)
		{
		}

		/// <summary>
		/// This format has no compatibility rule, so every product passes.
		/// </summary>
		protected internal override void checkProductCompatibility(global::com.itextpdf.licensekey.LicenseKeyProduct product, global::com.itextpdf.licensekey.LicenseKeyLicensee licensee)
		{
		}

		/// <summary>
		/// Creates one CallerIdImpl on the first call and caches it in callerId; later calls return
		/// that same instance.
		/// </summary>
		internal static global::ikvm.@internal.CallerID getCallerId()
		{
			if (global::com.itextpdf.licensekey.validators.LicenseKey5Validator.callerId == null)
			{
				global::com.itextpdf.licensekey.validators.LicenseKey5Validator.callerId = new global::com.itextpdf.licensekey.validators.LicenseKey5Validator.CallerIdImpl();
			}
			return global::com.itextpdf.licensekey.validators.LicenseKey5Validator.callerId;
		}

		private sealed class CallerIdImpl : global::ikvm.@internal.CallerID
		{
			internal CallerIdImpl()
			{
			}
		}
	}
}
