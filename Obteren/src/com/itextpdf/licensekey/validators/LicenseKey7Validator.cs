/*
 * Checks license keys of the newer format through the same abstract validator hooks, adding
 * license type, deployment type, version, access and secret to the licensee data, comparisons and
 * signature strings. Its static constructor registers event contexts with the kernel's
 * ContextManager by reflection. checkLicense skips the base check for two products when the
 * outermost recognised caller on the stack belongs to the com.itextpdf.dito namespace.
 * beforeValidLicenseLoaded clears kernel version state, and afterValidLicenseLoaded tries to run
 * the volume counter update, warning when a volume-type license cannot get it. Reflective helpers
 * absorb Java exceptions into false returns or log messages, while other exceptions propagate.
 */
using System;
using com.itextpdf.licensekey.util;
using java.lang;
using org.slf4j;
using org.w3c.dom;
namespace com.itextpdf.licensekey.validators
{
	public class LicenseKey7Validator : AbstractLicenseKeyValidator
	{
		/// <summary>
		/// Filled on the first call to getCallerId and null until then.
		/// </summary>
		private static global::ikvm.@internal.CallerID callerId;

		/// <summary>
		/// Walks the current thread's stack from the outermost frame toward the current one, asking
		/// ContextManager.getRecognisedNamespace for each frame's class name. The first non-null
		/// namespace decides the result: true only if it equals "com.itextpdf.dito". Meeting a
		/// frame of this validator first, finding no namespace at all, or any Java exception (such
		/// as ContextManager being absent) gives false.
		/// </summary>
		private static bool isCalledFromDito()
		{
			try
			{
				global::java.lang.Class @class = global::java.lang.Class.forName("com.itextpdf.kernel.counter.ContextManager", global::com.itextpdf.licensekey.validators.LicenseKey7Validator.getCallerId());
				global::java.lang.reflect.Method method = @class.getDeclaredMethod("getInstance", new global::java.lang.Class[0], global::com.itextpdf.licensekey.validators.LicenseKey7Validator.getCallerId());
				// getInstance is static, so the target is null; the returned singleton is the
				// receiver for every per-frame namespace query.
				object @object = method.invoke(null, new object[0], global::com.itextpdf.licensekey.validators.LicenseKey7Validator.getCallerId());
				global::java.lang.reflect.Method method2 = @class.getDeclaredMethod("getRecognisedNamespace", new global::java.lang.Class[]
				{
					global::ikvm.@internal.ClassLiteral<string>.Value
				}, global::com.itextpdf.licensekey.validators.LicenseKey7Validator.getCallerId());
				// Only this lookup is made accessible; getInstance is invoked without that step.
				method2.setAccessible(true);
				global::java.lang.StackTraceElement[] stackTrace = global::java.lang.Thread.currentThread().getStackTrace();
				// The index runs down from Length - 1, so callers nearest the thread's entry point
				// are classified before nearer frames.
				for (int i = stackTrace.Length - 1; i >= 0; i += -1)
				{
					// Stops at this class, so frames inside the license check and anything called
					// from it are never classified.
					if (global::java.lang.String.instancehelper_equals(global::ikvm.@internal.ClassLiteral<global::com.itextpdf.licensekey.validators.LicenseKey7Validator>.Value.getName(), stackTrace[i].getClassName()))
					{
						return false;
					}
					string text = (string)method2.invoke(@object, new object[]
					{
						stackTrace[i].getClassName()
					}, global::com.itextpdf.licensekey.validators.LicenseKey7Validator.getCallerId());
					// A null namespace marks an unrecognised frame, and the walk continues to the
					// next one.
					if (text != null)
					{
						return global::java.lang.String.instancehelper_equals(text, "com.itextpdf.dito");
					}
				}
			}
			catch (global::System.Exception ex)
			{
				if (global::IKVM.Runtime.ByteCodeHelper.MapException<global::java.lang.Exception>(ex, global::IKVM.Runtime.ByteCodeHelper.MapFlags.NoRemapping) == null)
				{
					throw;
				}
			}
			return false;
		}

		/// <summary>
		/// Performs the same two-step reset as LicenseKey5Validator, but against
		/// com.itextpdf.kernel.Version. It first calls atomicSetVersion with one parameter of that
		/// class and a null argument array, then falls back to writing null into the static field
		/// version.
		/// </summary>
		private void resetKernelVersion()
		{
			string text = "com.itextpdf.kernel.Version";
			global::java.lang.Class @class = null;
			try
			{
				@class = global::java.lang.Class.forName(text, global::com.itextpdf.licensekey.validators.LicenseKey7Validator.getCallerId());
				string text4 = "atomic";
				string str = "SetVersion";
				string text5 = global::java.lang.String.instancehelper_concat(text4, str);
				global::java.lang.Class[] parameterTypes = new global::java.lang.Class[]
				{
					@class
				};
				global::java.lang.reflect.Method method = @class.getDeclaredMethod(text5, parameterTypes, global::com.itextpdf.licensekey.validators.LicenseKey7Validator.getCallerId());
				method.setAccessible(true);
				method.invoke(null, null, global::com.itextpdf.licensekey.validators.LicenseKey7Validator.getCallerId());
				return;
			}
			catch (global::System.Exception ex)
			{
				if (global::IKVM.Runtime.ByteCodeHelper.MapException<global::java.lang.Exception>(ex, global::IKVM.Runtime.ByteCodeHelper.MapFlags.NoRemapping) == null)
				{
					throw;
				}
			}
			// Reached only when the class loaded but the method path failed; a missing class ends
			// the method silently.
			if (@class != null)
			{
				try
				{
					global::java.lang.reflect.Field declaredField = @class.getDeclaredField("version", global::com.itextpdf.licensekey.validators.LicenseKey7Validator.getCallerId());
					declaredField.setAccessible(true);
					declaredField.set(null, null, global::com.itextpdf.licensekey.validators.LicenseKey7Validator.getCallerId());
					return;
				}
				catch (global::System.Exception ex)
				{
					if (global::IKVM.Runtime.ByteCodeHelper.MapException<global::java.lang.Exception>(ex, global::IKVM.Runtime.ByteCodeHelper.MapFlags.NoRemapping) == null)
					{
						throw;
					}
				}
				// Logged only after both the method call and the field write failed.
				global::org.slf4j.Logger logger = global::org.slf4j.LoggerFactory.getLogger(global::java.lang.Object.instancehelper_getClass(this));
				logger.error("Unable to reset kernel version in iText 7. The information in it may not represent actual info of load license.");
			}
		}

		/// <summary>
		/// Returns true exactly when EventCounter and VolumeCounterLoader both load and the static
		/// update() runs without a Java exception. Any such failure gives false.
		/// </summary>
		private static bool updateVolumeCounter()
		{
			try
			{
				// Loaded only to confirm the class is present and the result is discarded; if it
				// is absent, the method returns false before update() is looked up.
				global::java.lang.Class.forName("com.itextpdf.kernel.counter.EventCounter", global::com.itextpdf.licensekey.validators.LicenseKey7Validator.getCallerId());
				global::java.lang.Class @class = global::java.lang.Class.forName("com.itextpdf.licensekey.VolumeCounterLoader", global::com.itextpdf.licensekey.validators.LicenseKey7Validator.getCallerId());
				global::java.lang.reflect.Method method = @class.getDeclaredMethod("update", new global::java.lang.Class[0], global::com.itextpdf.licensekey.validators.LicenseKey7Validator.getCallerId());
				method.setAccessible(true);
				method.invoke(null, new object[0], global::com.itextpdf.licensekey.validators.LicenseKey7Validator.getCallerId());
				// getDeclaredMethod throws instead of returning null, so this evaluates to true
				// whenever it is reached.
				return method != null;
			}
			catch (global::System.Exception ex)
			{
				if (global::IKVM.Runtime.ByteCodeHelper.MapException<global::java.lang.Exception>(ex, global::IKVM.Runtime.ByteCodeHelper.MapFlags.NoRemapping) == null)
				{
					throw;
				}
			}
			return false;
		}

		/// <summary>
		/// Passes namespaces and genericContexts to registerGenericContext on the ContextManager
		/// singleton. An error is logged only when ContextManager loaded but a later step failed;
		/// if the class is absent, nothing is registered and nothing is logged.
		/// </summary>
		private static void registerEventContext(global::java.util.Collection namespaces, global::java.util.Collection genericContexts)
		{
			global::java.lang.Class @class = null;
			try
			{
				@class = global::java.lang.Class.forName("com.itextpdf.kernel.counter.ContextManager", global::com.itextpdf.licensekey.validators.LicenseKey7Validator.getCallerId());
				string text = "getIns";
				string str = "tance";
				string text2 = global::java.lang.String.instancehelper_concat(text, str);
				global::java.lang.Class[] parameterTypes = new global::java.lang.Class[0];
				// The empty parameter-type array matches the no-argument getInstance.
				global::java.lang.reflect.Method method = @class.getDeclaredMethod(text2, parameterTypes, global::com.itextpdf.licensekey.validators.LicenseKey7Validator.getCallerId());
				object @object = method.invoke(null, new object[0], global::com.itextpdf.licensekey.validators.LicenseKey7Validator.getCallerId());
				text = "registerGeneric";
				str = "Context";
				string text3 = global::java.lang.String.instancehelper_concat(text, str);
				// The lookup requires exactly two Collection parameters; any other signature
				// throws and lands in the catch.
				global::java.lang.Class[] parameterTypes2 = new global::java.lang.Class[]
				{
					global::ikvm.@internal.ClassLiteral<global::java.util.Collection>.Value,
					global::ikvm.@internal.ClassLiteral<global::java.util.Collection>.Value
				};
				global::java.lang.reflect.Method method2 = @class.getDeclaredMethod(text3, parameterTypes2, global::com.itextpdf.licensekey.validators.LicenseKey7Validator.getCallerId());
				method2.setAccessible(true);
				method2.invoke(@object, new object[]
				{
					namespaces,
					genericContexts
				}, global::com.itextpdf.licensekey.validators.LicenseKey7Validator.getCallerId());
				return;
			}
			catch (global::System.Exception ex)
			{
				if (global::IKVM.Runtime.ByteCodeHelper.MapException<global::java.lang.Exception>(ex, global::IKVM.Runtime.ByteCodeHelper.MapFlags.NoRemapping) == null)
				{
					throw;
				}
			}
			if (@class != null)
			{
				string s = "Unable to register event context. Event counter may throw more events than expected.";
				global::org.slf4j.Logger logger = global::org.slf4j.LoggerFactory.getLogger(global::ikvm.@internal.ClassLiteral<global::com.itextpdf.licensekey.validators.LicenseKey7Validator>.Value);
				logger.error(s);
			}
		}

		public LicenseKey7Validator(global::com.itextpdf.licensekey.util.CertificateWorker certificateWorker) : base(certificateWorker)
		{
		}

		/// <summary>
		/// Returns early only for products named pdfCalligraph or pdfHtml that are reached from the
		/// dito namespace. A null product, any other name, or a false stack check all go to
		/// base.checkLicense.
		/// </summary>
		public override void checkLicense(global::com.itextpdf.licensekey.LicenseKeyProduct product)
		{
			// The && chain runs the stack walk only after a product name matches, so other
			// products never trigger it.
			if (product != null && (global::java.lang.String.instancehelper_equals("pdfCalligraph", product.getProductName()) || global::java.lang.String.instancehelper_equals("pdfHtml", product.getProductName())) && global::com.itextpdf.licensekey.validators.LicenseKey7Validator.isCalledFromDito())
			{
				return;
			}
			base.checkLicense(product);
		}

		protected internal override global::com.itextpdf.licensekey.LicenseKeyLicensee extractLicensee(global::org.w3c.dom.Element licenseeElement)
		{
			// Constructor positions: name, email, company, null, expire attribute, key, producer,
			// null, then the licensetype, deploymenttype, version, access and secret element
			// values. Only email and expire use the true flag.
			return new global::com.itextpdf.licensekey.LicenseKeyLicensee(global::com.itextpdf.licensekey.util.InfoExtraction.getLicenseElementTagValue(licenseeElement, "name"), global::com.itextpdf.licensekey.util.InfoExtraction.getLicenseElementTagValue(licenseeElement, "email", true), global::com.itextpdf.licensekey.util.InfoExtraction.getLicenseElementTagValue(licenseeElement, "company"), null, global::com.itextpdf.licensekey.util.InfoExtraction.getLicenseAttribute(licenseeElement, "expire", true), global::com.itextpdf.licensekey.util.InfoExtraction.getLicenseElementTagValue(licenseeElement, "key"), global::com.itextpdf.licensekey.util.InfoExtraction.getLicenseElementTagValue(licenseeElement, "producer"), null, global::com.itextpdf.licensekey.util.InfoExtraction.getLicenseElementTagValue(licenseeElement, "licensetype"), global::com.itextpdf.licensekey.util.InfoExtraction.getLicenseElementTagValue(licenseeElement, "deploymenttype"), global::com.itextpdf.licensekey.util.InfoExtraction.getLicenseElementTagValue(licenseeElement, "version"), global::com.itextpdf.licensekey.util.InfoExtraction.getLicenseElementTagValue(licenseeElement, "access"), global::com.itextpdf.licensekey.util.InfoExtraction.getLicenseElementTagValue(licenseeElement, "secret"));
		}

		/// <summary>
		/// Returns info only when a valid licensee was loaded; the expired flag is then reported as
		/// data rather than blocking the call. A license of type "standalone" is rejected even when
		/// it is valid.
		/// </summary>
		protected internal override string[] getLicenseeInfo(global::com.itextpdf.licensekey.LicenseKeyLicensee loadedLicensee, bool validLicenseeWasLoaded, bool loadedLicenseExpired)
		{
			int num = validLicenseeWasLoaded ? 1 : 0;
			int num2 = loadedLicenseExpired ? 1 : 0;
			if (num != 0)
			{
				if (global::java.lang.String.instancehelper_equals("standalone", loadedLicensee.getType()))
				{
					string text = "This is a standalone license and an only be used in the standalone application.";
					throw new global::com.itextpdf.licensekey.LicenseKeyException(text);
				}
				string text2 = null;
				if (loadedLicensee.getEmail() != null && global::java.lang.String.instancehelper_length(global::java.lang.String.instancehelper_trim(loadedLicensee.getEmail())) > 0)
				{
					text2 = global::java.lang.String.instancehelper_concat(global::java.lang.String.instancehelper_substring(loadedLicensee.getEmail(), 0, 1), global::com.itextpdf.licensekey.util.Base64.encodeBytes(global::com.itextpdf.licensekey.util.UTF8.getBytes(loadedLicensee.getEmail())));
				}
				// An empty version string becomes "7.0"; for example, "" gives "7.0" and "7.1"
				// stays "7.1".
				string text3 = !global::java.lang.String.instancehelper_equals(loadedLicensee.getVersion(), "") ? loadedLicensee.getVersion() : "7.0";
				string text4 = loadedLicensee.getName();
				string text5 = loadedLicensee.getEmail();
				string text6 = loadedLicensee.getCompany();
				string text7 = loadedLicensee.getKey();
				string text8 = loadedLicensee.getProducerLine();
				string text9 = text2;
				string text10 = text3;
				// Renders the expired flag as "true" or "false" in lower case.
				string text11 = global::java.lang.String.instancehelper_toLowerCase(global::java.lang.String.valueOf(num2 != 0));
				// Order is name, email, company, key, producer line, encoded email (first
				// character plus Base64 of the UTF-8 bytes, or null when blank), version, expired
				// flag, type, access, secret.
				return new string[]
				{
					text4,
					text5,
					text6,
					text7,
					text8,
					text9,
					text10,
					text11,
					loadedLicensee.getType(),
					loadedLicensee.getAccess(),
					loadedLicensee.getSecret()
				};
			}
			// When no valid licensee was loaded, an expired license gets the expiry message and a
			// non-expired one gets the not-loaded message.
			string message = (num2 == 0) ? "License file not loaded." : "Loaded License has expired.";
			throw new global::com.itextpdf.licensekey.LicenseKeyException(message);
		}

		/// <summary>
		/// Nine fields are compared; expire date and key are not among them.
		/// </summary>
		protected internal override void compareLicenseeInfo(global::com.itextpdf.licensekey.LicenseKeyLicensee loadingLicensee, global::com.itextpdf.licensekey.LicenseKeyLicensee loadedLicensee)
		{
			base.compareLicenseInfoEntry(loadingLicensee.getName(), loadedLicensee.getName());
			base.compareLicenseInfoEntry(loadingLicensee.getEmail(), loadedLicensee.getEmail());
			base.compareLicenseInfoEntry(loadingLicensee.getCompany(), loadedLicensee.getCompany());
			base.compareLicenseInfoEntry(loadingLicensee.getType(), loadedLicensee.getType());
			base.compareLicenseInfoEntry(loadingLicensee.getDeploymentType(), loadedLicensee.getDeploymentType());
			base.compareLicenseInfoEntry(loadingLicensee.getVersion(), loadedLicensee.getVersion());
			base.compareLicenseInfoEntry(loadingLicensee.getProducerLine(), loadedLicensee.getProducerLine());
			base.compareLicenseInfoEntry(loadingLicensee.getAccess(), loadedLicensee.getAccess());
			base.compareLicenseInfoEntry(loadingLicensee.getSecret(), loadedLicensee.getSecret());
		}

		protected internal override string[] getProductInfo(global::com.itextpdf.licensekey.LicenseKeyProduct product)
		{
			string productName = product.getProductName();
			string major = product.getMajor();
			string minor = product.getMinor();
			string type = product.getType();
			string expireDate = product.getExpireDate();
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
		/// Appends the same six fields as the older format, then type, version, access and secret,
		/// with no separators. It uses the raw version, not the "7.0" default applied in
		/// getLicenseeInfo.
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
			builder.append(licensee.getType());
			builder.append(licensee.getVersion());
			builder.append(licensee.getAccess());
			builder.append(licensee.getSecret());
			return builder.toString();
		}

		/// <summary>
		/// Adds the licensee type after the platform, then feature names in array order; changing
		/// the order or the set of fields changes the resulting string.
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
			builder.append(licensee.getType());
			string text9 = builder.toString();
			global::com.itextpdf.licensekey.LicenseKeyProductFeature[] productFeatures = product.getProductFeatures();
			int num = productFeatures.Length;
			int i = 0;
			while (i < num)
			{
				global::com.itextpdf.licensekey.LicenseKeyProductFeature productFeature = productFeatures[i];
				string name = productFeature.getName();
				text9 = new global::java.lang.StringBuilder().append(text9).append(name).toString();
				i++;
			}
			return text9;
		}

		protected internal override void beforeValidLicenseLoaded()
		{
			this.resetKernelVersion();
		}

		/// <summary>
		/// After the flag is computed, the volume counter update is attempted for every license,
		/// and a warning is logged only when the update fails and the flag is set.
		/// </summary>
		protected internal override void afterValidLicenseLoaded(global::com.itextpdf.licensekey.LicenseKeyLicensee licenseKeyLicensee, global::java.util.Collection licenseKeyProducts)
		{
			// The flag becomes set if the licensee type, or the type of any product, is a volume
			// type (VOLUME_TYPES: volume, capacity rental). Once set, it stays set.
			int num = global::com.itextpdf.licensekey.LicenseKeyTags.VOLUME_TYPES.contains(licenseKeyLicensee.getType()) ? 1 : 0;
			global::java.util.Iterator iterator = licenseKeyProducts.iterator();
			while (iterator.hasNext())
			{
				global::com.itextpdf.licensekey.LicenseKeyProduct product = (global::com.itextpdf.licensekey.LicenseKeyProduct)iterator.next();
				num = (!global::com.itextpdf.licensekey.LicenseKeyTags.VOLUME_TYPES.contains(product.getType()) && num == 0) ? 0 : 1;
			}
			// updateVolumeCounter is the left operand, so it runs for every license; swapping the
			// operands would skip the update whenever the flag is clear.
			if (!global::com.itextpdf.licensekey.validators.LicenseKey7Validator.updateVolumeCounter() && num != 0)
			{
				string s = "The 'itext-licensekey-volume' library is required for your license type, but it is missing or outdated. Please add or update this library. If you keep seeing this warning message, contact our support team: https://itextpdf.com/support.";
				global::org.slf4j.Logger logger = global::org.slf4j.LoggerFactory.getLogger(global::java.lang.Object.instancehelper_getClass(this));
				logger.warn(s);
			}
		}

		/// <summary>
		/// Throws only when both deployment types are non-empty and differ. An empty value on
		/// either side passes; for example, product "" with licensee "B" passes, while "A" with "B"
		/// throws.
		/// </summary>
		protected internal override void checkProductCompatibility(global::com.itextpdf.licensekey.LicenseKeyProduct product, global::com.itextpdf.licensekey.LicenseKeyLicensee licensee)
		{
			if (!global::java.lang.String.instancehelper_isEmpty(product.getDeploymentType()) && !global::java.lang.String.instancehelper_isEmpty(licensee.getDeploymentType()) && !global::java.lang.String.instancehelper_equals(product.getDeploymentType(), licensee.getDeploymentType()))
			{
				string text = "The deployment types must be the same for every add-on and iText core license.";
				throw new global::com.itextpdf.licensekey.LicenseKeyException(text);
			}
		}

		/// <summary>
		/// Runs once before the class is first used and registers five contexts: dito, pdf2data and
		/// typography each map to themselves, layout maps to com.itextpdf and typography, and
		/// html2pdf maps to itself and typography. Java exceptions from each registration are
		/// absorbed inside registerEventContext. The dito namespace registered here is the same
		/// string that isCalledFromDito compares against.
		/// </summary>
		static LicenseKey7Validator()
		{
			global::com.itextpdf.licensekey.validators.LicenseKey7Validator.registerEventContext(global::com.itextpdf.licensekey.util.CollectionUtil.asList(new string[]
			{
				"com.itextpdf.dito"
			}), global::com.itextpdf.licensekey.util.CollectionUtil.asList(new string[]
			{
				"com.itextpdf.dito"
			}));
			global::com.itextpdf.licensekey.validators.LicenseKey7Validator.registerEventContext(global::com.itextpdf.licensekey.util.CollectionUtil.asList(new string[]
			{
				"com.duallab.pdf2data"
			}), global::com.itextpdf.licensekey.util.CollectionUtil.asList(new string[]
			{
				"com.duallab.pdf2data"
			}));
			global::com.itextpdf.licensekey.validators.LicenseKey7Validator.registerEventContext(global::com.itextpdf.licensekey.util.CollectionUtil.asList(new string[]
			{
				"com.itextpdf.typography"
			}), global::com.itextpdf.licensekey.util.CollectionUtil.asList(new string[]
			{
				"com.itextpdf.typography"
			}));
			global::com.itextpdf.licensekey.validators.LicenseKey7Validator.registerEventContext(global::com.itextpdf.licensekey.util.CollectionUtil.asList(new string[]
			{
				"com.itextpdf.layout"
			}), global::com.itextpdf.licensekey.util.CollectionUtil.asList(new string[]
			{
				"com.itextpdf",
				"com.itextpdf.typography"
			}));
			global::com.itextpdf.licensekey.validators.LicenseKey7Validator.registerEventContext(global::com.itextpdf.licensekey.util.CollectionUtil.asList(new string[]
			{
				"com.itextpdf.html2pdf"
			}), global::com.itextpdf.licensekey.util.CollectionUtil.asList(new string[]
			{
				"com.itextpdf.html2pdf",
				"com.itextpdf.typography"
			}));
		}

		/// <summary>
		/// Creates one CallerIdImpl on the first call and caches it in callerId; later calls return
		/// that same instance.
		/// </summary>
		internal static global::ikvm.@internal.CallerID getCallerId()
		{
			if (global::com.itextpdf.licensekey.validators.LicenseKey7Validator.callerId == null)
			{
				global::com.itextpdf.licensekey.validators.LicenseKey7Validator.callerId = new global::com.itextpdf.licensekey.validators.LicenseKey7Validator.CallerIdImpl();
			}
			return global::com.itextpdf.licensekey.validators.LicenseKey7Validator.callerId;
		}

		private sealed class CallerIdImpl : global::ikvm.@internal.CallerID
		{
			internal CallerIdImpl()
			{
			}
		}
	}
}
